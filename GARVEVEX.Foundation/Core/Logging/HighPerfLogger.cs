namespace GARVEVEX.Foundation.Core.Logging
{
    /// <summary>
    /// Named by the demo communicator's logger alias, which no call uses.
    /// </summary>
    public static class HighPerfLogger
    {
    }
}
