/*
 * Abstract base for an identified value with a tolerance and an optional flag, which subclasses
 * compare.
 */
#nullable enable
using System;
using System.Collections.Immutable;

namespace ZennoRia.RegressionTesting
{
	public abstract class WorkspaceValue
	{
		public string id;

		public Double Tolerance;
		public abstract CompareResult CompareTo(WorkspaceValue other);

		public bool IsOptional = false;


	}
}
