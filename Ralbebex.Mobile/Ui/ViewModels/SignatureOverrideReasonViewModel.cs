/*
 * Specializes the reason picker for a signature override. The reason list is built from the view
 * model's Config through ReasonUtil, and accepting a reason writes its id, the OverrideSignature
 * reason type and the entered note onto the stop passed to the constructor.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    class SignatureOverrideReasonViewModel : ReasonSelectViewModel
    {
        #region Constructor
        public SignatureOverrideReasonViewModel(Stop stop)
        {
            Stop = stop;
        }
        #endregion

        #region public vars
        public override List<SyncResponseReason> Reasons
        {
            get
            {
                // A new ReasonUtil is created on every read of this property.
                return new ReasonUtil(Config).GetSignatureOverrideReasons();
            }
        }

        public Stop Stop { get; set; }

        #endregion

        #region Accept Reason 
        public override async Task<bool> AcceptReason(SyncResponseReason reason, SyncResponseDisposition disp)
        {
            Stop.ReasonId = reason.ReasonId;
            Stop.ReasonType = ReasonType.OverrideSignature;
            Stop.ReasonNote = ReasonNote;
            // The disposition argument is ignored, and the stop is changed in memory with no save
            // here.
            return await TaskUtil.CompletedTaskReturnTrue;
        }
        #endregion
    }
}
