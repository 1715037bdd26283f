using System;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Models;
using SQLite;

namespace Ralbebex.Mobile.Core.Models
{
    [Table("ImageServerMedia")]
    public class ImageServerMedia : OwnedEntityBase, IComparable
    {
        public ImageServerMedia()
        { }

        public ImageServerMedia(byte[] content, string imageId = null)
        {
            Content = content;
            // An explicit ID wins; otherwise the ID comes from the content, so equal bytes give
            // equal IDs.
            ImageId = imageId ?? GenerateImageId(content);
        }

        [XmlAttribute("ImageTid")]
        public string ImageId { get; set; }

        /// <summary>
        /// The content of the media
        /// </summary>
        [XmlIgnore]
        public byte[] Content { get; set; }

        /// <summary>
        /// The priority of the image that is going to be used to decide which image should be sent first
        /// </summary>
        [XmlIgnore]
        public int Priority { get; set; }

        /// <summary>
        /// Number of times that the request to upload this image was failed.
        /// </summary>
        [XmlIgnore]
        public int RetryCount { get; set; }


        /// <summary>
        /// Is this a new ImageId that we are capturing on the device
        /// </summary>
        [XmlIgnore]
        public bool ReadyToSend { get; set; }

        /// <summary>
        /// Is this image being uploaded to the server right now
        /// </summary>
        [XmlIgnore]
        public bool IsUploading { get; set; }

        /// <summary>
        /// False for both null and zero-length content.
        /// </summary>
        [XmlIgnore]
        public bool HasMedia => Content != null && Content.Length > 0;

        /// <summary>
        /// Returns null for null content. Empty content still hashes, so it gets an ID.
        /// </summary>
        public static string GenerateImageId(byte[] content)
        {
            string imageId = null;
            if (content != null)
            {
                byte[] imageIdBytes = null;
                using (var sha1 = SHA1.Create())
                {
                    sha1.ComputeHash(content, 0, content.Length);
                    // Rounds the hash size up from bits to bytes: (160 - 1) / 8 + 1 = 20 bytes for
                    // SHA-1.
                    imageIdBytes = new byte[(sha1.HashSize - 1) / 8 + 1];
                    sha1.Hash.CopyTo(imageIdBytes, 0);
                }

                if (imageIdBytes != null)
                {
                    // The Guid constructor needs exactly 16 bytes, so the last 4 hash bytes are
                    // dropped.
                    var clippedHash = imageIdBytes.Take(16).ToArray();
                    var imageIdGuid = new Guid(clippedHash);
                    // "D" gives the hyphenated 36-character form.
                    imageId = imageIdGuid.ToString("D");
                }
            }

            return imageId;
        }
    }
}
