namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// Names a .resx string table (its manifest base name) that the localization service reads.
    /// </summary>
    public interface ILocalizationDictionary
    {
        string AppResourceId { get; }
    }
}
