/*
 * Holds the parameterized SQL text for the field data tables: forms, fields, follow-up fields,
 * values, extra values and images. Each ? is a positional parameter bound in the order it appears.
 * Form queries filter by action and level, and most also filter by stop type. Value and image
 * queries key on the owning record.
 */
namespace Ralbebex.Mobile.FieldData.Constants {
	public class DbQueries {
		/// <summary>
		/// Rows stored with StopType 99 are returned whatever stop type is bound. So with ? = 2,
		/// forms with StopType 2 or 99 both match.
		/// </summary>
		public const string SelectFieldDataForms = "select * from FD_Form where Action = ? and Level = ? and (StopType = ? or StopType = 99) order by Name";
		public const string SelectFieldDataFormByName = "select * from FD_Form where Action = ? and Level = ? and Name = ? and (StopType = ? or StopType = 99) order by Name";

		/// <summary>
		/// Returns only child fields, because rows whose ParentId is null are left out.
		/// </summary>
		public const string SelectAllFieldDataFields = "select * from FD_Field where ParentId is not null";
		public const string SelectFieldDataFields = "select * from FD_Field where ParentId = ?";
		/// <summary>
		/// {0} takes one placeholder per id, joined by commas, and each id is bound to its own.
		/// </summary>
		public const string SelectFieldDataFieldsByIds = "select * from FD_Field where Id in ({0})";
		public const string SelectFieldDataFieldsByLinkId = "select * from FD_Field where LinkId = ?";
		
		//Follow Ups
		public const string SelectFollowUpFieldByOnSelect = "select * from FD_FUField where ParentId = ? and OnSelect = ?";
		public const string SelectFollowUpFieldByPid = "select * from FD_FUField where ParentId = ? and Pid = ?";
        public const string SelectFollowUpFieldById = "select * from FD_FUField where Id = ?";
		public const string SelectFollowUpFieldByValueId = "select * from FD_FUField where ParentId = ? and ValueId = ?";
		/// <summary>
		/// Binds the parent id first, then one value id. A single ? inside in (...) matches only
		/// one value, and rows with a null ValueId are always included.
		/// </summary>
		public const string SelectFollowUpFields = "select * from FD_FUField where ParentId = ? and (ValueId is NULL or ValueId in (?))";

		public const string SelectFieldDataValue = "select * from FD_Value where Value = ?";
        public const string SelectFieldDataValues = "select * from FD_Value where ParentId = ? and OwnerId = ?";
		/// <summary>
		/// Has the same text as SelectFieldDataValuesByOwnerId, so both return every value row for
		/// one owner.
		/// </summary>
		public const string SelectFieldDataValuesByOwner = "select * from FD_Value where OwnerId = ?";
        public const string SelectFieldDataExtraValuesByOwner = "select * from FD_ExtValue where OwnerId = ?";

        public const string SelectFieldById = "SELECT * from FD_Field where id = ?";

		/// <summary>
		/// Returns one scalar: the number of forms flagged IsMFForm = 1.
		/// </summary>
		public const string GetMobileFormsCount = "select count(*) from FD_Form where IsMFForm = 1";

		public const string SelectFieldDataValuesByLinkId = "select * from FD_Value where LinkId = ?";
		public const string SelectFieldDataValuesByOwnerId = "select * from FD_Value where OwnerId = ?";
		/// <summary>
		/// Settings are value rows with no owner. The ? is the field id, matched against ParentId.
		/// </summary>
		public const string SelectFieldDataSettings = "select * from FD_Value where ParentId = ? and OwnerId is null";

		/// <summary>
		/// Selects only the key columns and the thumbnail, leaving out the other image columns.
		/// </summary>
		public const string SelectFieldDataImageThumbs = "select ParentId, OwnerId, ImageThumb from FD_Image where ParentId = ? and OwnerId = ?";
		public const string SelectFieldDataImage = "select * from FD_Image where Id = ? and ParentId = ? and OwnerId = ?";
		public const string SelectFieldDataImageById = "select * from FD_Image where Id = ?";
        public const string SelectFieldDataImageByOwnerId = "select * from FD_Image where OwnerId = ?";
		public const string SelectFieldDataImageThumbById = "select ImageThumb from FD_Image where Id = ?";

		public const string SelectFieldDataWithPurpose = "select * from FD_Form where Action = ? and Level = ? and PurposeId = ?";
		
		//FD by WorkflowID
		public const string SelectFieldDataWithWorkflowId = "select * from FD_Form where Action = ? and Level = ? and WorkflowId = ?";

		//FD by Form Key
		public const string SelectFieldDataFormByKey = "select * from FD_Form where Action = ? and Level = ? and PurposeId = ? and FormKey = ?";

		/// <summary>
		/// Joins values to their field through ParentId, so values can be fetched by field name.
		/// The field name is bound first, then the owner id.
		/// </summary>
		public const string SelectFieldDataValuesByNameAndOwner = "select FD_Value.* from FD_Value, FD_Field where FD_Field.Name = ? and FD_Field.Id = FD_Value.ParentId and FD_Value.OwnerId = ?";

	}
}
