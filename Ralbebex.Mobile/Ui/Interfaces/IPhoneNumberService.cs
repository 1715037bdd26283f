/*
 * Exposes phone number registration state (required, verified, pending) and async registration and
 * verification. VerifyPhoneNumber reports through optional success and failure callbacks, the
 * failure callback receiving a WirelessResponseCodes value.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using System;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Ui.Interfaces
{
    public interface IPhoneNumberService
    {
        bool PhoneNumberRequired { get; }
        bool PhoneNumberVerified { get; }
        bool PhoneNumberRegistrationPending { get; }
        Task LaunchPhoneNumberRegistration(Action completion = null);
        Task VerifyPhoneNumber(string phone, string passcode = null, string template = null, Action<IResponse> success = null, Action<WirelessResponseCodes> failure = null);
    }
}
