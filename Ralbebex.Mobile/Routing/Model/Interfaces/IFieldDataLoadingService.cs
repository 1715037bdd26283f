/*
 * Contract that returns a RoutingEntity's field data values as an untyped sequence of objects.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Model.Interfaces
{
    public interface IFieldDataLoadingService
    {
        IEnumerable<object> LoadFieldDataValuesForEntity(RoutingEntity entity);
    }
}
