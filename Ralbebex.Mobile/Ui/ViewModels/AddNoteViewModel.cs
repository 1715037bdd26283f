/*
 * Collects a note for a caller. The static AddNote method builds this view model and its page
 * through the Unity container and pushes the page. When the note is accepted, the text goes to the
 * caller's callback and the page is popped.
 */
using System;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class AddNoteViewModel : MlxViewModel
    {
        protected Action<string> AcceptNoteAction;

        public AddNoteViewModel(Action<string> acceptNoteAction, string oldNote = null)
        {
            AcceptNoteAction = acceptNoteAction;
            // A null or empty oldNote becomes string.Empty, so NoteText starts non-null.
            NoteText = !string.IsNullOrEmpty(oldNote) ? oldNote : string.Empty;
        }

        public string NoteText { get; set; }

        public void AcceptNote()
        {
            // An empty note neither reaches the callback nor closes the page.
            if (string.IsNullOrEmpty(NoteText))
                return;

            AcceptNoteAction?.Invoke(NoteText);

            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PopAsync();
            });
        }

        public static void AddNote(Action<string> callback, string initialNote)
        {
            var container = Resolver.Resolve<IUnityContainer>();
            // The override names must match the constructor parameter names exactly, or Unity will
            // not apply them.
            var viewModel = container.Resolve<AddNoteViewModel>(
                new ParameterOverride("acceptNoteAction", callback),
                new ParameterOverride("oldNote", initialNote));

            var loc = container.Resolve<ILocalizationService>();
            string title = loc.GetString("AddSignatureNote_Heading");
            var addNotePage = container.Resolve<AddNotePage>(
                new ParameterOverride("viewModel", viewModel),
                new ParameterOverride("title", title));

            if (addNotePage == null)
                return;

            // The push is queued on the UI thread, so AddNote returns before the page appears.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var navigation = container.Resolve<IPageNavigation>();
                await navigation.PushAsync(addNotePage);
            });
        }
    }
}
