/*
 * Input dialog asking for the password for Username. Unless the caller already set OnOk or
 * options, Show adds a single secure-text field and routes OK to ProcessResponse. ProcessResponse
 * reports an empty entry through an error dialog and otherwise hands the password to OnPassword.
 */
using GARVEVEX.Foundation.Ui.Dialogs;
using System;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    /// <summary>
    /// This dialog is shown if the password is missing when attempting
    /// to log onto the SSO Host
    /// </summary>
    public class SsoPasswordDialog : InputDialog
    {
        public string Username { get; set; }
        public Action<string> OnPassword { get; set; }

        public SsoPasswordDialog()
            : base()
        {
            Title = "SsoPasswordDialog_Title";
        }

        /// <summary>
        /// Defaults apply only where the caller left values unset. A caller-supplied OnOk bypasses
        /// ProcessResponse and OnPassword entirely. The default prompt receives Username as its
        /// message data.
        /// </summary>
        public override void Show()
        {
            if ( OnOk == null )
            {
                if ( Options == null || Options.Count == 0 )
                {
                    Options = new List<Option>()
                    {
                        new Option() { IsSecureText = true }
                    };

                    OnOk = ProcessResponse;
                }
            }

            if ( Message == null )
            {
                Message = "SsoPasswordDialog_Prompt";
                MessageData = Username;
            }

            base.Show();
        }

        /// <summary>
        /// Reads the first entry, which matches the single field Show adds. The error dialog's OK
        /// runs OnCancel, so an empty entry ends the same way as a cancel.
        /// </summary>
        protected void ProcessResponse( List<string> options )
        {
            var password = options[ 0 ];

            if ( string.IsNullOrEmpty( password ) )
            {
                new ErrorDialog()
                {
                    Title = "SsoPasswordDialog_Title",
                    Message = "SsoPasswordDialog_InvalidEntry",
                    OnOk = OnCancel
                }.Show();
            }
            else
            {
                OnPassword?.Invoke( password );
            }
        }
    }
}
