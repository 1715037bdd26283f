/*
 * Holds SQL query texts for summary and field-data forms; each '?' is a positional parameter bound
 * in order, and SelectFieldDataForms also matches rows whose StopType is 99, sorted by Name.
 */
namespace Ralbebex.Mobile.SummaryForms
{
    public class DbQueries
    {
        public const string SelectFieldDataForms = "select * from SF_Form where Action = ? and Level = ? and (StopType = ? or StopType = 99) order by Name";

        public const string SelectLoops = "select * from SF_Loop where ParentFormId = ? and ParentLoopId = ?";

        public const string SelectFields = "select * from SF_Field where ParentFormId = ? and ParentLoopId = ?";

        public const string SelectStyles = "select * from SF_Style where OwnerId = ?";

        public const string SelectForm = "select * from FD_Form where Name = ?";
    }
}
