/*
 * Maps a follow-up field to the SQLite table FD_FUField and builds new instances of it. FromXml
 * and Clone each draw a fresh GUID before building the object, so the child fields created in the
 * same step can take that id as their parent. ValueId starts as null in both paths.
 */
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Xml;
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Persistence.FieldData.Entities {
    [global::SQLite.Table("FD_FUField")]
    public class FollowUpField : EntityBase, IFollowUpField {
        public string ParentId { get; set; }
        public string TemplateParentId {
            get;
            set;
        }
        public string Type { get; set; }
        public string PId {
            get;
            set;
        }
        public string OnSelect {
            get;
            set;
        }
        public string ValueId {
            get;
            set;
        }
        /// <summary>
        /// Excluded from the table columns, so the child list is not written with this row.
        /// </summary>
        [global::SQLite.Ignore]
        public List<IFieldDataField> Fields {
            get;
            set;
        }

        public IFollowUpField FromXml(FollowUpFieldXml fup, string parentId) {
            var id = Guid.NewGuid().ToString();
            return new FollowUpField {
                Id = id,
                Type = fup.Type,
                ParentId = parentId,
                TemplateParentId = parentId,
                OnSelect = fup.OnSelect,
                PId = fup.PId,
                ValueId = null,
                Fields = fup.Fields.Select(o => new FieldDataField().FromXml(o, id)).ToList()
            };
        }

        public IFollowUpField Clone() {
            return Clone(ParentId);
        }

        /// <summary>
        /// ParentId takes the given value while TemplateParentId is copied from the source. A copy
        /// can therefore be placed under a new parent yet keep the template parent id. A null
        /// Fields list stays null.
        /// </summary>
        public IFollowUpField Clone(string parentId) {
            var id = Guid.NewGuid().ToString();
            return new FollowUpField {
                Id = id,
                TemplateParentId = TemplateParentId,
                Type = Type,
                ParentId = parentId,
                OnSelect = OnSelect,
                PId = PId,
                ValueId = null,
                Fields = Fields?.Select(o => o.Clone(id)).ToList()
            };
        }
    }
}
