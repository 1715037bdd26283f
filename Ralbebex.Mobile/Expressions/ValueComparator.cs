/*
 * Orders two dynamically typed values, returning negative, zero or positive. Enums become longs,
 * nulls are handled first, numeric pairs use dynamic relational operators, and other values use
 * CompareTo.
 */
using System;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Expressions
{
	public static class ValueComparator
	{
		private static bool IsNumeric(dynamic value)
		{
			return NumericTypes.Contains(value.GetType());
		}

		public static int Compare(dynamic value1, dynamic value2)
		{
			// Enums become their underlying value as long, so they order numerically against
			// numbers.
			if (value1 is Enum)
				value1 = Convert.ChangeType(value1, typeof(long));

			if (value2 is Enum)
				value2 = Convert.ChangeType(value2, typeof(long));

			// Two nulls compare equal.
			if (value2 == null)
				return value1 != null ? value1.CompareTo(value2) : 0;
			else if (value1 == null)
				return value2 != null ? -value2.CompareTo(value1) : 0;
			else if (IsNumeric(value1) || IsNumeric(value2))
			{
				// C# defines no operator between decimal and double or float, so the decimal side
				// becomes double; 1.5m against 2.0 gives -1.
				if (value1 is decimal && (value2 is double || value2 is float))
					value1 = Convert.ToDouble(value1);
				else if (value2 is decimal && (value1 is double || value1 is float))
					value2 = Convert.ToDouble(value2);
				// Dynamic binding applies the usual numeric promotions, so int 3 against long 5
				// yields -1.
				return value1 < value2 ? -1 : (value1 > value2 ? 1 : 0);
			}
			else
				return value1 != null ? value1.CompareTo(value2) : (value2 != null ? -value2.CompareTo(value1) : 0);
		}

		private static HashSet<Type> NumericTypes { get; } = new HashSet<Type> { typeof(sbyte), typeof(byte), typeof(char), typeof(short), typeof(short), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal) };
	}
}
