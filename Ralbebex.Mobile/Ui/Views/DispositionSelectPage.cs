using System.Collections.Generic;
using Unity;
using Unity.Resolution;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Ui.ViewModels;


namespace Ralbebex.Mobile.Ui.Views
{
    /// <summary>
    /// A DispositionSelectPage is a page that allow the user to choose a send to Resume SyncResponseDisposition
    /// </summary>
    public class DispositionSelectPage : SelectListPageBase
    {
        #region Propertys

        /// <summary>
        /// Dispositions
        /// </summary>
        DispositionSelectViewModel DispositionSelectViewModel { get; set; }

        /// <summary>
        /// The reason page that receives the chosen disposition when selections are accepted.
        /// </summary>
        protected ReasonSelectPage ReasonSelectPage { get; set; }

        /// <summary>
        /// Built lazily on first access and then kept, so later changes to the view model's
        /// dispositions are not picked up.
        /// </summary>
        private List<SelectListItem> _selectListItems = null;

        #endregion

        #region Constructor 

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viewModel"></param>
        public DispositionSelectPage(DispositionSelectViewModel viewModel, ReasonSelectPage reasonSelectPage) : base(viewModel)
        {
            Title = Localization.GetString("DispositionSelectPage_Heading");

            DispositionSelectViewModel = viewModel;
            ReasonSelectPage = reasonSelectPage;
        }

        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs after base.OnAppearing, so the list is filled each time the page is shown, from
            // the cached SelectListItems.
            InitializeList();
        }

        /// <summary>
        /// List of select list Items built in this class
        /// </summary>
        public override List<SelectListItem> SelectListItems => _selectListItems ?? (_selectListItems = BuildList());


        /// <summary>
        /// Builds a list of DispositionSelectListitems
        /// </summary>
        /// <returns></returns>
        protected List<SelectListItem> BuildList()
        {
            // Dispositions must not be null here; ForEach is called on it directly.
            List<SyncResponseDisposition> dispositions = DispositionSelectViewModel.Dispositions;
            List<SelectListItem> selectListItems = new List<SelectListItem>();

            dispositions.ForEach(disp => selectListItems.Add(new DispositionSelectListitem(disp)));

            // Pre-select single items if any.
            if (selectListItems.Count == 1)
            {
                // With exactly one choice it is selected for the user; with none or several
                // nothing is preselected.
                selectListItems[0].IsSelected = true;
            }

            return selectListItems;
        }
        
        /// <summary>
        /// Only one disposition may be chosen, so AcceptSelections reads only the first selection.
        /// </summary>
        public override int MaxSelectionCount => 1;

        /// <summary>
        /// Pass the selected disposition to the reason page, or alert the user if nothing is selected.
        /// </summary>
        protected override void AcceptSelections()
        {
            var selections = GetSelections();
            if (selections.Count > 0)
            {
                DispositionSelectListitem selectedItem = selections[0] as DispositionSelectListitem;
                // A selection of some other item type is treated like no selection and ends in the
                // alert.
                if (selectedItem != null)
                {
                    ReasonSelectPage.AcceptLastReason(selectedItem.Disposition);
                    // Returns so the nothing-selected alert below is shown only when no
                    // disposition was passed on.
                    return;
                }
            }

            Alert("ReasonPage_NothingSelectedMessage");
        }
        
        public static DispositionSelectPage Resolve(IUnityContainer container, ReasonSelectPage reasonSelectPage)
        {
            // The override names must match the constructor parameter names, or Unity cannot apply
            // them.
            return container.Resolve<DispositionSelectPage>(
                new ParameterOverride("viewModel", container.Resolve<DispositionSelectViewModel>()),
                new ParameterOverride("reasonSelectPage", reasonSelectPage)
                );
        }            
    }
    
    /// <summary>
    /// A SelectListItem wrapper that holds a disposition and displays the disposition label and icon 
    /// </summary>
    public class DispositionSelectListitem : SelectListItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="disposition"></param>
        public DispositionSelectListitem(SyncResponseDisposition disposition)
        {
            Disposition = disposition;
        }

        /// <summary>
        /// The disposition wrapped in this object
        /// </summary>
        public SyncResponseDisposition Disposition;

        /// <summary>
        /// Icon to display
        /// </summary>
        public override string Icon => "Question.png";

        /// <summary>
        /// Label to display
        /// </summary>
        public override string Label => Disposition.Label;
    }
}
