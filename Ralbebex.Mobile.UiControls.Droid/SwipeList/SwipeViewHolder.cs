/*
 * Caches the views of one swipeable list row, found by resource id in the row's layout, so the
 * touch listener and SwipeViewVisibility can switch them without repeated lookups. Undo views are
 * looked up only when a button collection exists and neither swipes nor undo are disabled;
 * otherwise undoItem stays null and IsUndoItemVisible is false. The action button content can be
 * built lazily through CreateActionButtonViewDelegate, and IsActionButtonViewCreated records
 * whether that has run since the delegate was last set or reset. The column text and icon
 * properties are plain slots filled by other code.
 */
using Android.Views;
using Android.Widget;
using Java.Lang;
using Ralbebex.Mobile.UiControls.SwipeElements;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    public class SwipeViewHolder : Object
    {
        public ImageView LeftColumnView_ImgIcon { get; set; }
        public ImageView RightColumnView_ImgIcon { get; set; }
        public View WorkingView { get; private set; }
        public Android.Widget.RelativeLayout leftToRightView;

        public bool IsActionButtonViewCreated { get; private set; }
        /// <summary>
        /// The setter wraps the given action so that running the wrapper also sets
        /// IsActionButtonViewCreated, and it clears that flag. Even a null value yields a non-null
        /// wrapper that only sets the flag. ShowActionButtonsView runs the wrapper only while the
        /// flag is false.
        /// </summary>
        public System.Action CreateActionButtonViewDelegate 
        { 
            get
            {
                return createActionButtonViewDelegate;
            }
            set
            {
                createActionButtonViewDelegate = () =>
                {
                    if(value != null)
                    {
                        value();
                    }

                    IsActionButtonViewCreated = true;
                };
                IsActionButtonViewCreated = false;
            }
        }
        private System.Action createActionButtonViewDelegate;

        /// <summary>
        /// Makes the next ShowActionButtonsView run the creation delegate again.
        /// </summary>
        public void ResetActionButtonView()
        {
            IsActionButtonViewCreated = false;
        }

        /// <summary>
        /// FindViewById returns null for ids missing from the layout, so any of these views may be
        /// null; most SwipeViewVisibility methods check for that. Example: a null collection, or
        /// disableUndo set, leaves all four undo fields null.
        /// </summary>
        public SwipeViewHolder(View workingView, ActionButtonCollection swipeButtonCollection, bool disableSwipeGesture, bool disableUndo)
        {
            WorkingView = workingView;

            this.leftToRightView = workingView.FindViewById<RelativeLayout>(Resource.Id.listview_item_leftToRightView);
            this.MainView = workingView.FindViewById<LinearLayout>(Resource.Id.listview_item_layout);

            this.LeftColumnView = workingView.FindViewById<LinearLayout>(Resource.Id.linearLayoutLeftColumn);
            this.MiddleColumnView = workingView.FindViewById<LinearLayout>(Resource.Id.linearLayoutMiddleColumn);
            this.RightColumnView = workingView.FindViewById<LinearLayout>(Resource.Id.linearLayoutRightColumn);

            this.ButtonView = workingView.FindViewById<RelativeLayout>(Resource.Id.listview_item_buttonview);
            this.ActionButtonView = workingView.FindViewById<LinearLayout>(Resource.Id.listview_item_action_buttons);
            

            if (swipeButtonCollection != null && !disableSwipeGesture && !disableUndo)
            {
                this.undoItem = workingView.FindViewById<FrameLayout>(Resource.Id.layout_undo_row);
                this.undoItemButton = workingView.FindViewById<LinearLayout>(Resource.Id.linearLayoutRightColumnUndo);
                this.undoItemText = workingView.FindViewById<TextView>(Resource.Id.textViewUndo);
                this.undoItemDescription = workingView.FindViewById<TextView>(Resource.Id.textViewUndoTextDescription);
            }

        }

        /// <summary>
        /// A null view counts as not visible, and so do both Invisible and Gone.
        /// </summary>
        private bool IsVisible(View view)
        { 
            return view != null && view.Visibility == ViewStates.Visible;
        }

        public LinearLayout ActionButtonView { get; set; }
        public RelativeLayout ButtonView { get; set; }
        public bool IsButtonCollectionVisible
        {
            get { return IsVisible(ButtonView); }
        }

        public bool IsUndoItemVisible
        {
            get { return IsVisible(undoItem); }
        }

        public LinearLayout LeftColumnView { get; set; }
        public ImageCheckboxFrameLayout LeftColumnView_ImgCheckbox { get; set; }

        public LinearLayout MainView { get; set; }

        public LinearLayout MiddleColumnView { get; set; }
        public TextView MiddleColumnView_MainText { get; set; }
        public TextView MiddleColumnView_Text1 { get; set; }
        public TextView MiddleColumnView_Text2 { get; set; }
        public TextView MiddleColumnView_OptionalText1 { get; set; }
        public TextView MiddleColumnView_OptionalText2 { get; set; }

        public int Position { get; set; }

        public LinearLayout RightColumnView { get; set; }
        public TextView RightColumnView_CurrentStatus { get; set; }
        public TextView RightColumnView_ItemCount { get; set; }
        public TextView RightColumnView_ArriveTime { get; set; }
        public TextView RightColumnView_DepartTime { get; set; }
        public TextView RightColumnView_Measure1Label { get; set; }
        public TextView RightColumnView_Measure2Label { get; set; }
        public TextView RightColumnView_PurposeInfo { get; set; }
        public LinearLayout RightColumnView_StatusBox { get; set; }

        public Xamarin.Forms.Color BackgroundColor { get; set; }

        public FrameLayout undoItem { get; set; }
        public LinearLayout undoItemButton { get; set; }
        public TextView undoItemDescription { get; set; }
        public TextView undoItemText { get; set; }
    }
}
