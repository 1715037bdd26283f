/*
 * Builds, in code, a screen where the user picks how many units of an item tier to credit. The
 * screen stacks the tier header, a description block, a three-row grid (planned count, a
 * credit-count picker and the remaining count) and a button bar at the bottom. Labels bind by
 * property-name paths against the page's binding context, and the picker writes each new choice
 * straight into ViewModel.CreditCount. The picker's index is saved in LastSelectionIndex when the
 * page disappears and re-applied when it appears. Done wraps this view model in a
 * PartialCreditReasonViewModel and opens the reason page.
 */
using System;
using System.Linq;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using Xamarin.Forms;
using Unity;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.Views.Payments
{
   public class PartialCreditPage : MlxViewBase
   {
      // ======================================================================
      // Properties
      // ======================================================================

      public PartialCreditViewModel ViewModel => (PartialCreditViewModel)XViewModel;

      // ======================================================================
      // Elements
      // ======================================================================

      // If this were Android, we'd put this in a layout file. But luckily - 
      // Xamarin Forms is easily configured for this sort of screen via code
      // 
      // Notes:
      //   This UI description is NOT view model specific at all, so it's in
      //   the view class. I have placed the properties and bindings in the
      //   view model, since they directly relate to the information required
      //   for that screen.
      // -------------------------------------------------------------------- 

      // =========================================================================
      // CountPicker
      // =========================================================================

      private NumberPicker CountPicker { get; set; }

      // =========================================================================
      // Properties
      // =========================================================================

      private int LastSelectionIndex { get; set; } = -1;

      // ======================================================================
      // Constructors
      // ======================================================================

      public PartialCreditPage(PartialCreditViewModel viewModel)
         : base(viewModel)
      {
         // InitializePage creates CountPicker, which OnAppearing reads later, so the constructor
         // must keep running it.
         InitializePage();

         Title = Localization.GetString("PartialCredit_Title");
      }

      // =========================================================================
      // UI Building
      // =========================================================================

      private Label BuildPromptLabel(string id, string text)
      {
         // The width request of half the screen width keeps each prompt in the left half, so the
         // value and units columns line up across rows.
         return new BaseLabel
         {
            HorizontalOptions = LayoutOptions.Start,
            FontAttributes = FontAttributes.Bold,
            Text = Localization.GetString(text),
            WidthRequest = 0.5 * Config.DeviceInfo.ScreenWidth,
            AutomationId = id
         };
      }

      /// <summary>
      /// Returns the padded wrapper rather than the label itself, so callers cannot restyle the
      /// label. EndAndExpand pushes the value to the right of its grid cell.
      /// </summary>
      private View BuildValueLabel(string id, string textPath)
      {
         // Label used to display the value only.

         var valueLabel = new BaseLabel
         {
            HorizontalOptions = LayoutOptions.EndAndExpand,
            AutomationId = id
         };

         // The text is a binding path on the inherited binding context, not literal text, so
         // textPath must name a view model property.
         valueLabel.SetBinding(Label.TextProperty, textPath);

         // Environment within which the value label resides to provide padding. Without
         // this, the value will run right up to the edge of the screen.

         var stack = new Ralbebex.Mobile.Ui.UiElements.HorizontalStackLayout
         {
            Padding = new Thickness(0, 0, 12, 0),
            HorizontalOptions = LayoutOptions.End,
            Children = { valueLabel }
         };

         return stack;
      }

      /// <summary>
      /// Same construction as BuildValueLabel but left-aligned with StartAndExpand, so a long
      /// description grows rightward from the prompt instead of hugging the right edge.
      /// </summary>
      private View BuildDescriptionLabel(string id, string textPath)
      {
         // Label used to display the value only.

         var valueLabel = new BaseLabel
         {
            HorizontalTextAlignment = TextAlignment.Start,
            HorizontalOptions = LayoutOptions.Start,
            AutomationId = id
         };

         valueLabel.SetBinding(Label.TextProperty, textPath);

         // Environment within which the value label resides to provide padding. Without
         // this, the value will run right up to the edge of the screen.

         var stack = new Ralbebex.Mobile.Ui.UiElements.HorizontalStackLayout
         {
            Padding = new Thickness(0, 0, 12, 0),
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Children = { valueLabel }
         };

         return stack;
      }

      private Label BuildUnitsLabel(string id)
      {
         // Text is copied from ViewModel.Units once at build time rather than bound, so the three
         // unit labels show the value Units had when the page was built.
         return new BaseLabel
         {
            HorizontalOptions = LayoutOptions.End,
            Text = ViewModel.Units,
            AutomationId = id
         };
      }

      private void InitializePage()
      {
         // Four children in order: tier header, description, count grid, and a bottom stack whose
         // EndAndExpand pushes the separator and button bar to the foot of the screen.
         Content = new Ralbebex.Mobile.Ui.UiElements.VerticalStackLayout()
         {
            VerticalOptions = LayoutOptions.Fill,
            Children = 
            {
               new Ralbebex.Mobile.Ui.UiElements.VerticalStackLayout()
               {
                  // The tier layout gets ViewModel.ItemTierModel as its own binding context, so
                  // its bindings resolve against the tier model and not the page view model.
                  VerticalOptions = LayoutOptions.Start,
                  Children = { new Ralbebex.Mobile.Ui.UiElements.ItemTierLayout() { BindingContext = ViewModel.ItemTierModel } }
               },

               BuildDescriptionBlock(),
               BuildPartialCreditBlock(),

               new Ralbebex.Mobile.Ui.UiElements.VerticalStackLayout
               {
                  VerticalOptions = LayoutOptions.EndAndExpand,
                  Children = 
                  {
                     new Ralbebex.Mobile.UiControls.XamlControls.XSeparator(10, "SectionOutlineColor"),
                     BuildButtonBar()
                  }
               }
            }
         };
      }

      private Ralbebex.Mobile.Ui.UiElements.VerticalStackLayout BuildDescriptionBlock()
      {
         // Block consists of a prompt label and a value block.

         var promptLabel = BuildPromptLabel("PartialCredit_Description_Label", "PartialCredit_Description");
         var valueBlock = BuildDescriptionLabel("PartialCredit_Description", nameof(PartialCreditViewModel.Description));

         var blockLayout = new Ralbebex.Mobile.Ui.UiElements.VerticalStackLayout()
         {
            Padding = new Thickness(25, 25, 15, 10),
            HorizontalOptions = LayoutOptions.Start,
            Children = { promptLabel, valueBlock }
         };

         // Binding IsVisible on the whole block hides the prompt together with the value when
         // DescriptionIsVisible is false.
         blockLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(PartialCreditViewModel.DescriptionIsVisible));

         // Result

         return blockLayout;
      }

      private Ralbebex.Mobile.Ui.UiElements.VerticalStackLayout BuildPartialCreditBlock()
      {
         return new Ralbebex.Mobile.Ui.UiElements.VerticalStackLayout()
         {
            Padding = new Thickness(25, 25, 15, 10),
            Spacing = 10,
            Children = { BuildGrid() }
         };
      }

      private View BuildGrid()
      {
         var plannedCountLabel = BuildPromptLabel("PartialCredit_PlannedCount_Label", "PartialCredit_PlannedCount");
         var creditCountLabel = BuildPromptLabel("PartialCredit_CreditCount_Label", "PartialCredit_CreditCount");
         var remainingLabel = BuildPromptLabel("PartialCredit_RemainingCount_Label", "PartialCredit_RemainingCount");

         var plannedCountView = BuildValueLabel("PartialCredit_PlannedCount", nameof(PartialCreditViewModel.PlannedCount));
         // The picker is sized from the prompt's font size, so it scales with the medium font that
         // BaseLabel applies.
         var creditCountView = BuildCreditCountPicker("PartialCredit_CreditCount", creditCountLabel.FontSize);
         var remainingCountView = BuildValueLabel("PartialCredit_RemainingCount", nameof(PartialCreditViewModel.RemainingCount));

         var layout = new SimpleGrid
         {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 15,
            Padding = new Thickness(0, 0, 10, 0)
         };

         // Each row has three cells in order: prompt, value or picker, units.
         layout.AddRow(plannedCountLabel, plannedCountView, BuildUnitsLabel("PartialCredit_PlannedCount_Unit"));
         layout.AddRow(creditCountLabel, creditCountView, BuildUnitsLabel("PartialCredit_CreditCount_Unit"));
         layout.AddRow(remainingLabel, remainingCountView, BuildUnitsLabel("PartialCredit_RemainingCount_Unit"));

         return layout;
      }

      /// <summary>
      /// Fills the picker with the view model's options, forwards changes to CreditCount and works
      /// out the index to restore, but leaves the selection unset; OnAppearing applies it.
      /// </summary>
      private Picker BuildCreditCountPicker(string id, double fontSize)
      {
         // Picker used to show credit count options.

         CountPicker = new NumberPicker
         {
            HorizontalOptions = LayoutOptions.EndAndExpand,
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = 2.5 * fontSize,
            WidthRequest = 3 * fontSize,
            AutomationId = id
         };

         // Options are added once when the page is built.
         CountPicker.Add(ViewModel.CreditCountOptions);

         CountPicker.SelectedIndexChanged += (sender, args) =>
         {
            // Each index change, including one made in code by OnAppearing, writes the picked
            // number back to the view model.
            ViewModel.CreditCount = CountPicker.SelectedValue;
         };

         // The code treats the option at index i as the count i + 1. For example, CreditCount 3
         // gives index 2.
         var pos = ViewModel.CreditCount - 1;

         // Any count with no matching option, such as 0 or a value above the option count, falls
         // back to the first option.
         if (pos >= 0 && pos < ViewModel.CreditCountOptions.Count)
         {
            LastSelectionIndex = pos;
         }
         else
         {
            LastSelectionIndex = 0;
         }

         return CountPicker;
      }

      // =========================================================================
      // Button bar
      // =========================================================================

      protected override Ralbebex.Mobile.UiControls.CSharpControls.PageButtonBar BuildButtonBar()
      {
         var buttonBar = base.BuildButtonBar();
         buttonBar.AddDoneButton(OnDone);
         return buttonBar;
      }

      private void OnDone()
      {
         // The reason view model receives this page's view model, so the reason page works with
         // the count chosen here; BuildUp lets the container fill in its dependencies.
         var reasonViewModel = Container.BuildUp(new PartialCreditReasonViewModel(ViewModel));
         var reasonPage = PartialCreditReasonPage.Resolve(Container, reasonViewModel);

         Navigation.LaunchPageOnMainThread(reasonPage);
      }

      // =========================================================================
      // UI events
      // =========================================================================

      protected override void OnAppearing()
      {
         base.OnAppearing();
         
         // Setting SelectedIndex here raises SelectedIndexChanged, which also pushes the restored
         // count into ViewModel.CreditCount.
         CountPicker.SelectedIndex = LastSelectionIndex;
      }

      protected override void OnDisappearing()
      {
         // The index is saved before the page goes away so that returning, for example with back
         // from the reason page, shows the same choice.
         LastSelectionIndex = CountPicker.SelectedIndex;

         base.OnDisappearing();
      }

      // =========================================================================
      // Resolver
      // =========================================================================

      public static PartialCreditPage Resolve(IUnityContainer container, Models.ItemTierModel itemTierModel)
      {
         // Create a view model for this page.

         var viewModel = container.BuildUp(new PartialCreditViewModel(itemTierModel));

         // The override name must match the constructor parameter name "viewModel"; if the
         // parameter is renamed, the container can no longer supply this instance.
         return container.Resolve<PartialCreditPage>(new ParameterOverride("viewModel", viewModel));
      }

      // ======================================================================
      // Nested Types
      // ======================================================================

      // Label element used on this page. By default, left justified and height
      // centered. Also, has a consistent font size.

      public class BaseLabel : Label
      {
         public BaseLabel()
         {
            VerticalOptions = LayoutOptions.Center;
            // The font size is fixed at construction and is what BuildCreditCountPicker reads
            // through the credit prompt's FontSize.
            FontSize = Device.GetNamedSize(NamedSize.Medium, this);
         }
      }
   }
}
