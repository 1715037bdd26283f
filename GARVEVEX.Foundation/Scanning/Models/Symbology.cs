namespace GARVEVEX.Foundation.Scanning.Models
{
    /// <summary>
    /// The barcode types, common to every scanner; each scanner maps its own codes to these
    /// (SymbologyMap). Undefined, None and Manual (typed in) are no barcode type.
    /// </summary>
    public enum Symbology
    {
        Undefined,
        None,
        Manual,
        Aztec,
        ChinaPost,
        Codabar,
        CodeBlockA,
        CodeBlockF,
        Code11,
        Code25,
        Code32,
        Code39,
        Code49,
        Code93,
        Code128,
        Composite,
        Datamatrix,
        Ean8,
        Ean13,
        Gs1128,
        HanXin,
        Industrial25,
        Infomail,
        Interleaved25,
        KoreaPost,
        Matrix25,
        Maxicode,
        MicroQr,
        Micropdf417,
        Msi,
        Pdf417,
        PostalAustralian,
        PostalCanada,
        PostalJapan,
        PostalKix,
        PostalNet,
        PostalOcr,
        PostalPlanet,
        PostalRoyalMail,
        QrCode,
        RssExpanded,
        RssFourteen,
        RssLimited,
        Straight25,
        Telepen,
        Tlc39,
        Upca,
        Upce0,
        Upce1
    }

    public static class SymbologyExtensions
    {
        /// <summary>True for a barcode type, false for Undefined, None and Manual.</summary>
        public static bool IsSymbology(this Symbology symbology) => symbology > Symbology.Manual;
    }
}
