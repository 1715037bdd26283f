/*
 * SSO authentication modes; None is first, so it is the default value.
 */
namespace Ralbebex.Mobile.Communication.Sso
{
    public enum SsoAuthType
    {
        None,
        BasicAuth,
        Saml2
    }
}
