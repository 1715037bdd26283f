// Stand-in for SignaturePad.Forms: a signature pad view holding the strokes drawn on it (the host draws them by setting Strokes) and rendering them to an image.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat { Png, Jpeg }

    public class SignaturePadView : ContentView
    {
        private IEnumerable<IEnumerable<Point>> strokes = new List<IEnumerable<Point>>();

        public SignaturePadView()
        {
            ClearLabel = new Label();
            ClearLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Clear) });
            Content = ClearLabel;
        }

        public Label ClearLabel { get; }
        public Color StrokeColor { get; set; } = Color.Black;
        public float StrokeWidth { get; set; } = 2f;
        public Color SignatureLineColor { get; set; }
        public Color CaptionTextColor { get; set; }
        public Color PromptTextColor { get; set; }
        public Color ClearTextColor { get; set; }
        public string CaptionText { get; set; }
        public string PromptText { get; set; }
        public ImageSource BackgroundImage { get; set; }

        /// <summary>The strokes drawn so far, each a list of points in the pad's coordinates.</summary>
        public IEnumerable<IEnumerable<Point>> Strokes
        {
            get { return strokes; }
            set
            {
                strokes = (value ?? Enumerable.Empty<IEnumerable<Point>>()).Select(s => s.ToList()).ToList();
                StrokeCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsBlank => !strokes.Any(s => s.Any());

        public event EventHandler StrokeCompleted;
        public event EventHandler Cleared;

        public void Clear()
        {
            strokes = new List<IEnumerable<Point>>();
            Cleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws the strokes on a plain background. The stand-in writes every image as PNG. With
        /// shouldCrop the image covers the strokes only; otherwise the whole pad.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, Color strokeColor, Color fillColor, bool shouldCrop = true, bool keepAspectRatio = true)
        {
            if (IsBlank)
                return Task.FromResult<Stream>(null);

            var points = strokes.SelectMany(s => s).ToList();
            var pad = Math.Max(1, (int)Math.Ceiling(StrokeWidth));
            double left = shouldCrop ? points.Min(p => p.X) - pad : 0;
            double top = shouldCrop ? points.Min(p => p.Y) - pad : 0;
            int width = Math.Max(1, (int)Math.Ceiling((shouldCrop ? points.Max(p => p.X) + pad : Math.Max(Width, points.Max(p => p.X))) - left));
            int height = Math.Max(1, (int)Math.Ceiling((shouldCrop ? points.Max(p => p.Y) + pad : Math.Max(Height, points.Max(p => p.Y))) - top));

            var pixels = new byte[width * height * 4];
            var fill = ToRgba(fillColor == Color.Default ? Color.White : fillColor);
            var ink = ToRgba(strokeColor == Color.Default ? Color.Black : strokeColor);
            for (int i = 0; i < pixels.Length; i += 4)
                Array.Copy(fill, 0, pixels, i, 4);

            foreach (var stroke in strokes.Select(s => s.ToList()))
            {
                for (int i = 0; i < stroke.Count; i++)
                {
                    var a = stroke[i];
                    var b = i + 1 < stroke.Count ? stroke[i + 1] : a;
                    var steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y))));
                    for (int k = 0; k <= steps; k++)
                    {
                        var x = a.X + (b.X - a.X) * k / steps - left;
                        var y = a.Y + (b.Y - a.Y) * k / steps - top;
                        Dot(pixels, width, height, x, y, StrokeWidth / 2, ink);
                    }
                }
            }

            return Task.FromResult<Stream>(new MemoryStream(EncodePng(pixels, width, height)));
        }

        private static byte[] ToRgba(Color c) =>
            new[] { (byte)(c.R * 255), (byte)(c.G * 255), (byte)(c.B * 255), (byte)(c.A * 255) };

        private static void Dot(byte[] pixels, int width, int height, double cx, double cy, double r, byte[] ink)
        {
            r = Math.Max(r, 0.5);
            for (int y = (int)Math.Floor(cy - r); y <= (int)Math.Ceiling(cy + r); y++)
                for (int x = (int)Math.Floor(cx - r); x <= (int)Math.Ceiling(cx + r); x++)
                    if (x >= 0 && y >= 0 && x < width && y < height && (x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r + 0.25)
                        Array.Copy(ink, 0, pixels, (y * width + x) * 4, 4);
        }

        private static byte[] EncodePng(byte[] rgba, int width, int height)
        {
            var raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                raw.Write(rgba, y * width * 4, width * 4);
            }

            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;   // bit depth
            header[9] = 6;   // RGBA
            WriteChunk(png, "IHDR", header);
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
                z.Write(raw.ToArray(), 0, (int)raw.Length);
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4];
            WriteInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body, 0, body.Length);
            var crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32(body));
            s.Write(crc, 0, 4);
        }

        private static void WriteInt(byte[] b, int offset, int v)
        {
            b[offset] = (byte)(v >> 24); b[offset + 1] = (byte)(v >> 16); b[offset + 2] = (byte)(v >> 8); b[offset + 3] = (byte)v;
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }
}
