/*
 * Internal contract for shared-message entity elements, with measures, field data and extensions,
 * each held in a settable list. Extension is named by its full namespace.
 */
using System.Collections.Generic;

namespace Ralbebex.Mobile.Routing.Messages.IntentSharedMessages
{
    internal interface ISharedMessageEntityElement
    {
        List<SharedMessageMeasureElement> Measures { get; set; }
        List<SharedMessageFieldDatasElement> IntentFieldData { get; set; }
        List<Ralbebex.Mobile.Routing.Model.Models.Extension> Extensions { get; set; }
    }
}
