/*
 * Holds a customer's signature for either an ad hoc payment or the route's selected stop, and
 * stores it through ICustomerSignatureService under an owner id. The owner id is the payment's id,
 * or the selected stop's id when there is no payment. LoadData restores a stored signature through
 * AddSignature, which keeps the bytes for display, raises change notifications and saves them;
 * DiscardSignature clears both. Customer details and the note come from the payment or the stop.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using System.IO;
using Xamarin.Forms;
using System.Text;
using Ralbebex.Mobile.Persistence.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Ui.Helpers;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
	public class CustomerSignatureViewModel : MlxViewModel
	{
		#region Properties

		private ICustomerSignatureService signatureService;

		private IRoute route;

		/// <summary>
		/// Both services are resolved from the container on first use and then cached in the
		/// backing fields.
		/// </summary>
		protected ICustomerSignatureService SignatureService => signatureService ?? (signatureService = Resolver.Resolve<ICustomerSignatureService>());

		protected IRoute Route => route ?? (route = Resolver.Resolve<IRoute>());

		public AdHocPayment AdHocPayment { get; set; }
		
		/// <summary>
		/// With no payment, the view model works on the selected stop.
		/// </summary>
		[InjectionConstructor]
		public CustomerSignatureViewModel() : this(null)
		{
		}

		private string _ownerId;

		public string SignatureNote { get; set; } = string.Empty;

		public CustomerSignatureViewModel(AdHocPayment adHocPayment)
		{
			AdHocPayment = adHocPayment;
			OwnerId = AdHocPayment?.Id;
		}

		#endregion Properties

		#region Member Methods

		public string OwnerId
		{
			get
			{
				// A null owner falls back to the selected stop's id, which is then cached, so a
				// later change of selected stop does not change the owner.
				return _ownerId ?? (_ownerId = Route.SelectedStop.Id);
			}
			set { _ownerId = value; }
		}

		public bool IsSigned { get; set; }

		public bool NotSigned
		{
			get { return !IsSigned; }
		}

		public bool AddNoteVisible
		{
			get
			{
				return AdHocPayment == null;
			}
		}

		public void LoadData()
		{
			var customerSignature = SignatureService.GetSignature(OwnerId);
			// AddSignature also calls AddCustomerSignature, so a loaded signature is written back
			// under the same owner id.
			if (customerSignature != null && customerSignature.HasImage)
			{
				AddSignature(customerSignature.ImageBytes);
			}
		}

		#endregion Member Methods

		byte[] _signatureBytes;

		/// <summary>
		/// ImageSource is given a factory, and each call of it wraps the current bytes in a new
		/// MemoryStream.
		/// </summary>
		public ImageSource SignatureSource => _signatureBytes == null ? null : ImageSource.FromStream(CreateSignatureStream);

		public void AddSignature(byte[] bytes)
		{
			if (bytes == null)
				return;

			_signatureBytes = bytes;
			IsSigned = true;
			OnPropertyChanged("SignatureSource");
			OnPropertyChanged("IsSigned");
			OnPropertyChanged("NotSigned");
			SignatureService.AddCustomerSignature(bytes, OwnerId);
			Logger.Information("Customer signature added");
		}

		public void AcceptSignature()
		{
			
			Logger.Information("Customer signature accepted");
		}

		public void DiscardSignature()
		{
		    SignatureService.ClearCustomerSignature(OwnerId);
			_signatureBytes = null;
			IsSigned = false;
			OnPropertyChanged("SignatureSource");
			OnPropertyChanged("IsSigned");
			OnPropertyChanged("NotSigned");
			
            Logger.Information("Customer signature discarded");
		}

		internal string GetCustomerInfo()
		{
			StringBuilder customerInfoBuilder = new StringBuilder();
			// Three lines (name, street and city) are taken from the payment's customer when there
			// is one, and otherwise from the selected stop.
			if (AdHocPayment?.Customer != null)
			{
				customerInfoBuilder.AppendLine(AdHocPayment.Customer.Name);
				customerInfoBuilder.AppendLine(AdHocPayment.Customer.Street);
				customerInfoBuilder.AppendLine(AdHocPayment.Customer.City);
			}
			else
			{
				var stop = Route.SelectedStop;
				customerInfoBuilder.AppendLine(stop.StopName);
				customerInfoBuilder.AppendLine(StopUtil.BuildStopAddressStreet(stop, Localization));
				customerInfoBuilder.AppendLine(StopUtil.BuildStopAddressCity(stop, Localization));
			}

			return customerInfoBuilder.ToString();
		}

		/// <summary>
		/// Passed as the callback to AddNoteViewModel.AddNote; it also updates the stop when one is
		/// selected.
		/// </summary>
		protected void UpdateNote(string text)
		{
			SignatureNote = text;
			var stop = Route.SelectedStop;
			if (stop != null)
			{
				stop.SignatureNote = text;
			}
		}

		public void AddNote()
		{
			AddNoteViewModel.AddNote(UpdateNote, SignatureNote);
		}

		private Stream CreateSignatureStream()
		{ return new MemoryStream(_signatureBytes);}
	}
}
