/*
 * Numbers environments: Production 0, PreProduction 1, Demo 2, Lab 4 and DisasterRecovery 5, plus
 * aliases and explicit extra values.
 */
namespace Ralbebex.Mobile.Core.Enums
{
    public enum Environment
    {
        Production,
        PreProduction,
        Demo,
        Lab = 4,
        DisasterRecovery,

        // Other names the code uses.
        Dev = Lab,
        DESKTOP = Demo,
        Unknown = 3,
        Qual = 6,
        Customer = 7
    }
}
