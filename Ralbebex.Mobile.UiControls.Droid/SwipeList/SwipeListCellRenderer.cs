/*
 * Builds the Android views for one row of a swipe list and stores them in the slots of a
 * SwipeViewHolder. SetCellLayout picks a summary row with an icon on each side or a three-column
 * row, whose right column depends on the layout type passed to the constructor.
 * CreateActionButtonView fills the hidden action strip with one button per entry in the row's
 * ModelMapper. Settings read once in the constructor, job-cell text wrapping and arrow size from
 * screen density, shape every later layout. SetCellLayout adds to the column views without
 * clearing them, so a second call on the same holder stacks another set of views, while the action
 * strip is emptied before each rebuild.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.UiControls.Droid.Helpers;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.SwipeElements;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;
using Color = Android.Graphics.Color;
using DeviceOrientation = GARVEVEX.Foundation.Core.Enums.DeviceOrientation;
using RelativeLayout = Android.Widget.RelativeLayout;
using View = Android.Views.View;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    /// <summary>
    /// Holds the per-list settings (model id, layout type, click handler) and builds every row view
    /// from the Activity captured at construction.
    /// </summary>
    internal class SwipeListCellRenderer
    {
        /// <summary>
        /// Every view built here is created with this Activity, taken from Forms.Context when the
        /// renderer is constructed.
        /// </summary>
        readonly Android.App.Activity context;
        private Application App => Application.Current;

        private delegate void OnActionButtonClick(object sender, ClickEventArgs e);
        /// <summary>
        /// Subscribed to each action button's click listener in CreateActionButtonView, so one
        /// handler receives the clicks of all buttons in all rows.
        /// </summary>
        private EventHandler<ClickEventArgs> HandleActionButtonClick;
        private bool DisableSwipeGesture { get; set; }

        private ActionButtonCollection ListViewSwipeButtonCollection { get; set; }
        private string ModelID { get; set; }
        private SwipeListCellLayoutType SelectedCellLayoutType;

        /// <summary>
        /// Read from IConfiguration once; together with the Job layout type it lets the first
        /// detail line wrap to three lines.
        /// </summary>
        bool jobCellWrapText;

        /// <summary>
        /// Edge length in pixels of the arrow images in stop rows; stays 0 when the configuration
        /// has no DeviceInfo.
        /// </summary>
        int arrowSizePixels;

        /// <summary>
        /// The Activity cast means Forms.Context must be an Activity at this point, or an
        /// InvalidCastException is thrown.
        /// </summary>
        internal SwipeListCellRenderer(string id, SwipeListCellLayoutType selectedCellLayoutType, ActionButtonCollection swipeButtonCollection, EventHandler<ClickEventArgs> onActionButtonClick, bool disableSwipeGesture)
        {
            context = (Android.App.Activity)Forms.Context;

            ModelID = id;
            SelectedCellLayoutType = selectedCellLayoutType;
            ListViewSwipeButtonCollection = swipeButtonCollection;
            HandleActionButtonClick = onActionButtonClick;
            DisableSwipeGesture = disableSwipeGesture;

            var config = Resolver.Resolve<IConfiguration>();
            jobCellWrapText = config.JobCellWrapText;

            // Clamps 8 × ScreenDPI to the range 12–32: a DPI of 2.0 gives 16, 1.0 gives 8 and is
            // raised to 12, 5.0 gives 40 and is capped at 32.
            if (config.DeviceInfo != null)
                arrowSizePixels = Math.Min(32, Math.Max(12, (int)(8 * config.DeviceInfo.ScreenDPI)));
        }

        /// <summary>
        /// Reads the buttons and the swipe flag from the row's ModelMapper, not from the renderer's
        /// own fields, and returns the same holder it was given.
        /// </summary>
        internal SwipeViewHolder CreateActionButtonView(SwipeViewHolder holder, ModelMapper modelMapper)
        {
            ActionButtonCollection actionButtonCollection = modelMapper.SwipeButtonCollection;
            bool disableSwipeGesture = modelMapper.IsSwipeGestureDisabled;

            // Ignore API induced extra call to this function for xamarin list view!
            if (holder == null || actionButtonCollection == null || disableSwipeGesture)
                return holder;

            // Hides the strip before rebuilding it, and RemoveAllViews drops buttons left from an
            // earlier row, so a reused holder shows only the current row's buttons.
            SwipeViewVisibility.HideActionButtonsView(holder);
            var firstButton = true;
            holder.ActionButtonView.RemoveAllViews();
            foreach (var button in actionButtonCollection)
            {
                // A DISABLE_SWIPE or toast entry ends the loop and returns at once: buttons added
                // before it stay, and entries after it are never built.
                if (button.ActionType == GestureActionTypes.DISABLE_SWIPE)
                    return holder;

                if (button.IsToast)
                    return holder;

                var btn = CreateActionButton(button, firstButton);
                holder.ActionButtonView.AddView(btn);
                holder.ActionButtonView.SetVerticalGravity(GravityFlags.CenterVertical);
                // Each button gets its own listener carrying the model id, the action type and the
                // holder, so the shared handler can tell which action on which row was tapped.
                var clickListener = new ActionButtonClickListener(ModelID, button.ActionType, holder);
                clickListener.OnActionButtonClick += HandleActionButtonClick;
                btn.SetOnClickListener(clickListener);
                btn.Visibility = ViewStates.Visible;
                firstButton = false;
            }

            return holder;
        }

        /// <summary>
        /// The holder must not be null, because MainView is read after either branch.
        /// </summary>
        internal SwipeViewHolder SetCellLayout(SwipeViewHolder holder, ModelMapper modelMapper)
        {
            if (SelectedCellLayoutType == SwipeListCellLayoutType.DVSCSummaryRow)
            {
                holder = LayoutDVSCSummaryRow(holder);
            }
            else
            {
                holder = LayoutMainViewLeftColumn(holder);
                holder = LayoutMainViewMiddleColumn(holder, modelMapper);
                holder = LayoutMainViewRightColumn(holder);
            }

            // The cast requires MainView to carry RelativeLayout parameters; zeroing both side
            // margins resets any offset left on the main view.
            RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)holder.MainView.LayoutParameters;
            layoutParams.RightMargin = 0;
            layoutParams.LeftMargin = 0;
            holder.MainView.LayoutParameters = layoutParams;

            return holder;
        }
        /// <summary>
        /// Watches the first detail line once it has been laid out and removes the lines below it
        /// that its wrapped text would overlap.
        /// </summary>
        class LayoutListener : Java.Lang.Object, View.IOnLayoutChangeListener
        {
            Android.Views.View mainView, childView1, childView2;
            public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                // Acts only on the watched text view and only when it allows more than one line;
                // otherwise the listener stays attached and checks again on the next layout
                // change.
                if (v is TextView textView && textView == mainView && textView.MaxLines>1)
                {
                    // With two or more rendered lines the next visible line is removed from its
                    // parent; with three or more the one after it is removed too. For example,
                    // text wrapping to three lines removes both.
                    if (textView.LineCount >= 2 && childView1?.Visibility == ViewStates.Visible)
                        childView1.RemoveFromParent();

                    if (textView.LineCount >= 3 && childView2?.Visibility == ViewStates.Visible)
                        childView2.RemoveFromParent();

                    // Unregisters itself after the first real check, so the lines removed from
                    // that holder are never re-added by this listener.
                    mainView.RemoveOnLayoutChangeListener(this);
                }

            }

            public LayoutListener(View masterView, View viewLine1, View viewLine2) {
                mainView = masterView;
                childView1 = viewLine1;
                childView2 = viewLine2;

            }
        }

        /// <summary>
        /// Builds a middle-column label: bold medium text for the main line, plain small text
        /// otherwise, always ending with an ellipsis when truncated.
        /// </summary>
        TextView BuildMiddleTextView(bool isMain, int lineCount=1 )
        {
            bool isLandscape = Resolver.Resolve<IPlatformService>().DeviceOrientation == DeviceOrientation.Landscape;
            var app = Application.Current;

            var textView = new TextView(context)
            {
                Text = "",
                TextSize = isMain ? Font.SystemFontOfSize(NamedSize.Medium).ToScaledPixel() : Font.SystemFontOfSize(NamedSize.Small).ToScaledPixel(),
                Ellipsize = TextUtils.TruncateAt.End,
                Typeface = isMain ? Typeface.DefaultBold : Typeface.Default
            };

            // Single-line mode is used only in landscape with a one-line limit; in portrait no
            // line limit is set here, so the text may wrap.
            textView.SetSingleLine((lineCount == 1) && isLandscape );
            textView.SetTextColor(app.GetDefaultTextColor().ToAndroid());

            // The line limit is applied only in landscape, for example lineCount 2 allows two
            // lines there.
            if (isLandscape)
                textView.SetMaxLines(lineCount);

            return textView;
        }

        /// <summary>
        /// Nests three layouts: an outer one with 1 px padding, the status box stored on the holder
        /// with 4 px padding, and an inner one with the cell background colour that holds the
        /// status text.
        /// </summary>
        LinearLayout BuildStatusLayout(SwipeViewHolder holder)
        {
            var parent = new LinearLayout(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };

            parent.SetPadding(1, 1, 1, 1);

            holder.RightColumnView_StatusBox = new LinearLayout(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            };

            holder.RightColumnView_StatusBox.Orientation = Orientation.Vertical;
            holder.RightColumnView_StatusBox.SetPadding(4, 4, 4, 4);

            var inner = new LinearLayout(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            };

            inner.SetBackgroundColor(App.GetResourceColor("CellBackgroundColor").ToAndroid());
            inner.Orientation = Orientation.Vertical;

            // The status label is kept on the holder so its text and colours can be set after
            // layout; SetSingleLine(false) lets long status text wrap.
            holder.RightColumnView_CurrentStatus = new TextView(context)
            {
                TextSize = Font.SystemFontOfSize(NamedSize.Micro).ToScaledPixel(),
                Typeface = Typeface.DefaultBold,
                Gravity = GravityFlags.Center,
                Ellipsize = TextUtils.TruncateAt.End,
                ContentDescription = "SwipeListItem_Status"
            };
            holder.RightColumnView_CurrentStatus.SetSingleLine(false);
            inner.AddView(holder.RightColumnView_CurrentStatus);

            holder.RightColumnView_StatusBox.AddView(inner);
            parent.AddView(holder.RightColumnView_StatusBox);

            return parent;
        }
        // Common method for all the cells with arrows
        LinearLayout BuildTimeInfoLayout(TextView textView, int arrowId)
        {
            // Lays out a right-aligned row with the arrow image first and the given time label
            // after it, both centred vertically.
            var parent = new LinearLayout(context)
            {
                Orientation = Orientation.Horizontal,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };

            parent.SetHorizontalGravity(GravityFlags.Right);
            parent.SetVerticalGravity(GravityFlags.CenterVertical);

            var imageView = new ImageView(context);
            imageView.SetImageResource(arrowId);

            // The arrow is a square of arrowSizePixels on each side; when that is 0 the arrow
            // takes no space.
            imageView.LayoutParameters = new LinearLayout.LayoutParams(arrowSizePixels, arrowSizePixels);
            imageView.SetPadding(2, 2, 2, 2);
            textView.SetPadding(5, 2, 2, 2);
            textView.Gravity = GravityFlags.Right;
            parent.AddView(imageView);
            parent.AddView(textView);

            return parent;
        }

        /// <summary>
        /// Builds one action button: a weight-1 cell so that all buttons share the strip width
        /// equally, containing an icon above a label on the toolbar background colour.
        /// </summary>
        LinearLayout CreateActionButton(ActionButton button, bool firstButton)
        {
            var parent = new LinearLayout(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1)
            };

            parent.SetPadding(0, 0, 0, 0);
            parent.Orientation = Orientation.Horizontal;
            parent.SetGravity(GravityFlags.CenterHorizontal);
            parent.SetVerticalGravity(GravityFlags.CenterVertical);
            parent.SetBackgroundColor(App.GetResourceColor(ApplicationColorExtensions.ToolbarBackgroundColorName).ToAndroid());

            // A 1 px wide divider in the outline colour, added only in front of buttons after the
            // first, so dividers appear between buttons but not at the left edge.
            var separator = new View(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(1, ViewGroup.LayoutParams.MatchParent),
            };

            separator.SetBackgroundColor(App.GetResourceColor("OutlineColor").ToAndroid());

            // Buttons
            var container = new LinearLayout(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1)
            };

            container.Orientation = Orientation.Vertical;
            container.SetGravity(GravityFlags.CenterHorizontal);
            container.SetVerticalGravity(GravityFlags.CenterVertical);

            var image = new ImageView(context);
            // The icon resource id is looked up from the button's ImageSource value.
            image.SetImageResource(Utils.GetImageResourceId(button.ImageSource));

            var textView = new TextView(context)
            {
                TextSize = Font.SystemFontOfSize(NamedSize.Small).ToScaledPixel()
            };

            textView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            textView.Text = button.ActionButtonText;
            textView.SetTextColor(App.GetDefaultTextColor().ToAndroid());

            if (!firstButton)
                parent.AddView(separator);

            container.AddView(image);
            container.AddView(textView);
            parent.AddView(container);

            return parent;
        }


        #region Build Layout
        /// <summary>
        /// Puts an image checkbox into the left column and stores it on the holder.
        /// </summary>
        private SwipeViewHolder LayoutMainViewLeftColumn(SwipeViewHolder holder)
        {
            if (holder == null)
                return holder;

            holder.LeftColumnView_ImgCheckbox = new ImageCheckboxFrameLayout(context);
            holder.LeftColumnView.AddView(holder.LeftColumnView_ImgCheckbox);

            return holder;
        }

        /// <summary>
        /// Adds five labels to the middle column in a fixed top-to-bottom order: main text, detail
        /// 1, detail 2 and two optional lines.
        /// </summary>
        private SwipeViewHolder LayoutMainViewMiddleColumn(SwipeViewHolder holder, ModelMapper modelMapper)
        {
            if (holder == null)
                return holder;

            holder.MiddleColumnView.SetPadding(1, 2, 1, 2);

            // The main line may take two lines when InfoText2 is empty and one line otherwise; the
            // limit only takes effect in landscape.
            holder.MiddleColumnView_MainText = BuildMiddleTextView(true, string.IsNullOrEmpty(modelMapper.InfoText2) ? 2 : 1);
            holder.MiddleColumnView_MainText.SetPadding(0, 3, 0, 5);

            // This uses the layout type from the ModelMapper, while the right column uses the type
            // passed to the constructor; detail 1 gets three lines only for Job rows with wrapping
            // turned on.
            holder.MiddleColumnView_Text1 = BuildMiddleTextView(false, jobCellWrapText && modelMapper.SelectedCellLayoutType==SwipeListCellLayoutType.Job?3:1);
            holder.MiddleColumnView_Text2 = BuildMiddleTextView(false);
            holder.MiddleColumnView_OptionalText1 = BuildMiddleTextView(false);
            holder.MiddleColumnView_OptionalText2 = BuildMiddleTextView(false);

            if (jobCellWrapText && modelMapper.SelectedCellLayoutType == SwipeListCellLayoutType.Job)
            {
                holder.MiddleColumnView_Text1.AddOnLayoutChangeListener(new LayoutListener(holder.MiddleColumnView_Text1, holder.MiddleColumnView_Text2, holder.MiddleColumnView_OptionalText1));
            }

            holder.MiddleColumnView.AddView(holder.MiddleColumnView_MainText);
            holder.MiddleColumnView.AddView(holder.MiddleColumnView_Text1);
            holder.MiddleColumnView.AddView(holder.MiddleColumnView_Text2);
            holder.MiddleColumnView.AddView(holder.MiddleColumnView_OptionalText1);
            holder.MiddleColumnView.AddView(holder.MiddleColumnView_OptionalText2);

            return holder;
        }

        /// <summary>
        /// Only StopTier, Job and ItemTier rows get right-column content; any other layout type
        /// leaves that column empty.
        /// </summary>
        private SwipeViewHolder LayoutMainViewRightColumn(SwipeViewHolder holder)
        {
            if (holder == null)
                return holder;

            switch (SelectedCellLayoutType)
            {
                case SwipeListCellLayoutType.StopTier:
                    holder = LayoutMainViewRightColumn_StopTierModel(holder);
                    break;

                case SwipeListCellLayoutType.Job:
                    holder = LayoutMainViewRightColumn_JobTierModel(holder);
                    break;

                case SwipeListCellLayoutType.ItemTier:
                    holder = LayoutMainViewRightColumn_ItemTierModel(holder);
                    break;
            }

            return holder;
        }

        /// <summary>
        /// Item rows stack the status box, a Measure1 label with item count, and a Measure2 label
        /// with purpose, both value columns being one tenth of the screen wide.
        /// </summary>
        private SwipeViewHolder LayoutMainViewRightColumn_ItemTierModel(SwipeViewHolder holder)
        {
            if (holder == null)
                return holder;

            int colWidth = CalculateColWidth(context);

            var statusLayout = BuildStatusLayout(holder);
            holder.RightColumnView.AddView(statusLayout);

            SetMeasure1RightColumnView(holder, colWidth);
            SetMeasure2RightColumnView(holder, colWidth);

            return holder;
        }

        /// <summary>
        /// Job rows show the status box and the Measure1 row only.
        /// </summary>
        private SwipeViewHolder LayoutMainViewRightColumn_JobTierModel(SwipeViewHolder holder)
        {
            if (holder == null)
                return holder;

            int colWidth = CalculateColWidth(context);

            var statusLayout = BuildStatusLayout(holder);
            holder.RightColumnView.AddView(statusLayout);
            SetMeasure1RightColumnView(holder, colWidth);

            return holder;
        }
        /// <summary>
        /// One tenth of the display width in pixels, truncated: a 1080-pixel-wide screen gives 108.
        /// </summary>
        internal static int CalculateColWidth(Android.Content.Context context)
        {
            return (int)(context.Resources.DisplayMetrics.WidthPixels * 0.1);
        }

        /// <summary>
        /// Stop rows stack the status box, an arrive time with a right arrow and a depart time with
        /// a left arrow, in that order.
        /// </summary>
        private SwipeViewHolder LayoutMainViewRightColumn_StopTierModel(SwipeViewHolder holder)
        {
            if (holder == null)
                return holder;

            holder.RightColumnView_ArriveTime = BuildTimeInfoTextView();
            LinearLayout arriveLayout = BuildTimeInfoLayout(holder.RightColumnView_ArriveTime, Resource.Drawable.BlueRightArrow);

            holder.RightColumnView_DepartTime = BuildTimeInfoTextView();
            LinearLayout departLayout = BuildTimeInfoLayout(holder.RightColumnView_DepartTime, Resource.Drawable.BlueLeftArrow);

            var statusLayout = BuildStatusLayout(holder);
            holder.RightColumnView.AddView(statusLayout);
            // BuildTimeInfoLayout returns a new layout on every call, so both time rows are always
            // added.
            if (arriveLayout != null)
            {
                // Add Arrive time
                holder.RightColumnView.AddView(arriveLayout);
            }
            if (departLayout != null)
            {
                // Add Depart time
                holder.RightColumnView.AddView(departLayout);
            }

            return holder;
        }

        /// <summary>
        /// Builds a micro-size, right-aligned time label in the default text colour.
        /// </summary>
        TextView BuildTimeInfoTextView()
        {

            var textBase = new TextView(context)
            {
                TextSize = Font.SystemFontOfSize(NamedSize.Micro).ToScaledPixel(),
                Gravity = GravityFlags.Right
            };

            textBase.SetTextColor(App.GetDefaultTextColor().ToAndroid());

            return textBase;
        }

        /// <summary>
        /// Builds a horizontal row with a weighted label on the left and a fixed-width item count
        /// on the right, then appends it below whatever the right column already holds.
        /// </summary>
        private void SetMeasure1RightColumnView(SwipeViewHolder holder, int colWidth)
        {
            SetMeasure1LabelRightColumnView(holder);
            SetItemCountRightColumnView(holder, colWidth);

            var statsView = new LinearLayout(context);
            statsView.SetGravity(GravityFlags.Right | GravityFlags.CenterVertical);
            statsView.Orientation = Orientation.Horizontal;
            statsView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            statsView.AddView(holder.RightColumnView_Measure1Label);
            statsView.AddView(holder.RightColumnView_ItemCount);

            holder.RightColumnView.AddView(statsView);
        }

        /// <summary>
        /// The weight of 2 lets the label take the row's spare width while the count keeps its
        /// fixed width; text longer than one line ends in an ellipsis.
        /// </summary>
        private void SetMeasure1LabelRightColumnView(SwipeViewHolder holder)
        {
            holder.RightColumnView_Measure1Label = new TextView(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 2),
                TextSize = 10,
                Typeface = Typeface.Default,
                Gravity = GravityFlags.CenterVertical | GravityFlags.Left,
                Ellipsize = TextUtils.TruncateAt.End
            };

            holder.RightColumnView_Measure1Label.SetMaxLines(1);
            holder.RightColumnView_Measure1Label.SetTextColor(App.GetDefaultTextColor().ToAndroid());
        }

        /// <summary>
        /// The count is bold, right-aligned and limited to one line.
        /// </summary>
        private void SetItemCountRightColumnView(SwipeViewHolder holder, int colWidth)
        {
            holder.RightColumnView_ItemCount = new TextView(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent),
                TextSize = 10,
                Typeface = Typeface.DefaultBold,
                Gravity = GravityFlags.Right | GravityFlags.CenterVertical,
                Ellipsize = TextUtils.TruncateAt.End
            };
            holder.RightColumnView_ItemCount.SetMaxLines(1);
            // Giving the count a fixed width keeps the value column aligned across rows no matter
            // how long the label is.
            holder.RightColumnView_ItemCount.SetWidth(colWidth);

            holder.RightColumnView_ItemCount.SetTextColor(App.GetDefaultTextColor().ToAndroid());
        }

        /// <summary>
        /// Same arrangement as the Measure1 row, pairing the Measure2 label with the purpose value.
        /// </summary>
        private void SetMeasure2RightColumnView(SwipeViewHolder holder, int colWidth)
        {
            SetMeasure2LabelRightColumnView(holder);
            SetPurposeRightColumnView(holder, colWidth);

            var statsView = new LinearLayout(context);
            statsView.SetGravity(GravityFlags.Right | GravityFlags.CenterVertical);
            statsView.Orientation = Orientation.Horizontal;
            statsView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            statsView.AddView(holder.RightColumnView_Measure2Label);
            statsView.AddView(holder.RightColumnView_PurposeInfo);

            holder.RightColumnView.AddView(statsView);
        }

        private void SetMeasure2LabelRightColumnView(SwipeViewHolder holder)
        {
            holder.RightColumnView_Measure2Label = new TextView(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 2),
                TextSize = 10,
                Typeface = Typeface.Default,
                Gravity = GravityFlags.CenterVertical | GravityFlags.Left,
                Ellipsize = TextUtils.TruncateAt.End
            };

            holder.RightColumnView_Measure2Label.SetMaxLines(1);
            holder.RightColumnView_Measure2Label.SetTextColor(App.GetDefaultTextColor().ToAndroid());
        }

        /// <summary>
        /// The purpose value has the same fixed width as the item count, so both value columns line
        /// up.
        /// </summary>
        private void SetPurposeRightColumnView(SwipeViewHolder holder, int colWidth)
        {
            holder.RightColumnView_PurposeInfo = new TextView(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent),
                TextSize = 10,
                Typeface = Typeface.DefaultBold,
                Gravity = GravityFlags.Right | GravityFlags.CenterVertical,
                Ellipsize = TextUtils.TruncateAt.End
            };
            holder.RightColumnView_PurposeInfo.SetMaxLines(1);
            holder.RightColumnView_PurposeInfo.SetWidth(colWidth);
            holder.RightColumnView_PurposeInfo.SetTextColor(App.GetDefaultTextColor().ToAndroid());
        }


        /// <summary>
        /// The holder must not be null, because SetCellLayout reads MainView after this returns.
        /// </summary>
        private SwipeViewHolder LayoutDVSCSummaryRow(SwipeViewHolder holder)
        {
            if (holder == null)
                return holder;

            // Set 3 columns layout weight
            holder.LeftColumnView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent, 10.0f);
            // Both widths wrap their content, so the weights 10, 80 and 10 split only the space
            // left over in that ratio.
            holder.MiddleColumnView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent, 80.0f);
            holder.RightColumnView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent, 10.0f);

            LinearLayout layoutIconLeft = new LinearLayout(context);
            layoutIconLeft.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
            layoutIconLeft.SetPadding(5, 0, 2, 0);
            layoutIconLeft.Orientation = Orientation.Horizontal;
            layoutIconLeft.SetGravity(GravityFlags.Left);
            layoutIconLeft.SetVerticalGravity(GravityFlags.CenterVertical);
            holder.LeftColumnView_ImgIcon = new ImageView(context);
            layoutIconLeft.AddView(holder.LeftColumnView_ImgIcon);
            holder.LeftColumnView.AddView(layoutIconLeft);

            // The main text is given a one-line limit, which takes effect only in landscape.
            holder.MiddleColumnView_MainText = BuildMiddleTextView(true, 1  );
            holder.MiddleColumnView.AddView(holder.MiddleColumnView_MainText);
            holder.MiddleColumnView.SetGravity(GravityFlags.Left);
            holder.MiddleColumnView.SetVerticalGravity(GravityFlags.CenterVertical);

            LinearLayout layoutIconRight = new LinearLayout(context);
            layoutIconRight.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
            layoutIconRight.SetPadding(2, 0, 5, 0);
            layoutIconRight.Orientation = Orientation.Horizontal;
            layoutIconRight.SetGravity(GravityFlags.Right);
            layoutIconRight.SetVerticalGravity(GravityFlags.CenterVertical);
            holder.RightColumnView_ImgIcon = new ImageView(context);
            layoutIconRight.AddView(holder.RightColumnView_ImgIcon);
            holder.RightColumnView.AddView(layoutIconRight);

            return holder;
        }
        #endregion
    }
}
