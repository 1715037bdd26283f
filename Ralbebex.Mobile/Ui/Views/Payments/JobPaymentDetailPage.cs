/*
 * Shows one job's payment details: a header with the job's display name, and a product list whose
 * selection controls a Details button. Details opens ProductPaymentDetailPage for the selected
 * product, and Done leaves the page before calling the view model's OnDone. LoadData runs in the
 * constructor before the content is built.
 */
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Payments
{
    class JobPaymentDetailPage : PaymentsPageBase
    {
        public new JobPaymentDetailViewModel ViewModel
        {
            get { return (JobPaymentDetailViewModel)XViewModel; }
        }
        protected View DetailsButton {get; set;}

        public JobPaymentDetailPage(JobPaymentDetailViewModel viewModel)
            : base(viewModel)
        {
            Title = Localization.GetString("JobPaymentDetail_Title");

            ViewModel.LoadData();

            Content = BuildContent();
        }

        protected override View BuildTopBlock()
        {
            return new HorizontalStackLayout
            {
                Spacing = 10.0,
                Padding = new Thickness(10, 5, 5, 10),
                Children =
                {
                    new PaymentLabel("JobPaymentDetail_Job_Label")
                    {
                        Text = Localization.GetString("PaymentAdd_Job"),
                        FontAttributes = FontAttributes.Bold
                    },
                    new PaymentLabel("JobPaymentDetail_Job")
                    {
                        Text = ViewModel.JobDispName
                    }
                }
            };
        }

        protected override View BuildMiddleBlock()
        {
            // The list reports selections through OnSelectedItem, which keeps SelectedItem and the
            // Details button's visibility in step.
            return new ProductDetailList(this, ViewModel) { OnSelectedItem = OnSelectedItem};
        }

        protected ProductTableListItem SelectedItem { get; set; }
        protected void OnSelectedItem(object obj)
        {
            // Anything that is not a ProductTableListItem, null included, clears the selection and
            // hides Details.
            SelectedItem = obj as ProductTableListItem;
            DetailsButton.IsVisible = SelectedItem != null;
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var pageButtonBar = base.BuildButtonBar();

            // DetailsButton has to be set here before OnSelectedItem can run, because that handler
            // writes its IsVisible. The button starts hidden until an item is selected.
            DetailsButton = pageButtonBar.AddButton("Common_Details", "List.png", OnDetail);

            pageButtonBar.AddDoneButton(OnDone);

            DetailsButton.IsVisible = false;

            return pageButtonBar;
        }

        private void OnDetail()
        {
            var product = SelectedItem?.Product;
            if (product != null)
            {
                var page = ProductPaymentDetailPage.Resolve(Container, ViewModel.PaymentsViewModel, product, ViewModel.JobDispName);
                GoToPage(page);
            }
        }

        private void OnDone()
        {
            // The pop is started without being awaited, so ViewModel.OnDone runs right after the
            // pop is requested, not after the page is gone.
            Navigation.PopAsyncOnMainThread();

            ViewModel.OnDone();
        }

        public static JobPaymentDetailPage Resolve(IUnityContainer container, PaymentsViewModel paymentsViewModel, string jobDbId)
        {
            // Follows the same pattern as AddPaymentPage.Resolve: build up the view model, then
            // resolve the page with it passed as the "viewModel" constructor argument.
            var viewModel = container.BuildUp(new JobPaymentDetailViewModel(paymentsViewModel, jobDbId));
            return container.Resolve<JobPaymentDetailPage>(new ParameterOverride("viewModel", viewModel));
        }
    }
}
