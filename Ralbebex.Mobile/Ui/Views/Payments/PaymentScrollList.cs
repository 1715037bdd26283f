/*
 * Abstract base for the payment lists: a vertical stack holding a heading row, a scrolling
 * ListView, a separator and an optional summary, added in that order by the constructor.
 * Subclasses supply the list name, the items binding path, the heading and cell row layouts and
 * the summary. The helpers build labels and rows sized from the owning page's screen width. Row
 * selection is passed to whatever OnSelectedItem delegate the page assigns.
 */
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Extensions;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.UiControls.XamlControls;

namespace Ralbebex.Mobile.Ui.Views.Payments
{
   public abstract class PaymentScrollList : VerticalStackLayout
   {
      public delegate void OnSelectedItemDelegate(object item);

      // Rules: By default, the amount view is 28% of the screen width.

      public const double AmountWidthFactor = 0.28;

      // ======================================================================
      // Abstract Properties
      // ======================================================================

      protected abstract string ListName { get; }

      // ======================================================================
      // Elements
      // ======================================================================

      public ListView DetailList { get; set; }

      protected PaymentsPageBase Page { get; set; }

      // ======================================================================
      // Constructor
      // ======================================================================

      public PaymentScrollList(PaymentsPageBase page)
      {
         // Page must be set before the builders run, since CreateLeftLabel reads Page.ScreenWidth.
         Page = page;

         VerticalOptions = LayoutOptions.Start;

         // These calls reach abstract members before a subclass constructor body runs, so the
         // overrides must not rely on fields that the subclass sets there.
         AddChild(CreateListHeading());
         AddChild(CreateList());
         AddChild(CreateListBookend());
         // AddChild drops a null, so a subclass may return null from CreateSummary to omit the
         // summary.
         AddChild(CreateSummary());
      }

      // ======================================================================
      // Delegates
      // ======================================================================

      public OnSelectedItemDelegate OnSelectedItem { get; set; }

      // ======================================================================
      // Abstract Methods
      // ======================================================================

      protected abstract string GetListSourcePath();

      protected abstract StackLayout BuildRowLayoutForHeading();

      protected abstract StackLayout GetRowLayoutForCell();

      protected abstract View CreateSummary();

      // ======================================================================
      // Styles
      // ======================================================================

      protected string CreateId(string field, bool isHeading)
      {
         // With ListName "Payments" and field "Amount", a cell gets "Payments_Tier_Amount" and a
         // heading gets "Payments_Amount_Heading".
         if (!isHeading)
         {
            return ListName + "_Tier_" + field;
         }
         else
         {
            return ListName + "_" + field + "_Heading";
         }
      }

      // ======================================================================
      // Children
      // ======================================================================

      protected void AddChild(View view)
      {
         if (view != null)
         {
            Children.Add(view);
         }
      }

      // ======================================================================
      // Event Handlers
      // ======================================================================

      protected void OnSelected(object sender, SelectedItemChangedEventArgs e)
      {
         // Passes DetailList.SelectedItem, which may be null when the selection is cleared; with
         // no delegate assigned nothing happens.
         OnSelectedItem?.Invoke(DetailList.SelectedItem);
      }

      // ======================================================================
      // Builders
      // ======================================================================

      protected View CreateListHeading()
      {
         var layout = BuildRowLayoutForHeading();
         // The separator is added inside the heading layout, under the heading columns.
         layout.Children.Add(CreateListBookend());
         return layout;
      }

      protected View CreateListBookend()
      {
         return new XSeparator(1, "ListOutline");
      }

      protected View CreateList()
      {
         DetailList = new ListView
         {
            ItemTemplate = new DataTemplate(() =>
            {
               // The template runs once per cell, so GetRowLayoutForCell must return a new layout
               // on each call.
               return BuildPaymentViewCell();
            }),

            RowHeight = 50,

            VerticalOptions = LayoutOptions.FillAndExpand
         };

         // --------------------------------------------------------------------

         DetailList.ItemSelected += OnSelected;

         // The items source is a binding path resolved against the inherited binding context.
         DetailList.SetBinding(ListView.ItemsSourceProperty, GetListSourcePath());

         var scroller = new ScrollView
         {
            VerticalOptions = LayoutOptions.FillAndExpand, 
            Orientation = ScrollOrientation.Vertical,
            IsClippedToBounds = true,
            Content = new VerticalStackLayout
            {
               VerticalOptions = LayoutOptions.FillAndExpand,
               Children = { DetailList }
            }
         };

         // --------------------------------------------------------------------

         return scroller;
      }

      protected ViewCell BuildPaymentViewCell()
      {
         return new ViewCell
         {
            View = GetRowLayoutForCell()
         };
      }

      protected PaymentListItemLabel CreateLeftLabel(string id, string textPath, double widthFactor)
      {
         // For example, a factor of 0.4 on a 400-wide screen requests a width of 160.
         return new PaymentListItemLabel(id, textPath)
         {
            WidthRequest = widthFactor * Page.ScreenWidth
         };
      }

      protected PaymentCurrencyLabel CreateRightLabel(string id, string textPath, double widthFactor = 0)
      {
         // A factor of 0 or below falls back to AmountWidthFactor, 0.28 of the width.
         return new PaymentCurrencyLabel(id, textPath, (widthFactor > 0) ? widthFactor : AmountWidthFactor);
      }

      protected HorizontalStackLayout BuildRightLayout(View view1, View view2)
      {
         return new HorizontalStackLayout
         {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.End,
            Children = { view1, view2 },
         };
      }

      protected StackLayout BuildRowView(bool isHeader, params View[] children)
      {
         // Heading rows get no bottom padding so the separator sits right under them; data rows
         // get 10.
         var stack = new HorizontalStackLayout
         {
            Padding = new Thickness(5, 10, 5, isHeader ? 0 : 10),
            VerticalOptions = LayoutOptions.FillAndExpand,
         };

         // Children are added in argument order, which sets the left-to-right column order.
         children.ForEach(c => stack.Children.Add(c));

         var vsl = new VerticalStackLayout
         {
            Padding = new Thickness(5),
            Children = { stack }
         };

         return vsl;
      }
   }
}
