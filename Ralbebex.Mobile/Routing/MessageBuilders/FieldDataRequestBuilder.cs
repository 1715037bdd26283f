using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Builds the field data message for the forms of a route, stop, job or item that are sent on
    /// their own, outside a status message.
    /// </summary>
    public class FieldDataRequestBuilder : RequestBuilder
    {
        public FieldDataRequestBuilder(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// The fields of the route's forms for the action.
        /// </summary>
        public OptionalFields BuildOptionalFields(string action)
        {
            var route = Container.Resolve<IRoute>();
            return BuildOptionalFields(route as EntityBase, CreateRouteFd(action, route));
        }

        /// <summary>
        /// The field data of the entity's forms for the config's action, only the form named in the
        /// config when it names one.
        /// </summary>
        public List<MessageFieldDatasElement> BuildEntityFieldData(EntityBase routeEntity, MessageConfig config)
        {
            switch (routeEntity)
            {
                case Route route:
                    return CreateFieldDatasElement(config.Action, RouteLevel.Route, StopTypes.NONE, route.Id, route.RouteId, null, config.FormName);
                case Stop stop:
                    return CreateFieldDatasElement(config.Action, RouteLevel.Stop, stop.StopType, stop.Id, stop.StopId, null, config.FormName);
                case Job job:
                    return CreateFieldDatasElement(config.Action, RouteLevel.Job, job.JobType, job.Id, job.JobId, job.ParentStop?.StopId, config.FormName);
                case Item item:
                    return CreateFieldDatasElement(config.Action, RouteLevel.Item, item.ParentJob?.JobType ?? StopTypes.NONE, item.Id, item.ItemId, item.ParentJob?.JobId, config.FormName);
            }

            return new List<MessageFieldDatasElement>();
        }

        /// <summary>
        /// The fields and repeatable fields of all the field data, under the entity they belong to.
        /// </summary>
        public OptionalFields BuildOptionalFields(EntityBase routeEntity, List<MessageFieldDatasElement> fieldDataList)
        {
            return new OptionalFields
            {
                Entity = routeEntity,
                Fields = fieldDataList.Where(f => f.HasFields).SelectMany(f => f.Fields).ToList(),
                RFields = fieldDataList.Where(f => f.HasRFields).SelectMany(f => f.RFields).ToList()
            };
        }

        /// <summary>
        /// The field data message with the fields, owned by their entity.
        /// </summary>
        public FieldDataRequest BuildFieldDataRequest(OptionalFields optionalFields, MessageConfig config)
        {
            var request = new FieldDataRequest { RouteId = Container.Resolve<IRoute>().RouteId };
            var fd = new MessageFieldDatasElement();
            switch (optionalFields.Entity)
            {
                case Stop stop:
                    fd.RouteLevel = RouteLevel.Stop;
                    fd.OwnerId = stop.StopId;
                    break;
                case Job job:
                    fd.RouteLevel = RouteLevel.Job;
                    fd.OwnerId = job.JobId;
                    fd.ParentId = job.ParentStop?.StopId;
                    break;
                case Item item:
                    fd.RouteLevel = RouteLevel.Item;
                    fd.OwnerId = item.ItemId;
                    fd.ParentId = item.ParentJob?.JobId;
                    break;
                default:
                    fd.RouteLevel = RouteLevel.Route;
                    fd.OwnerId = request.RouteId;
                    break;
            }

            fd.Fields = optionalFields.Fields.Any() ? optionalFields.Fields : null;
            fd.RFields = optionalFields.RFields.Any() ? optionalFields.RFields : null;
            request.FieldData = new List<MessageFieldDatasElement> { fd };
            return request;
        }
    }
}
