using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// Helpers for the strokes of a signature pad.
    /// </summary>
    public static class SignaturePadUtil
    {
        /// <summary>
        /// Scales the strokes, keeping their aspect ratio, to fit a pad of the given size and
        /// centers them on it.
        /// </summary>
        public static IEnumerable<IEnumerable<Point>> CenterAndScaleStrokes(IEnumerable<IEnumerable<Point>> strokes, float width, float height)
        {
            var lines = strokes.Select(s => s.ToList()).Where(s => s.Count > 0).ToList();
            if (lines.Count == 0)
            {
                return lines;
            }

            var points = lines.SelectMany(s => s).ToList();
            double minX = points.Min(p => p.X), maxX = points.Max(p => p.X);
            double minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);
            double spanX = Math.Max(maxX - minX, 1), spanY = Math.Max(maxY - minY, 1);
            double scale = Math.Min(width / spanX, height / spanY);
            double offsetX = (width - spanX * scale) / 2, offsetY = (height - spanY * scale) / 2;

            return lines.Select(s => (IEnumerable<Point>)s.Select(p =>
                new Point((p.X - minX) * scale + offsetX, (p.Y - minY) * scale + offsetY)).ToList()).ToList();
        }
    }
}
