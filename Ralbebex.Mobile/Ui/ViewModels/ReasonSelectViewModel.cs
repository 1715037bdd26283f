/*
 * Base for screens where the user picks a sync reason and may attach a note. Subclasses supply the
 * reason list and can override AcceptReason and DispositionEnabled; by default every reason is
 * accepted and disposition is off. The note lives in ReasonNote and is edited on a separate note
 * page that writes back through UpdateNote.
 */
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Ui.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public abstract class ReasonSelectViewModel : MlxViewModel
    {
        public abstract List<SyncResponseReason> Reasons { get; }

        /// <summary>
        /// The default completes at once with true, so a subclass that does not override it accepts
        /// every reason and disposition.
        /// </summary>
        public virtual async Task<bool> AcceptReason( SyncResponseReason reason, SyncResponseDisposition disp )
        {
            // Do whatever is necessary to manage this reason code across all tiers...
            return await GARVEVEX.Foundation.Core.Utils.TaskUtil.CompletedTaskReturnTrue;   // default is to assume reason is accepted
        }

        public virtual bool DispositionEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Starts empty rather than null. The setter raises no change notification, so bound views
        /// do not refresh on their own when it changes.
        /// </summary>
        private string _reasonNote = string.Empty;
        public string ReasonNote
        {
            get { return _reasonNote; }
            set { _reasonNote = value; }
        }

        protected void UpdateNote( string text )
        {
            ReasonNote = text;
        }

        public void AddNote()
        {
            // The note view model receives UpdateNote as its accept callback and the current note
            // as its starting text, so confirming on that page writes back into ReasonNote.
            AddNoteViewModel vm = Container.Resolve<AddNoteViewModel>(
                new ParameterOverride( "acceptNoteAction", new Action<String>( UpdateNote ) ),
                new ParameterOverride( "oldNote", ReasonNote ) );

            // The page is pushed only if resolution yields an AddNotePage, and the push is
            // marshalled to the main thread.
            if ( Container.Resolve<AddNotePage>( new ParameterOverride( "viewModel", vm ),
                new ParameterOverride( "title", Localization.GetString( "AddNote_Heading" ) ) ) is AddNotePage page )
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushAsync( page );       // Go to the next screen
                });
            }
        }
    }
}
