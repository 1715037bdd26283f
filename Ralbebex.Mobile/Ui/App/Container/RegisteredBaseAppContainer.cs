/*
 * Fills the dependency container for the mobile app by overriding the registration hooks of
 * BaseAppContainer: the application object, the UI services and the view models. Most of it maps
 * field type keys such as "COMBO" or "SIGNATURE" both to a FieldDataViewBase view and to an
 * IFieldDataValidation. One key string, resolved against either base type, therefore yields a
 * matching control and its validator. Most registrations go through the static Resolver, while the
 * application instance is registered on the container that is passed in.
 */
namespace Ralbebex.Mobile.Ui.App.Container
{
    using GARVEVEX.Foundation.Core.UnityExt;
    using GARVEVEX.Foundation.Ui.Core.Utils;
    using Unity;

    public abstract class RegisteredBaseAppContainer : BaseAppContainer
    {
       protected override void RegisterAppSingleton(IUnityContainer container)
       {
           // Resolve builds the XamarinApplication whose start page is DashboardView, and
           // RegisterInstance then stores that same object, so later resolves of this type from
           // the container return it instead of building another.
           container.RegisterInstance(container.Resolve<XamarinApplication<Ui.Views.DashboardView>>());
       }

       protected override void InitUiTypes()
       {
           ThreadUtil.Initialize();

           Resolver.RegisterSingleton<Ui.Core.Theme.IThemeService, Ui.Core.Theme.ThemeService>();

           // The foundation's ICurrentPageService contract is served by this app's
           // ActivePageService, registered as one shared instance.
           Resolver.RegisterSingleton<GARVEVEX.Foundation.Ui.Core.Interfaces.ICurrentPageService, Ui.Services.ActivePageService>();
       }

       protected override void RegisterViewModels()
       {
            // These four view models are singletons, so every screen that resolves one shares its
            // state; the DVIR view models further down use RegisterType instead.
            Resolver.RegisterSingleton<Ui.ViewModels.DashboardViewModel, Ui.ViewModels.DashboardViewModel>();
            Resolver.RegisterSingleton<Ui.ViewModels.LocationViewModel, Ui.ViewModels.LocationViewModel>();
            Resolver.RegisterSingleton<Ui.ViewModels.CommStatusViewModel, Ui.ViewModels.CommStatusViewModel>();
            Resolver.RegisterSingleton<Ui.ViewModels.OffClockViewModel, Ui.ViewModels.OffClockViewModel>();

            // Each field type key names one view under the common FieldDataViewBase type, so
            // resolving FieldDataViewBase with "DECIMAL", for example, picks FieldDataDecimalView.
            // The same twelve keys are reused below for validations, so a new field type needs an
            // entry with an identical key in both lists.
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataComboView>("COMBO");   
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataDecimalView>("DECIMAL");
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataNumericView>("NUMERIC");
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataTextView>("TEXT");
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataImageView>("IMAGE");
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataLabelView>("LABEL");
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataMemoView>("MEMO");
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataScanView>("SCAN");
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataComplexListControlView>("COMPLEXLISTCONTROL");
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataYesNoView>("YESNO");
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataDateTimeView>("DATETIME");
            Resolver.RegisterType<Ui.FieldData.Views.FieldDataViewBase, Ui.FieldData.Views.FieldDataSignatureView>("SIGNATURE");

            // Keys mirror the view list exactly: a field typed "YESNO" gets FieldDataYesNoView for
            // display and FieldDataYesNoValidation for checking its value.
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataComboValidation>("COMBO");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataDecimalValidation>("DECIMAL");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataNumericValidation>("NUMERIC");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataTextValidation>("TEXT");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataImageValidation>("IMAGE");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataLabelValidation>("LABEL");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataMemoValidation>("MEMO");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataScanValidation>("SCAN");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataComplexListControlValidation>("COMPLEXLISTCONTROL");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataYesNoValidation>("YESNO");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataDateTimeValidation>("DATETIME");
            Resolver.RegisterType<Ui.FieldData.Interfaces.IFieldDataValidation, Ui.FieldData.Validations.FieldDataSignatureValidation>("SIGNATURE");

            // The DVIR dashboard, asset selection and defect record view models use RegisterType
            // rather than RegisterSingleton, unlike the four view models above.
            Resolver.RegisterType<Ui.Dvir.ViewModels.DVSCDashboardViewModel, Ui.Dvir.ViewModels.DVSCDashboardViewModel>();
            Resolver.RegisterType<Ui.Dvir.ViewModels.SelectAssetViewModel, Ui.Dvir.ViewModels.SelectAssetViewModel>();
            Resolver.RegisterType<Ui.Dvir.ViewModels.DefectRecordViewModel, Ui.Dvir.ViewModels.DefectRecordViewModel>();
       }
    }
}
