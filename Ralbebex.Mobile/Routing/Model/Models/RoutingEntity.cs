using GARVEVEX.Foundation.Core.UnityExt;
using SQLite;
using GARVEVEX.Foundation.Core.Models;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    /// <summary>
    /// Base type for all route entities
    /// </summary>
    public class RoutingEntity : EntityBase
    {
        /// <summary>
        /// Holds the collection field dd data values
        /// The host can specify multiple iterations of the same field inputs.  Just provide a
        /// unique column alias for each one and we'll put them into a list.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public IEnumerable<object> FieldDataValues
        {
            // Loaded again on every read. Gives null when no IFieldDataLoadingService is
            // registered.
            get { return Resolver.Resolve<IFieldDataLoadingService>()?.LoadFieldDataValuesForEntity((RoutingEntity)this); }
        }
    }
}
