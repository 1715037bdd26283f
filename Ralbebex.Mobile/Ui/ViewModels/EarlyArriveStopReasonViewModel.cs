/*
 * Lets the user pick a reason for arriving early at a stop and records the chosen reason, with its
 * note, on that stop.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class EarlyArriveStopReasonViewModel : ReasonSelectViewModel
    {
        [Dependency]
        public IDatabaseService DbService { get; set; }

        public Stop Stop { get; set; }

        /// <summary>
        /// A fresh list is built from Config on every read.
        /// </summary>
        public override List<SyncResponseReason> Reasons => new ReasonUtil(Config).GetStopEarlyArriveReasons();

        public override async Task<bool> AcceptReason( SyncResponseReason reason, SyncResponseDisposition disp )
        {
            // Stop must be set before this is called, and the result is always true.
            Stop.ReasonType = ReasonType.StopEarlyArrived;
            Stop.ReasonId = reason.ReasonId;
            Stop.ReasonNote = ReasonNote;

            return await TaskUtil.CompletedTaskReturnTrue;
        }
    }
}
