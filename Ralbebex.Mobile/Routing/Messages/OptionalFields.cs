/*
 * Groups repeatable fields and plain fields with the EntityBase they belong to; it carries no XML
 * attributes.
 */
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Models;

namespace Ralbebex.Mobile.Routing.Messages
{
    public class OptionalFields
    {
        public List<MessageRepeatableFieldElement> RFields { get; set; }

        public List<MessageFieldElement> Fields { get; set; }

        public EntityBase Entity { get; set; }
    }
}
