namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// Lab is pinned to 4, so 3 is unused and DisasterRecovery is 5.
    /// </summary>
    public enum Environment
    {
        Production,
        prod = Production,
        PreProduction,
        uat = PreProduction,
        Demo,
        Lab = 4,
        DisasterRecovery,
        dr = DisasterRecovery,
        // Values that only callers name.
        Unknown = 6,
        Dev = 7,
        Qual = 8,
        Customer = 9,
        DESKTOP = 10,
    }
}
