/*
 * Shows a confirmation page where the user must type back a randomly generated five-digit code
 * before a supplied action runs, while a countdown closes the page if nothing happens. UpdateFor
 * picks the texts for one of three page types and wraps the caller's callback into SubmitAction.
 * GenerateCode and StartCountdown prepare the code and the one-second timer. OnSubmit validates
 * the entry against GeneratedCode, stops the timer and awaits SubmitAction, and OnNavigationBack
 * stops the timer and pops the page. StopTimer is the shared flag that makes the timer end on its
 * next tick.
 */
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Views;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Controls.Utilities;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class SafeConfirmationViewModel : MlxViewModel
    {
        #region Constants

        public static Thickness LAYOUT_PADDING_DEFAULT = new Thickness(5, ExtDevice.OnPlatform<int>(20, 10), 5, 5);

        public static int LAYOUT_SPACING_DEFAULT = 12;

        /// <summary>
        /// Random.Next excludes its upper bound, so generated codes range from 10000 to 99998.
        /// </summary>
        public static int MIN_CODE_BOUND = 10000;

        public static int MAX_CODE_BOUND = 99999;

        /// <summary>
        /// Counted in seconds, because the timer ticks once per second and decrements TimeLeft by
        /// one each tick.
        /// </summary>
        public static int TIMESPAN = 60;

        #endregion

        #region Fields

        private string title;

        private string warning;

        private string mainText;

        private int generatedCode;

        private string entryPlaceholder;

        private string submitButtonText;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SafeConfirmationViewModel"/> class.
        /// </summary>
        public SafeConfirmationViewModel()
        {
        }

        #endregion

        #region Properties and Indexers

        /// <summary>
        /// Null until UpdateFor has run. OnSubmit awaits it only after validation passes.
        /// </summary>
        public Func<Task> SubmitAction { get; private set; }

        /// <summary>
        /// Set by OnSubmit and OnNavigationBack. Once it is set, the next tick returns false and
        /// the timer ends.
        /// </summary>
        private bool StopTimer { get; set; }

        #region Public
        /// <summary>
        /// Gets or sets the page title, then notifies of property changes.
        /// </summary>
        public string Title
        {
            get => this.title;
            set
            {
                this.title = value;
                this.OnPropertyChanged(nameof(this.Title));
            }
        }

        public Thickness LayoutPadding => LAYOUT_PADDING_DEFAULT;

        public int LayoutSpacing => LAYOUT_SPACING_DEFAULT;


        /// <summary>
        /// Gets or sets the warning, then notifies of property changes.
        /// </summary>
        public string Warning
        {
            get => this.warning;
            set
            {
                this.warning = value;
                this.OnPropertyChanged(nameof(this.Warning));
            }
        }

        /// <summary>
        /// Gets or sets the main text, then notifies of property changes.
        /// </summary>
        public string MainText
        {
            get => this.mainText;
            set
            {
                // Turns the literal two-character sequences \r\n from the localized text into real
                // line breaks. For example, A\r\nB becomes A, a newline, then B.
                this.mainText = value.Replace(@"\r\n", Environment.NewLine);
                this.OnPropertyChanged(nameof(this.MainText));
            }
        }

        /// <summary>
        /// Gets or sets the generated code, then notifies of property changes.
        /// </summary>
        public int GeneratedCode
        {
            get => this.generatedCode;
            set
            {
                this.generatedCode = value;
                this.OnPropertyChanged(nameof(this.GeneratedCode));
            }
        }

        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the entered digits placeholder, then notifies of property changes.
        /// </summary>
        public string EntryPlaceholder
        {
            get => this.entryPlaceholder;
            set
            {
                this.entryPlaceholder = value;
                this.OnPropertyChanged(nameof(this.EntryPlaceholder));
            }
        }

        /// <summary>
        /// Starts at TIMESPAN and is never reset, so a second StartCountdown call continues from
        /// the current value.
        /// </summary>
        private int timeLeft = TIMESPAN;
        private int TimeLeft
        {
            get => this.timeLeft;
            set
            {
                this.timeLeft = value;
                this.OnPropertyChanged(nameof(this.TimeLeft));
                // Countdown is derived from TimeLeft, so both notifications are needed for the
                // label to update.
                this.OnPropertyChanged(nameof(this.Countdown));
            }
        }

        public string Countdown => this.Localization.Format("Common_ClosePageCountdown", this.TimeLeft);

        /// <summary>
        /// Gets or sets the Submit Button Text, then notifies of property changes.
        /// </summary>
        public string SubmitButtonText
        {
            get => submitButtonText;
            set
            {
                submitButtonText = value;
                OnPropertyChanged(nameof(SubmitButtonText));
            }
        }

        public string CancelButtonText => Localization.GetString("Common_Cancel");

        /// <summary>
        /// Creates a new Command on every read.
        /// </summary>
        public ICommand CancelButtonCommand => new Command(() => OnNavigationBack());

        #endregion
        #endregion

        #region Events

        #endregion

        #region Commands

        #endregion

        #region Delegates and Event Handlers


        #endregion

        #region Methods

        protected void LoadReactivationPageAttributes()
        {
            this.Title = this.Localization.GetString("SafeConfirmation_ReactivateTitle");
            this.Warning = this.Localization.GetString("SafeConfirmation_Warning");
            this.MainText = this.Localization.GetString("SafeConfirmation_ReactivateInfoText");
            this.EntryPlaceholder = this.Localization.GetString("SafeConfirmation_Placeholder");
            this.SubmitButtonText = this.Localization.GetString("SafeConfirmation_ReactivateTitle");
        }

        protected void LoadNewDriverLoginPageAttributes()
        {
            this.Title = this.Localization.GetString("Login_NewDriverTitle");
            this.Warning = this.Localization.GetString("SafeConfirmation_Warning");
            this.MainText = this.Localization.GetString("Login_NewDriverMainText");
            this.EntryPlaceholder = this.Localization.GetString("SafeConfirmation_Placeholder");
            this.SubmitButtonText = this.Localization.GetString("Login_NewDriverSubmit");
        }

        protected void LoadAsReminderPage()
        {
            this.Warning = $"This page exists!";
            this.EntryPlaceholder = this.Localization.GetString("SafeConfirmation_Placeholder");
            this.Title = $"Safe Page";
            // The reminder page uses literal text instead of localization keys and inserts
            // SettingsService.DaysInterval into the message.
            this.MainText = "The safe page bypass is currently enabled on the 'Development' page" +
                Environment.NewLine + Environment.NewLine +
                "This reminder will fire once every " + SettingsService.DaysInterval.ToString() + " days when the bypass is turned on." +
                Environment.NewLine + Environment.NewLine +
                "Sorry to bother you. Have a nice day!";
            this.SubmitButtonText = "Back to work!";
        }

        #region Public 
        public void UpdateFor(SafeConfirmationPageType type, Func<Task> success)
        {
            string message = string.Empty;
            // A type that is not listed leaves the page texts unchanged and the busy message
            // empty. The reminder passes a literal, while the other two pass resource names.
            switch (type)
            {
                case SafeConfirmationPageType.ExistenceReminder: message = "Reminder loading..."; LoadAsReminderPage(); break;
                case SafeConfirmationPageType.Reactivate: message = "SafeConfirmation_ReactivateBusyText"; LoadReactivationPageAttributes(); break;
                case SafeConfirmationPageType.NewDriver: message = "SafeConfirmation_NewDriverBusyText"; LoadNewDriverLoginPageAttributes(); break;
            }

            // The busy state is shown before the callback runs. The page is removed only after the
            // callback finishes, and both UI steps run on the main thread. If the callback throws,
            // the page stays open and the exception reaches the caller.
            Func<Task> source = async () =>
            {
                await Device.InvokeOnMainThreadAsync(() => SetBusy(true, message));

                if (success != null)
                {
                    await success();
                }

                await Device.InvokeOnMainThreadAsync(() =>
                {
                    this.Navigation.RemovePage<SafeConfirmationPage>(false);
                    SetBusy(false);
                });
            };

            this.SubmitAction = source;
        }

        public void GenerateCode()
        {
            // Creates a new Random on each call.
            this.GeneratedCode = new Random().Next(MIN_CODE_BOUND, MAX_CODE_BOUND);
        }

        public void StartCountdown()
        {
            // Each tick returns true while time remains. At zero it closes the page and returns
            // false, and it also returns false once StopTimer is set. Starting from 60, the page
            // closes on the 61st tick.
            Device.StartTimer(new TimeSpan(0, 0, 1), () =>
            {
                bool response = false;
                if (!this.StopTimer)
                {
                    if (this.TimeLeft > 0)
                    {
                        this.TimeLeft--;
                        return true;
                    }
                    else
                    {
                        this.OnNavigationBack();
                    }
                }

                return response;
            });
        }

        public override bool Validate()
        {
            int enteredCode;
            // The && chain stops at the first failed check. Example: "12a" fails the number check,
            // and "12345" against a generated 54321 fails the match check.
            return
                base.Validate(!string.IsNullOrEmpty(this.Code), "SafeConfirmation_EmptyCodeText") &&
                base.Validate(int.TryParse(this.Code, out enteredCode), "SafeConfirmation_InvalidValueText") &&
                base.Validate(enteredCode == this.GeneratedCode, "SafeConfirmation_IncorrectCodeText");
        }

        /// <summary>
        /// Determines if submit is possible at this moment.
        /// </summary>
        /// <param name="parameter">A submit parameter.</param>
        /// <returns>A boolean value indicating whether it is allowed to call the submit method.</returns>
        protected override bool CanSubmit(object parameter)
        {
            // Always allows submitting; the code is checked inside OnSubmit instead.
            return true;
        }

        /// <summary>
        /// The timer is stopped before submitting so the countdown cannot close the page
        /// mid-action. SubmitAction is awaited, so its exceptions are caught here.
        /// </summary>
        protected override async void OnSubmit(object parameter)
        {
            try
            {
                if (this.Validate())
                {
                    this.StopTimer = true;
                    await this.SubmitAction();
                }
            }
            catch (Exception ex)
            {
                this.Logger.Error("SafeConfirmationPage - An error occurred in 'OnSubmit' method:" + Environment.NewLine + ex.Message);
                // On failure the busy state is cleared and an error is set, and the page stays
                // open.
                this.SetBusy(false);
                this.SetError("SafeConfirmation_Error");
            }
            finally
            {
                // Runs after a failed validation as well as after a caught exception, and shows
                // ErrorMessage whenever IsValid is false.
                if (!this.IsValid)
                {
                    AlertDialog alertDialog = new AlertDialog
                    {
                        Title = "Common_InvalidValue",
                        Message = this.ErrorMessage
                    };

                    alertDialog.Show();
                }
            }
        }

        public bool OnNavigationBack()
        {
            // StopTimer is set and the page is popped on the main thread. The method returns true
            // before the pop completes.
            Device.BeginInvokeOnMainThread(async () =>
            {
                this.StopTimer = true;
                await this.Navigation.PopAsync();
            });

            return true;
        }

        #endregion

        #region Internal

        #endregion

        #region Protected
        #endregion

        #region Private

        #endregion

        #endregion

    }
}
