/*
 * Vehicle selection outcome; numbering starts at 1, so default(0) matches no member.
 */
namespace Ralbebex.Mobile.Ui.ViewModels
{
    public enum VehicleSelectStatus
    {
        Success = 1,
        NoVehicleSelected = 2,
        SameAsCurrentVehicle = 3,
    }
}
