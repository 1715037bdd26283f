/*
 * Lets the user type a short note and submit it. The editor is bound to the view model's NoteText,
 * and a separator and a button bar with a Done button sit at the bottom. On Done, empty text
 * raises an alert; otherwise the view model is asked to accept the note.
 */
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.UiElements;
using Unity;
using GARVEVEX.Foundation.Core;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.XamlControls;

namespace Ralbebex.Mobile.Ui.Views
{
	public class AddNotePage : MlxViewBase
	{
		public AddNoteViewModel ViewModel => (AddNoteViewModel)XViewModel;

		protected CustomEditor NoteText { get; set; }

		public AddNotePage(AddNoteViewModel viewModel, string title) : base(viewModel)
		{
			Title = title;
			InitializeComponent();
		}

		protected void InitializeComponent()
		{
			Content = new VerticalStackLayout
            {
				VerticalOptions = LayoutOptions.Fill,
                Children =
				{
                    CreateNoteEditor(),
					new VerticalStackLayout
                    {
                        VerticalOptions=LayoutOptions.EndAndExpand,
                        Children =
                        {
                            GetListSeparator(),
							BuildButtonBar()
						}
                    }
				}
			};

		}

		protected VerticalStackLayout CreateNoteEditor()
		{
			var container = new VerticalStackLayout
			{
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};

			var label = CreateLabel("AddNote_Note_Label", Localization.GetString("AddNote_EnterNote"), NamedSize.Default, FontAttributes.None);

			// Editor height is a quarter of the device's reported screen height, so a height of
			// 800 gives 200, and input is capped at 255 characters.
			NoteText = new CustomEditor
			{
				HeightRequest = Container.Resolve<IDeviceInfo>().ScreenHeight / 4,
				MaxLength = 255,
				AutomationId = "AddNote_Note",
			};
			NoteText.SetBinding(CustomEditor.TextProperty, $"{nameof(ViewModel.NoteText)}");

			container.Children.Add(label);
			container.Children.Add(NoteText);
			return container;
		}

		protected override PageButtonBar BuildButtonBar()
		{
			var buttonBar = base.BuildButtonBar();
			buttonBar.AddDoneButton(AcceptNote);
			return buttonBar;
		}

		protected BoxView GetListSeparator()
		{
			return new XSectionSeparator();
		}

		protected void AcceptNote()
		{
			// Checks the editor's own text rather than the view model, so an empty or null entry
			// shows the alert keyed AddNote_NoNoteEntered and stops there.
			if (string.IsNullOrEmpty(NoteText.Text))
			{
				Alert("AddNote_NoNoteEntered");
				return;
			}

			ViewModel.AcceptNote();
		}
	}
}
