using System.Threading.Tasks;
using Acr.XamForms.SignaturePad;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    public interface ISignatureService
    {
        Task<SignatureResult> Request(SignaturePadConfiguration configuration);
    }
}
