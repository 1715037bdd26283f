/*
 * Internal contract that loads a routing entity's field data values as objects.
 */
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    internal interface IFieldDataLoadingService
    {
        IEnumerable<Object> LoadFieldDataValuesForEnity(RoutingEntity entity);
    }
}
