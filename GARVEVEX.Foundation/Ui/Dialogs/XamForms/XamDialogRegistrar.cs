/*
 * Registers the dialog service and busy indicator as singletons, and should run early.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs.XamForms.Services;

namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms
{
    public class XamDialogRegistrar
    {
        /// <summary>
        /// Registrar method to be called as early as possible
        /// </summary>
        public static void RegisterXamServices()
        {
            Resolver.RegisterSingleton<IDialogService, XamDialogService>();
            // A single XamBusyIndicator backs both interfaces, so busy and progress callers share
            // one progress dialog and its state.
            var indicator = new XamBusyIndicator();
            Resolver.RegisterSingleton<IBusyIndicator>(indicator);
            Resolver.RegisterSingleton<IProgressIndicator>(indicator);
        }
    }
}
