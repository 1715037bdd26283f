using Acr.UserDialogs;
using Android.App;
using GARVEVEX.Foundation.AcrExt.UserDialogs;
using GARVEVEX.Foundation.AcrExt.UserDialogs.Droid;
using GARVEVEX.Foundation.Core.Droid.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs.XamForms;

namespace GARVEVEX.Foundation.Ui.Dialogs.Droid
{
    /// <summary>
    /// Registers the dialog services on Android: the Xamarin.Forms dialogs and busy indicator,
    /// the user dialogs they show through, the extended (native) dialogs, and the bad beep of an
    /// alert through the tone service.
    /// </summary>
    public static class DroidDialogRegistrar
    {
        public static Application Application { get; private set; }

        public static void Initialize(Application application)
        {
            Application = application;
        }

        public static void RegisterServices()
        {
            XamDialogRegistrar.RegisterXamServices();
            Resolver.RegisterSingleton<IUserDialogs>(UserDialogs.Instance);
            Resolver.RegisterSingleton<IExtUserDialogService, ExtUserDialogService>();
            DialogBase.BadBeep = () => Resolver.Resolve<IDroidToneService>().BadBeep();
        }
    }
}
