namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// The lowest level that is logged; All logs everything.
    /// </summary>
    public enum LogLevel
    {
        All,
        Verbose,
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }
}
