/*
 * Turns a parsed loop element into a SummaryLoop entity for SF_Loop, building its child fields and
 * loops recursively. Each child keeps the form id of the whole tree and takes the new loop's GUID
 * as its parent loop id, so the loop's contents can be read back by that pair of ids.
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
    [Table("SF_Loop")]
    public class SummaryLoop : EntityBase, ISummaryLoop
    {
        public int Sequence { get; set; }

        public RouteLevel On { get; set; }

        public string ConditionExpression { get; set; }

        [Ignore]
        public List<ISummaryElement> UiElements { get; set; }

        //SQL

        public string ParentFormId { get; set; }
        

        public string ParentLoopId { get; set; }


        public ISummaryElement FromXml(SummaryFormElement element, string formId, string parentId,int sequence)
        {
            // Returns null for any element that is not a loop, instead of throwing as the field's
            // cast does.
            if (!(element is SummaryFormLoopXml loop)) return null;

            string id = Guid.NewGuid().ToString();

            var result = new SummaryLoop
            {
                Id = id,
                ConditionExpression = loop.ConditionExpression,
                On = (RouteLevel)loop.On,
                Sequence = sequence,
                ParentFormId = formId,
                ParentLoopId = parentId,
                UiElements = new List<ISummaryElement>()
            };

            // Recursion ends at loops with no nested loops. Sequence is the child's index in this
            // loop's own list, so it starts again at 0 inside each loop.
            loop.Elements.ForEach(el =>
            {
                if (el is SummaryFormFieldXml)
                {
                    result.UiElements.Add(new SummaryField().FromXml(el, formId, id, loop.Elements.IndexOf(el)));
                }
                else if (el is SummaryFormLoopXml)
                {
                    result.UiElements.Add(new SummaryLoop().FromXml(el, formId, id, loop.Elements.IndexOf(el)));
                }
            });

            return result;
        }
    }
}
