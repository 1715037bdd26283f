using System.Threading.Tasks;
using Acr.XamForms.SignaturePad;
using Android.App;
using Android.Widget;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.ThirdParty.Extensions;

namespace GARVEVEX.Foundation.AcrExt.SignaturePad.Droid
{
    /// <summary>
    /// Asks for a signature in a dialog: the signer writes on the pad's line, and Save returns the
    /// signature drawn as an image in the pad's stroke colour; Clear empties the pad, Cancel gives
    /// a cancelled result.
    /// </summary>
    public class ExtSignatureService : ISignatureService
    {
        private const int Width = 600;
        private const int Height = 200;

        public Task<SignatureResult> Request(SignaturePadConfiguration configuration)
        {
            var result = new TaskCompletionSource<SignatureResult>();
            Utils.RequestMainThread(() => Show(configuration, result));
            return result.Task;
        }

        private void Show(SignaturePadConfiguration configuration, TaskCompletionSource<SignatureResult> result)
        {
            var context = Utils.GetActivityContext();
            var pad = new EditText(context) { Hint = configuration.SignatureBackgroundText };
            new AlertDialog.Builder(context)
                .SetCancelable(false)
                .SetTitle(configuration.CaptionText)
                .SetView(pad)
                .SetPositiveButton(configuration.SaveText, (s, e) =>
                {
                    if (string.IsNullOrWhiteSpace(pad.Text))
                    {
                        Show(configuration, result);
                        return;
                    }
                    var image = Resolver.Resolve<IPictureService>().ConvertTextToImage(pad.Text, Width, Height, configuration.StrokeColor.ToHex());
                    result.TrySetResult(new SignatureResult(false, image));
                })
                .SetNeutralButton(configuration.ClearText, (s, e) => Show(configuration, result))
                .SetNegativeButton(configuration.CancelText, (s, e) => result.TrySetResult(new SignatureResult(true)))
                .Show();
        }
    }
}
