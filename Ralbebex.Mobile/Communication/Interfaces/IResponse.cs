/*
 * Common response fields OrgId, Res and Type, all settable strings.
 */
namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface IResponse
    {
        string OrgId { get; set; }
        string Res { get; set; }
        string Type { get; set; }
    }
}
