/*
 * Holds one name and value style pair for a field as a row of SF_Style. FromXml copies the pair
 * from the parsed style and gives it a fresh GUID, and OwnerId ties it to the field that created
 * it.
 */
using System;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.SummaryForms.Entities;
using Ralbebex.Mobile.SummaryForms.Xml;
using SQLite;

namespace Ralbebex.Mobile.Persistence.SummaryForms.Entities
{
    [Table("SF_Style")]
    public class SummaryFieldStyle : ISummaryFieldStyle, IEntityBase
    {
        public string Id { get; set; }

        public string OwnerId { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }


        public ISummaryFieldStyle FromXml(SummaryFormStyleXml styleXml, string ownerId)
        {
            string id = Guid.NewGuid().ToString();

            return new SummaryFieldStyle
            {
                Id = id,
                OwnerId = ownerId,
                Name = styleXml.Name,
                Value = styleXml.Value
            };
        }
    }

}
