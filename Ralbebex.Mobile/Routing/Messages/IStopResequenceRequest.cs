/*
 * Exposes a resequence request's stops as a get-only list of StopIndex values.
 */
using System.Collections.Generic;

namespace Ralbebex.Mobile.Routing.Messages
{
    public interface IStopResequenceRequest
    {
        List<StopIndex> StopIndices { get; }
    }
}
