/*
 * Builds and sends a reconcile request for a stop, but only when there are items to update or, in
 * 2020 mode, when the stop is the final depot. The request takes the stop's reconcile type, ad-hoc
 * flag and id, a timestamp, a start time and the items. It then gains field data, receiver flags
 * and unexpected items according to the resolved configuration. Every service is pulled from the
 * Resolver at call time, so each must be registered before the call. The message goes out through
 * the communicator first, and only then does the stop request builder try to send image pictures.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Messages;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    ///     ReconcileRequestBuilder Class
    /// </summary>
    public class ReconcileRequestBuilder
    {
        public static void SendReconcileRequest(Stop stop, List<Item> reconcileItemsToUpdate)
        {
            // With an empty item list, a request still goes out for the final depot in 2020 mode;
            // in every other case nothing is sent.
            if (reconcileItemsToUpdate.Any() || (Resolver.Resolve<IConfiguration>().Is2020Mode && stop.IsFinalDepot))
            {
                var message = new ReconcileRequest
                {
                    ReconcileType = stop.ReconcileType,
                    IsAdHoc = stop.IsAdHocDepot,
                    StopId = stop.StopId
                };


                var lastTimeStamp = Resolver.Resolve<IRoutingService>().LastUserActionTimeStamp;
                if (lastTimeStamp != null)
                {
                    message.TStamp = lastTimeStamp;
                }
                
                // The earliest item timestamp other than DateTime.MinValue replaces the last user
                // action time; for items stamped 10:05 and 09:50, 09:50 is used.
                var item = reconcileItemsToUpdate?.Where(i => i.TStamp != DateTime.MinValue).OrderBy(i => i.TStamp)
                        .FirstOrDefault();
                if (item != null)
                {
                    message.TStamp = item.TStamp.ToValidwGLNDateTimeStr(false);
                }
                
                // Ad-hoc depots take the start time that matches the reconcile type, with any type
                // other than Arrive using the depart time; other stops use their arrival time.
                if (message.IsAdHoc)
                {
                    if (message.ReconcileType == ReconcileType.Arrive)
                    {
                        message.ReconcileStartTime = stop.ArriveReconcileStartTime;
                    }
                    else
                    {
                        message.ReconcileStartTime = stop.DepartReconcileStartTime;
                    }
                }
                else
                {
                    message.ReconcileStartTime = stop.ArrivedTime;
                }
               

                message.AddItems(reconcileItemsToUpdate);
                var config = Resolver.Resolve<IConfiguration>();
                var stopRequestBuilder = new StopRequestBuilder(Resolver.Resolve<Unity.IUnityContainer>());
                
                // 2020 mode takes precedence, so delivery mode field data is only built when 2020
                // mode is off.
                if (config.Is2020Mode)
                {
                    message.FieldData = stopRequestBuilder.CreateFdForReconcile(stop);

                    var driverOptions = Resolver.Resolve<IDriverOptionsService>()?.GetDriverOptions();
                    // If no driver options service or options are resolved, both receiver flags
                    // stay false.
                    message.IsReceiver = driverOptions?.CanReceive ?? false;
                    message.IsReceiverOnly = driverOptions?.UserIsReceiverOnly ?? false;
                }
                else if (config.IsDeliveryMode)
                {
                    message.FieldData = stopRequestBuilder.CreateFdForStop(stop);
                }

                if (config.CaptureUnexpectedItems)
                {
                    message.UnexpectedItems = new AuditItemBuilder().BuildUnexpectedItemList(stop);
                }

                Resolver.Resolve<ICommunicator>().SendMessage(message, false);
                stopRequestBuilder.TrySendImagePictures();
            }
        }
    }
}
