/*
 * An exception that carries an ErrorTypes code. ErrorMessage turns that code into localized text,
 * and ToString appends the code's name to the base exception text.
 */
using System;
using SYTAREX.UI.Services;

namespace ZennoRia.Modules.FocalLaw
{
	public class FocalLawExportException : ApplicationException
	{
		public enum ErrorTypes
		{
			Unknown = 0,

			NullDelays = 1,
			NaNDelays  = 2,
			NoBeamTree = 3
		}

		public ErrorTypes ErrorType = ErrorTypes.Unknown;

		public FocalLawExportException(ErrorTypes errorType)
		{
			this.ErrorType = errorType;
		}

		public string ErrorMessage
		{
			get
			{
				// Every code, NullDelays included, returns the same localized string, so only
				// ErrorType tells the codes apart.
				switch (ErrorType)
				{
					case ErrorTypes.NullDelays:
						return StaticLocalization.GetLocalizedString("$2205 Unable to calculate focal laws.");
					default:
						return StaticLocalization.GetLocalizedString("$2205 Unable to calculate focal laws.");
				}
			}
		}

		public override string ToString()
		{
			// The enum's name goes on its own line, for example "NaNDelays" for
			// ErrorTypes.NaNDelays.
			return base.ToString() + "\n" + ErrorType.ToString();
		}
	}
}
