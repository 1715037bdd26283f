/*
 * Lets a user review and edit the email, phone and text contacts for one stop's notifications
 * before they are written back to that stop. The constructor joins each channel's ids into a
 * comma-separated string and sets a per-channel flag from the notifications passed in. Confirm
 * splits the edited strings back into id objects for each flagged channel, marks the stop as
 * confirmed and pops the page.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;
using Xamarin.Forms;
using System.Linq;
using System;
using Ralbebex.Mobile.Ui.Helpers;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class ConfirmNotificationContactsViewModel : MlxViewModel
    {
        public string PhoneNumberText { get; set; }
        public string EmailText { get; set; }
        public string TextMsgNumberText { get; set; }
        public string StopName => stop.StopName;

        /// <summary>
        /// Channel flags, true when at least one notification given to the constructor asks for
        /// that channel; Confirm rewrites only the channels whose flag is set.
        /// </summary>
        public bool Email;
        public bool PhoneNumber;
        public bool Text;

        public string PhoneEvents;

        public string EmailEvents;

        public string TextEvents;

        private Stop stop;

        public Action AfterFinished { get; set; }
        public bool WasConfirmed { get; set; }

        public ConfirmNotificationContactsViewModel(Stop s, IEnumerable<Notification> ns)
        {
            stop = s;

            // A channel's flag and text are set only when the stop already has that channel's
            // container, so for a missing one the flag stays false and the text null.
            if (s.Notifications.Emails != null)
            {
                Email = ns.Any(n => n.Email);
                EmailText = CommaSeperated(s.Notifications.Emails?.EmailIds);
            }
            if (s.Notifications.Phones != null)
            {
                PhoneNumber = ns.Any(n => n.Phone);
                PhoneNumberText = CommaSeperated(s.Notifications.Phones?.PhoneIds);
            }
            if (s.Notifications.Texts != null)
            {
                Text = ns.Any(n => n.Text);
                TextMsgNumberText = CommaSeperated(s.Notifications.Texts?.TextIds);
            }
            WasConfirmed = false;
        }

        /// <summary>
        /// Joins the items' ToString results with ", "; a null or empty list gives "". For items a
        /// and b, the first pass leaves r as "a" and the second appends ", b".
        /// </summary>
        string CommaSeperated<T>(List<T> things)
        {
            if (things == null || (! things.Any()))
                return "";

            string r = string.Empty;
            things.ForEach(thing =>
            {
                if (r != string.Empty)
                    r += ", ";
                r += thing.ToString(); 
            });

            return r;
        }

        /// <summary>
        /// Reverses CommaSeperated, and also accepts semicolons, spaces and newlines as separators.
        /// Empty pieces are dropped before trimming, so "a, b;c" splits into a, empty, b, c and
        /// returns a, b, c; null gives an empty list.
        /// </summary>
        List<string> Unseperate(string commaSeperated)
        {
            if (commaSeperated != null)
            {
                var thingsAsStrings = commaSeperated
                    .Split(new char[] {',', ' ', ';', '\n'})
                    .Where(s => s.Length > 0)
                    .Select(s => s.Trim());
                return thingsAsStrings.ToList();
            }
            else
                return new List<string>();
        }

        public bool ValidateEmail(string email)
        {
            if (email == null)
                return false;

            int atIndex = -1;
            int dotIndex = -1;

            // The first loop scans only up to the first '@' and checks the local part's
            // characters. The second loop checks the rest for letters, digits, '-' and '.',
            // recording the last dot, and is skipped when '@' is absent or first.
            for (int i = 0; i < email.Length && atIndex < 0; i++)
            {
                char ch = email[i];
                if (ch == '@')
                    atIndex = i;
                // See http://en.wikipedia.org/wiki/E-mail_address#Valid_email_addresses for why these characters are allowed.
                else if (! (Char.IsLetterOrDigit(ch) || "!#$%&'*+-/=?^_`{|}~.".IndexOf(ch) >= 0))
                    return false;
            }
            for (int i= atIndex + 1; i < email.Length && atIndex > 0; i++)
            {
                char ch = email[i];
                if (ch == '.')
                    dotIndex = i;
                else if (! (Char.IsLetterOrDigit(ch) || ch == '-'))
                    return false;
            }
            return atIndex > 0 && dotIndex > 0 && dotIndex - atIndex > 1 && email.Length - dotIndex > 1;
        }

        internal void Confirm()
        {
            SetBusy(true);
            if (Email)
            {
                // A null or empty string clears the channel's ids instead of keeping the old ones.
                if (EmailText != null && EmailText != string.Empty)
                    stop.Notifications.Emails.EmailIds = Unseperate(EmailText).Select(e => new EmailId() {Text = e}).ToList();
                else
                    stop.Notifications.Emails.EmailIds = new List<EmailId>();
            }
            if (PhoneNumber)
            {
                if (PhoneNumberText != null && PhoneNumberText != string.Empty)
                    stop.Notifications.Phones = new Phones()
                                                {PhoneIds = Unseperate(PhoneNumberText).Select(e => new PhoneId() {Text = e}).ToList()};
                else
                    stop.Notifications.Phones.PhoneIds = new List<PhoneId>();
            }
            if (Text)
            {
                if (TextMsgNumberText != null && TextMsgNumberText != string.Empty)
                    stop.Notifications.Texts.TextIds = Unseperate(TextMsgNumberText).Select(e => new TextId() {Text = e}).ToList();
                else
                    stop.Notifications.Texts.TextIds = new List<TextId>();
            }

            stop.NotificatonsWereConfirmed = true;
            // WasConfirmed starts false in the constructor and becomes true only here, so it shows
            // whether Confirm ran.
            WasConfirmed = true;
            Navigation.PopAsyncOnMainThread();
            SetBusy(false);
        }
    }
}
