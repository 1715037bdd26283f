namespace Ralbebex.Mobile.Persistence.FieldData.Utils
{
    /// <summary>
    /// Each query uses positional ? placeholders, which SQLite-net binds in order from the argument
    /// list, so callers must pass values in the same order as the columns appear in the text. Every
    /// query selects all columns, so the mapped type's properties must match the FD_FormInstance or
    /// FD_Form column names. Queries with no matching rows return an empty result rather than
    /// failing.
    /// </summary>
    public class DbQueries
    {
        #region Form instance related queries

        /// <summary>
        /// Single parameter query. Ownerid.
        /// </summary>
        public const string SelectFieldDataFormInstanceByOwner = "select * from FD_FormInstance where OwnerId = ?";

        /// <summary>
        /// Two parameters query. Ownerid and form type.
        /// </summary>
        public const string SelectFieldDataFormInstanceByOwnerAndType = "select * from FD_FormInstance where OwnerId = ? and FormType = ?";

        /// <summary>
        /// Two parameters query. Ownerid and form state.
        /// </summary>
        public const string SelectFieldDataFormInstanceByOwnerAndState = "select * from FD_FormInstance where OwnerId = ? and FormState = ?";

        /// <summary>
        /// Three parameters query. Ownerid, form type and form state.
        /// </summary>
        public const string SelectFieldDataFormInstanceByOwnerAndTypeAndState = "select * from FD_FormInstance where OwnerId = ? and FormType = ? and FormState = ?";

        /// <summary>
        /// Single parameter query. Form state.
        /// </summary>
        public const string SelectAllFieldDataFormsWithState = "select * from FD_FormInstance where FormState = ?";

        /// <summary>
        /// Two parameters query. Ownerid and FormId.
        /// </summary>
        public const string SelectFieldDataFormInstanceByOwnerAndFormId = "select * from FD_FormInstance where OwnerId = ? and FormId = ?";

        #endregion // end of form instance related queries region

        #region Form definition related queries

        /// <summary>
        /// Single parameter query. Form definition id.
        /// </summary>
        public const string SelectFieldDataFormById = "select * from FD_Form where Id = ?";

        #endregion // end of form definition related queries region
    }
}
