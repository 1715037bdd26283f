/*
 * Copies one row's ModelMapper values onto the Android views held by a SwipeViewHolder, for a
 * swipe-list cell. The class keeps no state of its own, so each call writes straight into the
 * holder's views. The main row fills three columns. The left holds a checkbox. The middle holds
 * texts converted from HTML. The right column's content depends on the row's layout type and is
 * filled by private helpers. Separate entry points set the row background, with an optional fade,
 * the undo row, and a summary-page variant that shows icons instead of a checkbox.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.UiControls.Droid.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;


namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
  internal static class SwipeListCellValues
  {
    #region SwipeCell Main View

    internal static void SetMainViewLeftColumnValues (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      // The checkbox is a text view, so the icon text is set first and then the checked or
      // unchecked image is chosen from IsSelected.
      holder.LeftColumnView_ImgCheckbox.SetText (modelMapper.IconText);
      LeftColumnClickListener.ClickCheckbox (holder.LeftColumnView_ImgCheckbox, modelMapper.IsSelected, modelMapper.UncheckedImageName,modelMapper.CheckedImageName);
    }

    internal static void SetMainText (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      holder.MiddleColumnView_MainText.Text = HyperlinkMarkdownParser.FormatHTMLToText (modelMapper.MainText);

      // Only Break rows change the main text's weight. They become bold, or bold italic when
      // MainTextItalic is set. Passing the current Typeface keeps the font family and changes only
      // the style.
      if (modelMapper.SelectedCellLayoutType == Enums.SwipeListCellLayoutType.Break)
      {
        holder.MiddleColumnView_MainText.SetTypeface (holder.MiddleColumnView_MainText.Typeface, modelMapper.MainTextItalic ? TypefaceStyle.BoldItalic : TypefaceStyle.Bold);
      }
    }

    internal static void SetMainViewMiddleColumnValues (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      SetMainText (holder, modelMapper);
      // Each middle-column text goes through the same HTML-to-text conversion as the main text, so
      // the markup in every field is handled alike.
      holder.MiddleColumnView_Text1.Text = HyperlinkMarkdownParser.FormatHTMLToText (modelMapper.InfoText1);
      holder.MiddleColumnView_Text2.Text = HyperlinkMarkdownParser.FormatHTMLToText (modelMapper.InfoText2);
      holder.MiddleColumnView_OptionalText1.Text = HyperlinkMarkdownParser.FormatHTMLToText (modelMapper.OptionalText1);
      holder.MiddleColumnView_OptionalText2.Text = HyperlinkMarkdownParser.FormatHTMLToText (modelMapper.OptionalText2);
    }

    internal static void SetMainViewRightColumnValues (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      // Break rows show arrive time, depart time and status. Delivery rows show item count, first
      // measure label and status. Pickup rows add the purpose text and the second measure label.
      // Any other layout type leaves the right column as it was.
      switch (modelMapper.SelectedCellLayoutType)
      {
        case Enums.SwipeListCellLayoutType.Break:
          SetArriveTimeRightColumnView (holder, modelMapper);
          SetDepartTimeRightColumnView (holder, modelMapper);
          SetStatusRightColumnView (holder, modelMapper);
          break;

        case Enums.SwipeListCellLayoutType.Delivery:
          try
          {
            if (holder == null)
              break;

            holder.RightColumnView_ItemCount.Text = modelMapper.ItemCount;
            SetMeasure1LabelRightColumnView (holder, modelMapper);
            SetStatusRightColumnView (holder, modelMapper);
          }
          catch (Exception ex)
          {
            // The wrapper's message names this method and keeps the failure as InnerException, so
            // callers see where a right-column update failed.
            throw new Exception ("SetMainViewRightColumnValues", ex);
          }

          break;
        case Enums.SwipeListCellLayoutType.Pickup:
          try
          {
            if (holder == null)
              break;

            holder.RightColumnView_ItemCount.Text = modelMapper.ItemCount;
            holder.RightColumnView_PurposeInfo.Text = modelMapper.Purpose;
            SetMeasure1LabelRightColumnView (holder, modelMapper);
            SetMeasure2LabelRightColumnView (holder, modelMapper);
            SetStatusRightColumnView (holder, modelMapper);
          }
          catch (Exception ex)
          {
            throw new Exception ("SetMainViewRightColumnValues", ex);
          }

          break;
        default:
          break;
      }
    }

    static void SetArriveTimeRightColumnView (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      // An empty or null arrive time leaves the view's previous text, colour and visibility
      // untouched.
      if (!String.IsNullOrEmpty (modelMapper.ArriveTime))
      {
        holder.RightColumnView_ArriveTime.SetTextColor (modelMapper.ArriveTimeStatusTextColor.ToAndroid ());
        holder.RightColumnView_ArriveTime.Text = modelMapper.ArriveTime;

        // The row containing the time is hidden, not the text view itself, when the time equals
        // the localized "not applicable" string.
        SetVisibility (holder.RightColumnView_ArriveTime.Parent, modelMapper.ArriveTime);
      }
    }

    static void SetDepartTimeRightColumnView (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      if (!String.IsNullOrEmpty (modelMapper.DepartTime))
      {
        holder.RightColumnView_DepartTime.SetTextColor (modelMapper.DepartTimeStatusTextColor.ToAndroid ());
        holder.RightColumnView_DepartTime.Text = modelMapper.DepartTime;

        SetVisibility (holder.RightColumnView_DepartTime.Parent, modelMapper.DepartTime);
      }
    }

    static void SetMeasure1LabelRightColumnView (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      // With no label, the label collapses to zero width and the item count stretches to fill its
      // parent. The parent's Width is zero until that parent has been laid out. A row with a label
      // gives both back the widths SwipeListCellRenderer built: the count a tenth of the screen.
      if (String.IsNullOrEmpty (modelMapper.Measure1Label))
      {
        holder.RightColumnView_Measure1Label.SetWidth (0);
        holder.RightColumnView_ItemCount.LayoutParameters.Width = LinearLayout.LayoutParams.MatchParent;
        if (((LinearLayout) holder.RightColumnView_ItemCount.Parent).Width > 0)
          holder.RightColumnView_ItemCount.SetWidth (((LinearLayout) holder.RightColumnView_ItemCount.Parent).Width);
      }
      else
      {
        holder.RightColumnView_Measure1Label.SetMinWidth (0);
        holder.RightColumnView_Measure1Label.SetMaxWidth (int.MaxValue);
        holder.RightColumnView_ItemCount.LayoutParameters.Width = LinearLayout.LayoutParams.WrapContent;
        holder.RightColumnView_ItemCount.SetWidth (SwipeListCellRenderer.CalculateColWidth (holder.RightColumnView_ItemCount.Context));
        holder.RightColumnView_Measure1Label.Text = modelMapper.Measure1Label;
      }
    }

    /// <summary>
    /// Works like the first measure label, but toggles between the second label and the purpose
    /// text.
    /// </summary>
    static void SetMeasure2LabelRightColumnView (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      if (String.IsNullOrEmpty (modelMapper.Measure2Label))
      {
        holder.RightColumnView_Measure2Label.SetWidth (0);
        holder.RightColumnView_PurposeInfo.LayoutParameters.Width = LinearLayout.LayoutParams.MatchParent;
        if (((LinearLayout) holder.RightColumnView_PurposeInfo.Parent).Width > 0)
          holder.RightColumnView_PurposeInfo.SetWidth (((LinearLayout) holder.RightColumnView_PurposeInfo.Parent).Width);
      }
      else
      {
        holder.RightColumnView_Measure2Label.SetMinWidth (0);
        holder.RightColumnView_Measure2Label.SetMaxWidth (int.MaxValue);
        holder.RightColumnView_PurposeInfo.LayoutParameters.Width = LinearLayout.LayoutParams.WrapContent;
        holder.RightColumnView_PurposeInfo.SetWidth (SwipeListCellRenderer.CalculateColWidth (holder.RightColumnView_PurposeInfo.Context));
        holder.RightColumnView_Measure2Label.Text = modelMapper.Measure2Label;
      }
    }

    static void SetStatusRightColumnView (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      // Status text, its colour and the status box colour change together, and only when there is
      // status text. An empty status keeps all three as they were.
      if (!String.IsNullOrEmpty (modelMapper.StatusText))
      {
        holder.RightColumnView_CurrentStatus.SetTextColor (modelMapper.StatusTextColor.ToAndroid ());
        holder.RightColumnView_CurrentStatus.Text = modelMapper.StatusText;
        holder.RightColumnView_StatusBox.SetBackgroundColor (modelMapper.StatusBoxColor.ToAndroid ());
      }
    }

    /// <summary>
    /// Invisible keeps the row's space in the layout, so the columns stay aligned even when a time
    /// is not applicable.
    /// </summary>
    internal static void SetVisibility (object parent, string plannedTime)
    {
      var layout = (LinearLayout) parent;

      if (layout != null)
        layout.Visibility = plannedTime == Resolver.Resolve<ILocalizationService> ()?.GetString("Common_NotApplicable",false) ? Android.Views.ViewStates.Invisible : Android.Views.ViewStates.Visible;
    }

    internal static void SetBackgroundColor (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      // A background left at the default Color means the current background is kept.
      if (modelMapper.BackgroundColor != default (Xamarin.Forms.Color))
      {
        // A fade time of zero swaps the colour at once. A value such as 300 fades from the current
        // colour to the new one over 300 ms.
        if (modelMapper.FadeColorChangeTimeMs == 0)
        {
          holder.MainView.SetBackgroundColor (modelMapper.BackgroundColor.ToAndroid ());
        }
        else
        {
          try
          {
            // The fade needs the current background to be a ColorDrawable. Any other background
            // makes this line throw, and the catch falls back to an immediate colour change.
            var colorFrom = (holder.MainView.Background as ColorDrawable).Color;
            TransitionDrawable transition = new TransitionDrawable (new Drawable [] {
            new ColorDrawable (colorFrom),
            new ColorDrawable (modelMapper.BackgroundColor.ToAndroid ()) });

          holder.MainView.SetBackground (transition);
          // Starting the transition after it is attached to the view runs the fade on that view's
          // background.
          transition.StartTransition (modelMapper.FadeColorChangeTimeMs);
        }
          catch
          {
            Resolver.Resolve<ILoggerService> ().Warning ("SwipeListCell fade effect error");
            holder.MainView.SetBackgroundColor (modelMapper.BackgroundColor.ToAndroid ());
          }
      }
    }

    }

    #endregion SwipeCell Main View

    #region Undo Button

    internal static void SetUndoButtonValues (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      // Cells without an undo row are skipped. Otherwise the undo row's description repeats the
      // main text.
      if (holder.undoItem == null)
        return;

      holder.undoItemText.Text = "";
      holder.undoItemDescription.Text = modelMapper.MainText;
    }
    #endregion Undo Button

    #region DVSC Summary Page

    internal static void SetDVSCSummaryValues (SwipeViewHolder holder, ModelMapper modelMapper)
    {
      // Summary rows swap the checkbox for an image from UncheckedImageName, aligned left by
      // FitStart. The right icon shows AssetStateImage, aligned right by FitEnd.
      holder.LeftColumnView_ImgIcon.SetImageResource (Utils.GetImageResourceId (modelMapper.UncheckedImageName));
      holder.LeftColumnView_ImgIcon.SetScaleType (ImageView.ScaleType.FitStart);
      // Layout parameter sizes are in pixels: 30 on tablets and 100 on other devices, applied to
      // both icons.
      holder.LeftColumnView_ImgIcon.LayoutParameters.Width = Device.Idiom == TargetIdiom.Tablet ? 30 : 100;
      holder.LeftColumnView_ImgIcon.LayoutParameters.Height = Device.Idiom == TargetIdiom.Tablet ? 30 : 100;
      // Each icon's content description carries its image name. This gives accessibility and UI
      // lookup a value that changes with the row's state.
      holder.LeftColumnView_ImgIcon.ContentDescription = modelMapper.UncheckedImageName;

      holder.MiddleColumnView_MainText.Text = modelMapper.MainText;
      // The main text is shown raw here, without the HTML conversion the main row uses, and its
      // content description is a fixed key.
      holder.MiddleColumnView_MainText.ContentDescription = "Summary_AssetKey";

      holder.RightColumnView_ImgIcon.SetImageResource (Utils.GetImageResourceId (modelMapper.AssetStateImage));
      holder.RightColumnView_ImgIcon.SetScaleType (ImageView.ScaleType.FitEnd);
      holder.RightColumnView_ImgIcon.LayoutParameters.Width = Device.Idiom == TargetIdiom.Tablet ? 30 : 100;
      holder.RightColumnView_ImgIcon.LayoutParameters.Height = Device.Idiom == TargetIdiom.Tablet ? 30 : 100;
      holder.RightColumnView_ImgIcon.ContentDescription = modelMapper.AssetStateImage;
    }
    #endregion DVSC Summary Page
  }
}
