/*
 * A single SSO role, drivers, with a lowercase name matching its ToString output.
 */
namespace Ralbebex.Mobile.Communication.Sso
{
    public enum SsoRoles
    {
        drivers
    }
}
