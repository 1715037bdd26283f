// Stand-in for Acr.XamForms.SignaturePad: the look of the signature pad and the signature it returns.
using System;
using System.IO;
using Xamarin.Forms;

namespace Acr.XamForms.SignaturePad
{
    public enum ImageFormatType { Png, Jpg }

    public class SignaturePadConfiguration
    {
        public ImageFormatType ImageType { get; set; }
        public float StrokeWidth { get; set; } = 2f;
        public Color MainBackgroundColor { get; set; } = Color.White;
        public Color SignatureBackgroundColor { get; set; } = Color.White;
        public Color StrokeColor { get; set; } = Color.Black;
        public Color SignatureLineColor { get; set; } = Color.Black;
        public Color SignatureBackgroundTextColor { get; set; } = Color.Black;
        public Color CaptionTextColor { get; set; } = Color.Black;
        public Color PromptTextColor { get; set; } = Color.Black;
        public Color ClearTextColor { get; set; } = Color.Black;
        public string SignatureBackgroundText { get; set; }
        public string CaptionText { get; set; } = "Sign here";
        public string ClearText { get; set; } = "Clear";
        public string SaveText { get; set; } = "Save";
        public string CancelText { get; set; } = "Cancel";
    }

    /// <summary>The outcome of a signature request: cancelled, or the image the pad made.</summary>
    public class SignatureResult
    {
        readonly byte[] image;

        public SignatureResult(bool cancelled, byte[] image = null)
        {
            Cancelled = cancelled;
            this.image = image;
        }

        public bool Cancelled { get; }

        public Stream GetStream()
        {
            if (Cancelled)
                throw new InvalidOperationException("The signature was cancelled");
            return new MemoryStream(image);
        }
    }
}
