using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Controls.XamlForms;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;

namespace Ralbebex.Mobile.UiControls.Utilities
{
    public class LayoutHelper
    {
        public const int DefaultRowHeight = 80;

        static Label SizingLabel { get; set; }

        public static Label GetSizingLabel()
        {
            // set up the sizing label
            SizingLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                LineBreakMode = LineBreakMode.WordWrap,
                IsVisible = false,
            };
            return SizingLabel;
        }

        /// <summary>
        /// Blocks the caller until the measurement has run on the main thread; the result is -1
        /// when measuring fails.
        /// </summary>
        public static double CalcLabelHeightForText(string text, int width, NamedSize namedFontSize, FontAttributes fontAttr)
        {
            var tcs = new TaskCompletionSource<double>();
            Action action = () =>
            {
                var height = CalcTextHeight(text, width, namedFontSize, fontAttr);
                tcs.SetResult(height);
            };

            // if on main thread already, just execute to make sure result is ready for waiting
            // also, if on portable, always execute on this thread
            Action notMainThreadAction = () =>
            {
                // Managed thread id 1 is taken as the main thread; running inline there avoids
                // queueing work that the Wait below would then block.
                if (Environment.CurrentManagedThreadId == 1)
                {
                    action();
                    return;
                }
                Device.BeginInvokeOnMainThread(action);
            };
            ExtDevice.OnPlatform(action, notMainThreadAction, null);

            tcs.Task.Wait();
            return tcs.Task.Result;
        }

        public static int CalcLabelHeightForText(params string[] rows)
        {
            double textHeight = 0;
            // calc height based on screen width and landscape width
            var displayWidth = (int)(0.9 * Resolver.Resolve<IDeviceInfo>().ScreenHeight);
            for (var i = 0; i < rows.Length; i++)
            {
                if (string.IsNullOrEmpty(rows[i]))
                {
                    continue;
                }

                // The first row is measured as a bold Medium title; the other rows use Small
                // regular text. Empty rows add nothing.
                var fontAttr = i == 0 ? FontAttributes.Bold : FontAttributes.None;
                var fontSize = i == 0 ? NamedSize.Medium : NamedSize.Small;
                textHeight += CalcLabelHeightForText(rows[i], displayWidth, fontSize, fontAttr);
            }

            // return calculated height, but at least the default row height
            return Math.Max((int)textHeight, DefaultRowHeight);
        }

        /// <summary>
        /// Calculates the height required for cell rows given the expected number of rows to show.
        /// Calculates how much extra height is required by the cell to render itself
        /// for up to four optional rows.
        /// </summary>
        /// <param name="cellLines">a set of up to 4 cell lines</param>
        public static int GetListRowHeightForOptionalRows(params string[] cellLines)
        {
            // Portrait measures the text itself; other orientations add a fixed step per line
            // beyond the third to the default height.
            if (Resolver.Resolve<IPlatformService>().DeviceOrientation == DeviceOrientation.Portrait_Up)
            {
                return CalcLabelHeightForText(cellLines);
            }

            // e.g. 5 non-empty lines give 2 extra lines, so 80 + 2*18 = 116 with the first
            // platform value, or 80 + 2*10 = 100.
            var optionalLineCount = cellLines.Where(c => !string.IsNullOrEmpty(c)).Count() - 3;
            return DefaultRowHeight + (Math.Max(0, optionalLineCount) *
                                       ExtDevice.OnPlatform(18, 10));
        }

        /// <summary>
        /// Calculates the height required for a desired text. Can return -1 when
        /// not able to calculate the text. CalcLabelHeightForText(text, width, fontSize)
        /// must be used instead.
        /// </summary>
        /// <param name="text">text whose height is to be measured</param>
        /// <param name="width">the available width in points</param>
        /// <param name="namedFontSize">a NamedSize</param>
        /// <param name="fontAttr">desired fontAttributes</param>
        static double CalcTextHeight(string text, int width, NamedSize namedFontSize, FontAttributes fontAttr)
        {
            try
            {
                // Creates a new, invisible sizing label on every call; it is used only to resolve
                // the named font size.
                GetSizingLabel();

                if (SizingLabel != null && width > 0)
                {
                    var fontSize = Device.GetNamedSize(namedFontSize, SizingLabel);
                    if (fontSize > 0)
                    {
                        double height = 0;
                        ExtDevice.OnPlatform(
                            () =>
                            {
                                height = GetIOSTextSize(text, fontSize, width);
                            },
                            () =>
                            {
                                height = Resolver.Resolve<ITextMeasurer>().CalcLabelHeightForText(text, width, fontSize);
                            });

                        return height;
                    }
                }
            }
            catch (Exception e)
            {
                Resolver.Resolve<ILoggerService>()?.Warning("CalcTextHeight error: " + e.Message);
            }

            return -1;
        }

        private static double GetIOSTextSize(string text, double fontSize, double width)
        {
            double textHeight = 0;
            int textLength = text?.Length ?? 0;
            if (textLength > 0)
            {
                // Line height is 1.25 times the font size, e.g. 1.25 * 16 = 20.
                double fontHeight = 1.25 * fontSize;
                const double averageFontWidthRatio = 0.5; // we take an average width of half height as width per character, could use "W" for wider character or "i" for narrower characters
                // e.g. width 320 with font 16 gives 320 / 8 = 40 characters per line. If the width
                // is below half the font size this is 0 and the division below gives Infinity.
                var charactersPerLine = (int)(width / (averageFontWidthRatio * fontSize));
                var lines = (double)textLength / charactersPerLine;
                var manualLines = text.Count((char c) => (c == '\n'));
                // Each '\n' adds one line on top of the wrapped lines: 90 characters with one '\n'
                // at 40 per line gives (3 + 1) * 20 = 60.
                textHeight = (Math.Ceiling(lines) + manualLines) * fontHeight;
            }

            // Never less than one font size, so null or empty text still takes up height.
            return Math.Max(textHeight, fontSize);
        }
    }
}
