namespace GARVEVEX.Foundation.Core.Enums
{
    public enum DeviceOrientation
    {
        Undefined,
        Portrait,
        Portrait_Up,
        Landscape
    }
}
