/*
 * Declares a single-method contract for registering this device.
 */
namespace Ralbebex.Mobile.GlympseInterfaces
{
    public interface IGlympseDeviceTokenService
    {
         void RegisterDevice();
    }
}
