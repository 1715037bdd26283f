namespace Ralbebex.Mobile.FieldData.Constants {
	/// <summary>
	/// Where a purpose's alternate entry points look up their property: on the item, on the order
	/// (the item's job), or on one and then the other.
	/// </summary>
	public static class AlternateEntryPointPropertySource
	{
		public const string ItemProperty = "ItemProperty";
		public const string OrderProperty = "OrderProperty";
		public const string ItemPropertyOrderProperty = "ItemPropertyOrderProperty";
		public const string OrderPropertyItemProperty = "OrderPropertyItemProperty";
	}
}
