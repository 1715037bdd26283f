/*
 * Stores one FD_FormInstance row: the owner, parent and form identity of a filled-in form, plus
 * its instance type, state, start time and last-change time, with no behavior beyond storage.
 */
using System;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.FieldData.Entities;
using SQLite;

namespace Ralbebex.Mobile.Persistence.FieldData.Entities
{
    // ReSharper disable once InconsistentNaming
    [Table("FD_FormInstance")]
    public class FieldDataFormInstance : EntityBase, IFieldDataFormInstance
    {
        public string OwnerId { get; set; }

        public string OwnerDbId { get; set; }

        public string ParentId { get; set; }
        
        public string FormId { get; set; }

        public string FormName { get; set; }

        public string FormAction { get; set; }

        public FDFormInstanceType FormType { get; set; }

        public FormState FormState { get; set; }

        public DateTime Started { get; set; }

        public DateTime LastChange { get; set; }

        
        
    }
}
