/*
 * Maps one parsed field element to a row of the SF_Field table, together with its style rows.
 * FromXml gives the field a fresh GUID and hands that id to each style as its owner, so the styles
 * can later be found by owner id. The form and loop ids passed in place the field in its form's
 * tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.SummaryForms.Entities;
using Ralbebex.Mobile.SummaryForms.Xml;
using SQLite;

namespace Ralbebex.Mobile.Persistence.SummaryForms.Entities
{
    [Table("SF_Field")]
    public class SummaryField : EntityBase, ISummaryField
    {
        /// <summary>
        /// Position of the field among the elements of its parent form or loop; readers sort
        /// siblings by it.
        /// </summary>
        public int Sequence { get; set; }

        /// <summary>
        /// Defines the purpose of the field.
        /// </summary>
        public string FId { get; set; }

        /// <summary>
        /// Defines where summary field data will be retrieved from.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Fixed value to be used as summary field data, instead of Type + FId.
        /// </summary>
        public string Value { get; set; }

        public int Line { get; set; }

        public int Column { get; set; }

        /// <summary>
        /// Not a column. Styles are stored in SF_Style and reattached by owner id when the field is
        /// read.
        /// </summary>
        [Ignore]
        public List<ISummaryFieldStyle> Styles { get; set; }


        //SQL

        public string ParentFormId { get; set; }
        public string ParentLoopId { get; set; }


        /// <summary>
        /// The element must be a SummaryFormFieldXml, or the casts throw. A parentId of
        /// string.Empty marks a field directly under the form rather than inside a loop.
        /// </summary>
        public ISummaryElement FromXml(SummaryFormElement element, string formId, string parentId, int sequence)
        {
            string id = Guid.NewGuid().ToString();

            return new SummaryField
            {
                Id = id,
                FId = ((SummaryFormFieldXml)element).FId,
                Column = ((SummaryFormFieldXml)element).Column,
                Line = ((SummaryFormFieldXml)element).Line,
                Sequence = sequence,
                ParentFormId = formId,
                ParentLoopId = parentId,
                Type = ((SummaryFormFieldXml)element).Type,
                Value = ((SummaryFormFieldXml)element).Value,
                Styles = ((SummaryFormFieldXml)element).Styles.Select(s => new SummaryFieldStyle().FromXml(s, id)).ToList<ISummaryFieldStyle>()
            };
        }
    }
}
