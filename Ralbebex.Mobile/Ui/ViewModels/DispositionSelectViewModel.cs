/*
 * Exposes the configured dispositions for selection, and reading Dispositions goes straight to
 * Config each time.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class DispositionSelectViewModel : MlxViewModel
    {
        public List<SyncResponseDisposition> Dispositions => Config.Dispositions.List;

        public void AcceptDisposition( SyncResponseDisposition disp )
        {

        }
    }
}
