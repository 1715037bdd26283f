/*
 * Carries a field value with its type, field identity, label and extra string values, as a plain
 * object with no SQLite table attribute.
 */
using Ralbebex.Mobile.FieldData.Entities;
using SQLite;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Persistence.FieldData.Entities {
    public class FieldDataValueWithType : IFieldDataValueWithType {
        public string Type { get; set; }
        public string FieldType { get; set; }
        public string FieldName {
            get;
            set;
        }
        public string FieldId {
            get;
            set;
        }
        public string Id {
            get;
            set;
        }
        public string ValueId {
            get;
            set;
        }
        public string Value {
            get;
            set;
        }
        public string Label {
            get;
            set;
        }
        /// <summary>
        /// Nothing here initialises this list, so it stays null until a caller sets it.
        /// </summary>
        public List<string> ExtValues {
            get;
            set;
        }
    }
}
