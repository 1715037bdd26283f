/*
 * Holds an error's ID, type and description, each written as a nullable XML element. FromXml
 * returns a field-by-field copy of a given instance.
 */
using SQLite;
using System;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Dvir.Model.Models
{
    public class AssetError
    {
        #region Serialized Properties

        [XmlElement("ErrorID", IsNullable = true)]
        public String ErrorID { set; get; }

        [XmlElement("ErrorType", IsNullable = true)]
        public String ErrorType { set; get; }

        [XmlElement("ErrorDescription", IsNullable = true)]
        public String ErrorDescription { set; get; }

        #endregion
        #region Transitory Methods
        /// <summary>
        /// Reads nothing from this instance. A null argument throws NullReferenceException.
        /// </summary>
        public AssetError FromXml(AssetError error)
        {
            return new AssetError
            {
                ErrorID = error.ErrorID,
                ErrorType = error.ErrorType,
                ErrorDescription = error.ErrorDescription
            };
        }
        #endregion
    }
}
