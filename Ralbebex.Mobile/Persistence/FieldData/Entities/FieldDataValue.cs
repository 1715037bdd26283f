/*
 * Represents one FD_Value row, used both for option entries built from field definitions and for
 * values created with an owner, link and timestamp. FromXml and GetInstance create new rows, and
 * Clone copies a row under a new parent. ParentId ties each row to the field whose Id it carries.
 */
using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.FieldData.Entities;
using SQLite;

namespace Ralbebex.Mobile.Persistence.FieldData.Entities
{
    // ReSharper disable once InconsistentNaming
    [Table("FD_Value")]
	public class FieldDataValue : EntityBase, IFieldDataValue
    {
        public string ParentId { get; set; }

        public string Value { get; set; }

        public string OwnerId { get; set; }

        public bool Scanned { get; set; }
        
        public string Label { get; set; }
        
        public DateTime TStamp { get; set; }

        public string LinkId { get; set; }


		/// <summary>
		/// [Ignore] keeps ExtValues and FollowUpField out of the FD_Value columns.
		/// </summary>
		[Ignore]
        public List<string> ExtValues { get; set; }


		[Ignore]
        public IFollowUpField FollowUpField { get; set; }

        /// <summary>
        /// OwnerId stays null and TStamp keeps its default. Callers such as the POPUP and LIST
        /// branches set Label afterward.
        /// </summary>
        public static IFieldDataValue FromXml( string value, string parentId)
        {
            return new FieldDataValue
                   {
                       ParentId = parentId,
                       Value = value,
                       OwnerId = null
                   };
        }

        /// <summary>
        /// A missing tStamp becomes the local DateTime.Now at call time.
        /// </summary>
        public IFieldDataValue GetInstance(string parentId, string value, string ownerId, string linkId = null, string label = null, DateTime? tStamp = null, bool scanned = false)
        {
            return new FieldDataValue
            {
                ParentId = parentId,
                Value = value,
                OwnerId = ownerId,
                Label = label,
                TStamp = tStamp ?? DateTime.Now,
                Scanned = scanned,
                LinkId = linkId
            };
        }


        /// <summary>
        /// ExtValues is assigned the same list reference, so the copy and the original share it. Id
        /// and FollowUpField are not copied.
        /// </summary>
        public IFieldDataValue Clone(string parentId)
        {
            return new FieldDataValue
                   {
                       ParentId = parentId, 
                       Value = Value, 
                       OwnerId = OwnerId,
                       Label = Label,
                       TStamp = TStamp,
                       LinkId = LinkId,
                       Scanned = Scanned,
                       ExtValues = ExtValues
                   };
        }


    }
}
