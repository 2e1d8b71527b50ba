using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using SYTAREX.Services.Extensions;
using System.Runtime.CompilerServices;

namespace MathUtils {
	/// <summary>
	/// Many extensions.
	/// </summary>
	public static class Extensions {
		/// <summary>
		/// Selects the index and the percentage of the way through the list to the normal index mapper.
		/// </summary>
		public static IEnumerable<U> SelectWithPercent<T, U>(this IList<T> elems, Func<T, int, Percent, U> selector){
			// With one element nmax is 0, so the percent is computed from 0 over 0.
			double nmax = elems.Count - 1;
			return elems.Select((obj, i) => selector(obj, i, new Percent(i, nmax) ));
		}
		/// <summary>
		/// Selects where the given selector tuple has a true first result.
		/// </summary>
		public static IEnumerable<U> SelectWhere<T, U>(this IEnumerable<T> elems, Func<T, int, (bool keep, U y)> selector){
			// The index counts every element read, including skipped ones, so it matches the
			// element's position in the source.
			var en = elems.GetEnumerator();
			int i = 0;
			while (en.MoveNext()) {
				var r = selector(en.Current, i);
				if(r.keep){
					yield return r.y;
				}
				++i;
			}
		}
	}
}
