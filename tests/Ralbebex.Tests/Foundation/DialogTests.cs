using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using GARVEVEX.Foundation.AcrExt.UserDialogs;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Dialogs.XamForms;
using Xunit;

namespace Ralbebex.Tests.Foundation
{
    [Collection("Resolver")]
    public class DialogTests
    {
        /// <summary>Keeps what the platform dialog service was asked to show.</summary>
        internal class ShownDialogs : ExtAbstractUserDialogService
        {
            public ExtAlertConfig Alerted;
            public ExtTriConfirmConfig Confirmed;
            public ExtActionSheetConfig Sheet;
            public ExtMultiLinePromptConfig Prompt;
            public override void Alert(ExtAlertConfig config) => Alerted = config;
            public override void AlertWithLink(ExtAlertConfig config) => Alerted = config;
            public override Action AlertWithDismissal(ExtAlertConfig config) { Alerted = config; return () => { }; }
            public override void TriConfirm(ExtTriConfirmConfig config) => Confirmed = config;
            public override void ActionSheet(ExtActionSheetConfig config) => Sheet = config;
            public override void MultiLinePrompt(ExtMultiLinePromptConfig config) => Prompt = config;
        }

        static ShownDialogs Setup()
        {
            FormsTestPlatform.Init();
            Resolver.RegisterSingleton<ILocalizationService>(new LocalizationService(new ILocalizationDictionary[0]));
            var shown = new ShownDialogs();
            Resolver.RegisterSingleton<IExtUserDialogService>(shown);
            Resolver.RegisterSingleton<IUserDialogs>(UserDialogs.Instance);
            XamDialogRegistrar.RegisterXamServices();
            return shown;
        }

        [Fact]
        public async Task AlertAndYesNoAnswersReachTheirActions()
        {
            var shown = Setup();
            bool ok = false;
            new AlertDialog { Title = "Title_Key", Message = "Message_Key", OnOk = () => ok = true }.Show();
            Assert.Equal("Message_Key", shown.Alerted.Message);
            Assert.Equal("Common_OK", shown.Alerted.OkText);
            shown.Alerted.OnConfirm();
            Assert.True(ok);

            string answer = null;
            var question = new YesNoDialog { Message = "Question_Key", OnYes = () => answer = "yes", OnNo = () => answer = "no" }.ShowAsync();
            Assert.Equal(new[] { "Common_Yes", null, "Common_No" }, new[] { shown.Confirmed.Text1, shown.Confirmed.Text2, shown.Confirmed.CancelText });
            Assert.False(question.IsCompleted);
            shown.Confirmed.OnCancel(new ExtTriConfirmResult { Cancel = true });
            await question;
            Assert.Equal("no", answer);
        }

        [Fact]
        public void PopupListRunsTheChosenEntryAndInputGivesItsTexts()
        {
            var shown = Setup();
            string chosen = null;
            var popup = new PopupListDialog { Title = "Popup_Key", OnCancel = () => chosen = "cancel" };
            popup.AddRawOption("b", () => chosen = "b");
            popup.AddRawOption("a", () => chosen = "a", true);
            popup.Show();
            Assert.Equal(new[] { "\u2713 a", "b", "Common_Cancel" }, shown.Sheet.Options.Select(o => o.Text));
            shown.Sheet.Options[1].Action();
            Assert.Equal("b", chosen);
            shown.Sheet.Options[2].Action();
            Assert.Equal("cancel", chosen);

            List<string> texts = null;
            var input = new InputDialog { Title = "Input_Key", OnOk = t => texts = t };
            input.Options.Add(new InputDialog.Option("Count_Key") { NumberPickerMinValue = 1, NumberPickerMaxValue = 5 });
            input.Show();
            Assert.Equal(ExtPromptTextType.NumberPicker, shown.Prompt.Options[0].TextType);
            shown.Prompt.OnResult(new ExtMultiLinePromptResult { Ok = true, Texts = new List<string> { "3" } });
            Assert.Equal(new[] { "3" }, texts);
        }

        [Fact]
        public void ToastAndBusyOverlayReachUserDialogs()
        {
            Setup();
            var userDialogs = (UserDialogsImpl)UserDialogs.Instance;
            new Toast("Toast_Key").Show();
            Assert.Contains(userDialogs.Open, d => d.Kind == "Toast" && d.Message == "Toast_Key");
            Toast.Clear();
            Assert.DoesNotContain(userDialogs.Open, d => d.Kind == "Toast");

            var busy = Resolver.Resolve<IProgressIndicator>();
            bool cancelled = false;
            Assert.True(busy.SetBusy(true, "Busy_Key", onCancel: () => cancelled = true));
            Assert.True(busy.IsBusy);
            userDialogs.Open.Single(d => d.Kind == "Loading").Answer("Common_CancelTap");
            Assert.True(cancelled);
            Assert.False(busy.IsBusy);
        }
    }
}
