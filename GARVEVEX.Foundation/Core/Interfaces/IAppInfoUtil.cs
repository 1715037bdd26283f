namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// App and user details for reports; the app registers its implementation.
    /// </summary>
    public interface IAppInfoUtil
    {
    }
}
