/*
 * Turns a parsed summary form into a SummaryForm entity for SF_Form, with its fields and loops
 * built as child entities. FromXml gives the form a fresh GUID and passes that id to every child
 * as its form id. Children nested in loops get it too, so every element of the tree can be queried
 * by form.
 */
using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.SummaryForms.Entities;
using Ralbebex.Mobile.SummaryForms.Xml;
using SQLite;

namespace Ralbebex.Mobile.Persistence.SummaryForms.Entities
{
    [Table("SF_Form")]
    public class SummaryForm : EntityBase, ISummaryForm
    {
        public string Name { get; set; }

        public RouteLevel Level { get; set; }

        public string Action { get; set; }

        public StopTypes StopType { get; set; }

        public string ConditionExpression { get; set; }

        public int MaxColumns { get; set; }

        [Ignore]
        public List<ISummaryElement> UiElements { get; set; }


        public ISummaryForm FromXml(SummaryFormXml formXml)
        {
            string id = Guid.NewGuid().ToString();

            var result = new SummaryForm()
            {
                Id = id,
                Name = formXml.Name,
                Action = formXml.Action,
                Level = (RouteLevel)formXml.Level,
                StopType = formXml.StopType,
                ConditionExpression = formXml.ConditionExpression,
                MaxColumns = formXml.MaxColumns,
                UiElements = new List<ISummaryElement>()
            };

            // Elements that are neither fields nor loops are skipped but still count in IndexOf,
            // so sequences can have gaps: elements [field, other, loop] give sequences 0 and 2.
            // Top-level children get string.Empty as their parent loop id.
            formXml.Elements.ForEach(element =>
            {
                if (element is SummaryFormFieldXml)
                {
                    result.UiElements.Add(new SummaryField().FromXml(element, id, string.Empty, formXml.Elements.IndexOf(element)));
                }
                else if (element is SummaryFormLoopXml)
                {
                    result.UiElements.Add(new SummaryLoop().FromXml(element, id, string.Empty, formXml.Elements.IndexOf(element)));
                }
            });

            return result;
        }
    }
}
