/*
 * Starts SSO authorization, taking the authorize URL as its only input.
 */
namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface ISsoAuthenticator
    {
        void Authorize(string authorizeUrl);
    }
}
