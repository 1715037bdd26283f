// Names of the AppResources.resx and StyleResources.resx keys that the code refers to by member
// rather than by literal; each constant's value is its key.
namespace Ralbebex.Mobile.Ui.Resx
{
    public static class StyleKeys
    {
        public const string AddressLabel_TextColor = nameof(AddressLabel_TextColor);
    }
}

namespace Ralbebex.Mobile.Ui
{
    public static class Strings
    {
        public const string Common_AcceptedVsTotalQty = nameof(Common_AcceptedVsTotalQty);
        public const string Common_NavigationError = nameof(Common_NavigationError);
        public const string Common_NavigationErrorMessage = nameof(Common_NavigationErrorMessage);

        public static class Resource
        {
            public const string Common_NotApplicable = nameof(Common_NotApplicable);
            public const string Common_PalletItemCount = nameof(Common_PalletItemCount);
            public const string ItemList_UnscheduledItem = nameof(ItemList_UnscheduledItem);
        }
    }

    public static class ResourceStrings
    {
        public const string Common_ResumeStopNotAllowed = nameof(Common_ResumeStopNotAllowed);
        public const string Receipt_CouldNotWriteHTMLFile = nameof(Receipt_CouldNotWriteHTMLFile);
        public const string Receipt_DataNotGenerated = nameof(Receipt_DataNotGenerated);
        public const string Receipt_HtmlNotLoaded = nameof(Receipt_HtmlNotLoaded);
        public const string Receipt_Loading = nameof(Receipt_Loading);
        public const string Receipt_MobiPrintMissing = nameof(Receipt_MobiPrintMissing);
        public const string Receipt_MobiPrintNotConfigured = nameof(Receipt_MobiPrintNotConfigured);
        public const string Receipt_PrintConfirmation = nameof(Receipt_PrintConfirmation);
        public const string Receipt_PrintReceiptPrompt = nameof(Receipt_PrintReceiptPrompt);
        public const string Receipt_PrintedReceiptConfirmation = nameof(Receipt_PrintedReceiptConfirmation);
        public const string Receipt_SelectReceiptFormat = nameof(Receipt_SelectReceiptFormat);
        public const string Receipt_UpdatingData = nameof(Receipt_UpdatingData);
        public const string RouteManualEntry_CenterName = nameof(RouteManualEntry_CenterName);
        public const string RouteManualEntry_InvalidCenter = nameof(RouteManualEntry_InvalidCenter);
        public const string RouteManualEntry_RouteAlreadyAddedError = nameof(RouteManualEntry_RouteAlreadyAddedError);
        public const string RouteManualEntry_RouteAlreadyInUseError = nameof(RouteManualEntry_RouteAlreadyInUseError);
        public const string RouteManualEntry_RouteName = nameof(RouteManualEntry_RouteName);
        public const string RouteManualEntry_TransferRouteLabel = nameof(RouteManualEntry_TransferRouteLabel);
    }

    public static class ResourceKeys
    {
        public const string AuthSignerDetails_Title = nameof(AuthSignerDetails_Title);
        public const string AuthSignerPassword_BackgroundColor = nameof(AuthSignerPassword_BackgroundColor);
        public const string AuthSignerPassword_Title = nameof(AuthSignerPassword_Title);
        public const string AuthSigner_EmailLabel = nameof(AuthSigner_EmailLabel);
        public const string AuthSigner_IsPasswordRequiredLabel = nameof(AuthSigner_IsPasswordRequiredLabel);
        public const string AuthSigner_NameLabel = nameof(AuthSigner_NameLabel);
        public const string AuthSigner_PasswordLabel = nameof(AuthSigner_PasswordLabel);
        public const string AuthSigner_PhoneLabel = nameof(AuthSigner_PhoneLabel);
        public const string Common_ItemCountInfo = nameof(Common_ItemCountInfo);
        public const string Common_No = nameof(Common_No);
        public const string Common_TripStartTime = nameof(Common_TripStartTime);
        public const string Common_Yes = nameof(Common_Yes);
    }
}

namespace Ralbebex.Mobile.Ui.ViewModels
{
    /// <summary>
    /// AppResources.resx keys named with nameof(Resx.Key) by the activation and contact pages.
    /// </summary>
    public static class Resx
    {
        public const string Activation_Activating = nameof(Activation_Activating);
        public const string Activation_ActivationKey = nameof(Activation_ActivationKey);
        public const string Activation_EnterActivationKey = nameof(Activation_EnterActivationKey);
        public const string Activation_EnterDeviceName = nameof(Activation_EnterDeviceName);
        public const string Activation_EnterOrganizationId = nameof(Activation_EnterOrganizationId);
        public const string AddContact_NoNameMessage = nameof(AddContact_NoNameMessage);
        public const string Common_ApplicationMode = nameof(Common_ApplicationMode);
        public const string Common_ApplicationModeText = nameof(Common_ApplicationModeText);
        public const string Common_DeviceName = nameof(Common_DeviceName);
        public const string Common_DeviceNamePlaceHolderText = nameof(Common_DeviceNamePlaceHolderText);
        public const string Common_EnvironmentTitle = nameof(Common_EnvironmentTitle);
        public const string Common_InvalidCharacterWarning = nameof(Common_InvalidCharacterWarning);
        public const string Common_OrganisationID = nameof(Common_OrganisationID);
        public const string Common_OrganisationIDPlaceHolderText = nameof(Common_OrganisationIDPlaceHolderText);
        public const string Common_SelectEnvironmentText = nameof(Common_SelectEnvironmentText);
    }
}
