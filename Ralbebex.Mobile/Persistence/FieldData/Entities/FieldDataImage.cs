/*
 * Stores one FD_Image row with the full image bytes, an optional thumbnail, a label, a timestamp
 * and a stop-photo flag, linked through ParentId and OwnerId.
 */
using System;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.FieldData.Entities;
using SQLite;

namespace Ralbebex.Mobile.Persistence.FieldData.Entities
{
    // ReSharper disable once InconsistentNaming
    [Table("FD_Image")]
    public class FieldDataImage : EntityBase, IFieldDataImage
    {
        public string ParentId { get; set; }

        public string OwnerId { get; set; }

        public byte[] ImageThumb { get; set; }

        public byte[] Image { get; set; }

        public string Label { get; set; }

        public DateTime TStamp { get; set; }

        public bool IsStopPhoto { get; set; }

       


        /// <summary>
        /// Ignores the current instance's values and returns a new row without assigning Id. A
        /// missing tStamp becomes the local DateTime.Now at call time.
        /// </summary>
        public IFieldDataImage GetInstance(string parentId, byte[] image, string ownerId, byte[] imageThumb = null, string label = null, DateTime? tStamp = null, bool isStopPhoto = false)
        {
            return new FieldDataImage
            {
                ParentId = parentId,
                Image = image,
                OwnerId = ownerId,
                ImageThumb = imageThumb,
                Label = label,
                TStamp = tStamp ?? DateTime.Now,
                IsStopPhoto = isStopPhoto
            };

        }
    }
}
