/*
 * Stores enabled break types as a string of '0'/'1' characters, one position per type; BreakUtil
 * fixes the positions and BreakChecker reads them.
 */
namespace Ralbebex.Mobile.Core.Util
{
	public class BreakUtil
	{
		public const int BUSINESS_INDEX = 0;
		public const int FUEL_INDEX = 1;
		public const int SLEEP_INDEX = 2;
		public const int LUNCH_INDEX = 3;
		public const int BREAK_INDEX = 4;

		private const int COUNT = 5;

		public static string AllDisabled => new string('0', COUNT);
		public static string AllEnabled => new string('1', COUNT);
	}

	public class BreakChecker
	{
		private string breakStr;

		public BreakChecker(string str)
		{
			// A null string is treated as empty, so every type reads as disabled.
			this.breakStr = str ?? "";
		}

		public bool BusinessEnabled => IsEnabled(BreakUtil.BUSINESS_INDEX);
		public bool FuelEnabled => IsEnabled(BreakUtil.FUEL_INDEX);
		public bool SleepEnabled => IsEnabled(BreakUtil.SLEEP_INDEX);
		public bool LunchEnabled => IsEnabled(BreakUtil.LUNCH_INDEX);
		public bool BreakEnabled => IsEnabled(BreakUtil.BREAK_INDEX);

		private bool IsEnabled(int indx)
		{
			// Positions past the end, or holding any character but '1', count as disabled; for
			// "01", FuelEnabled is true and SleepEnabled false.
			return indx < breakStr.Length && breakStr[indx] == '1';
		}
	}
}
