/*
 * Base for the dialog adapters. Each property resolves its service from Resolver on every access,
 * so registrations must exist before Show runs.
 */
using GARVEVEX.Foundation.AcrExt.UserDialogs;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms
{
    public abstract class XamDialogBase
    {
        protected IExtUserDialogService ExtDialogService => Resolver.Resolve<IExtUserDialogService>();

        protected ILocalizationService Localization => Resolver.Resolve<ILocalizationService>();
        protected ILoggerService Logger => Resolver.Resolve<ILoggerService>();

        public abstract void Show();
    }
}
