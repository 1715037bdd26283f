/*
 * Two SSO subscription names, kept lowercase as ToString returns them.
 */
namespace Ralbebex.Mobile.Communication.Sso
{
    public enum SsoSubscriptions
    {
        mlx,
        geotab
    }
}
