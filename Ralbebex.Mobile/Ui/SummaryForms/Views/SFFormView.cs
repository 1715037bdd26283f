/*
 * Builds the page for one summary form inside a scroll view. The page holds a bold title, then a
 * grid with one row per form line and each field placed at its 1-based column, then a blank line
 * and a submit button. The busy indicator that the constructor switches on is switched off when
 * the page appears. OnAppearing can fire the submit command automatically when the view model asks
 * to go on to the next form. Back navigation is left to the view model.
 */
using System;
using System.Linq;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.SummaryForms.ViewModels;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Models;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.SummaryForms.Views
{
    public class SFFormView : MlxViewBase, ICustomDataPage
    {

        private Action onBack;

        private Button submitButton;

        public SummaryFormViewModel ViewModel { get { return (SummaryFormViewModel)XViewModel; } }

        public SFFormView(SummaryFormViewModel viewModel) : base(viewModel)
        {
            viewModel.SetBusy(true, Localization.GetString("SF_Loading"));
            Padding = new Thickness(2, 0, 2, 0);
            Title = ViewModel.Name;
            Appearing += (s, e) => viewModel.SetBusy(false);
            // The whole layout is built once, here in the constructor, so the field models must
            // already hold their values.
            Content = CreateSummaryForm();
        }

        private ScrollView CreateSummaryForm()
        {
            var form = new StackLayout { Orientation = StackOrientation.Vertical };
            var titleContainer = new StackLayout { Padding = GetPadding() };
            titleContainer.Children.Add(CreateLabel("SummaryForm_Title", ViewModel.Name, NamedSize.Medium,
                FontAttributes.Bold));
            form.Children.Add(titleContainer);

            var grid = new Grid
            {
                RowSpacing = StyleService.GetSize("SF_RowSpacing"),
                ColumnSpacing = StyleService.GetSize("SF_ColumnSpacing"),
                Padding = GetPadding()
            };

            // Every column starts at a tiny star weight so that unused columns almost collapse.
            // Columns that hold a field are widened to 1 star below. For example, with three
            // columns and fields only in columns 1 and 3, column 2 stays at 0.01.
            for (var i = 0; i < ViewModel.Form.MaxColumns; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.01, GridUnitType.Star) });
            }
            foreach (var line in ViewModel.Lines)
            {
                grid.RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(line.CalculateRowHeight(), GridUnitType.Auto)
                });
                line.FieldModels.ForEach(field =>
                {
                    var view = field.GetFieldView();
                    // Field columns are 1-based while grid columns are 0-based; the row is the
                    // position of the line in Lines.
                    grid.Children.Add(view, field.Column - 1, ViewModel.Lines.IndexOf(line));
                    // Image fields and "blank line" text span as many columns as the line reports.
                    if (field.ImageSignature || field.Text.ToLower() == "blank line")
                    {
                        Grid.SetColumnSpan(view, line.MaxColumns);
                    }
                    grid.ColumnDefinitions.ElementAtOrDefault(field.Column - 1).Width = new GridLength(1, GridUnitType.Star);
                });
            }
            form.Children.Add(grid);
            form.Children.Add(new XBlankLine());
            // Kept in a field so that OnAppearing can run its command.
            submitButton = BuildSubmitButton("SummaryForm_Submit", "FD_Submit", ViewModel.SubmitAction);
            form.Children.Add(submitButton);
            return new ScrollView
            {
                Content = form
            };
        }

        protected Thickness GetPadding()
        {
            return new Thickness(StyleService.GetSize("SF_GridLeftPadding"), 0,
                StyleService.GetSize("SF_GridRightPadding"), 0);
        }

        protected override bool OnNavigationBack()
        {
            return ViewModel.OnNavigationBack();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The flag is cleared before the command runs, so each request submits only once.
            if(ViewModel.SubmitToNextForm && submitButton.Command.CanExecute(null))
            {
                ViewModel.SubmitToNextForm = false;
                submitButton.Command.Execute(null);
            }
            if (Config.DisplayTimeAtStop)
            {
                CreateToolbar();
            }
        }
    }
}
