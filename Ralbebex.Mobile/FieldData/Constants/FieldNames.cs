namespace Ralbebex.Mobile.FieldData.Constants
{
	/// <summary>
	/// Field ids of the fields that the device itself fills into 2020 messages.
	/// </summary>
	public static class FieldNames
	{
		public const string StopPersonCount = "2020D-PersonCount";
	}
}
