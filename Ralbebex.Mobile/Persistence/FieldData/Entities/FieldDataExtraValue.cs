/*
 * Stores one extra string value per row in the SQLite table FD_ExtValue.
 */
using GARVEVEX.Foundation.Core.Models;
using SQLite;

namespace Ralbebex.Mobile.Persistence.FieldData.Entities {
    [global::SQLite.Table("FD_ExtValue")]
    public class FieldDataExtraValue : OwnedEntityBase {
        public string Value {
            get;
            set;
        }
    }
}
