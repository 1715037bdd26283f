/*
 * Describes dialogs as mutable config objects with fluent setters and callback properties, plus an
 * abstract service that derived classes finish by showing those dialogs. Derived classes implement
 * the six abstract display methods. The base class builds TriConfirmAsync and the
 * title-plus-options ActionSheet overload on top of them by filling a config and delegating.
 * Results come back through the Action callbacks on each config, except where TriConfirmAsync
 * turns those callbacks into a Task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.AcrExt.UserDialogs
{
    /// <summary>
    /// Input kind for one prompt line; All is the zero value, so an unset or null textType yields
    /// All.
    /// </summary>
    public enum ExtPromptTextType
    {
        All,
        Number,
        Decimal,
        NumberPicker
    }


    /// <summary>
    /// Derived classes supply the abstract display methods; the virtual helpers here only repackage
    /// their arguments and call those methods.
    /// </summary>
    public abstract class ExtAbstractUserDialogService :IExtUserDialogService
    {
        public abstract void ActionSheet(ExtActionSheetConfig config);
        public abstract void TriConfirm(ExtTriConfirmConfig config);
        public abstract void MultiLinePrompt(ExtMultiLinePromptConfig config);
        public abstract void Alert(ExtAlertConfig config);
        public abstract Action AlertWithDismissal(ExtAlertConfig config);
        public abstract void AlertWithLink(ExtAlertConfig config);

        /// <summary>
        /// Wraps the callback-based TriConfirm in a Task. Whichever of the three callbacks the
        /// implementation invokes completes the task with the ExtTriConfirmResult it passes, so
        /// that object's flags say which button was chosen. Only one callback may fire, because
        /// TaskCompletionSource.SetResult throws if the task is already completed. If no callback
        /// fires, the task never completes.
        /// </summary>
        public virtual Task<ExtTriConfirmResult> TriConfirmAsync(ExtTriConfirmConfig config)
        {
            var task = new TaskCompletionSource<ExtTriConfirmResult>();
            // These assignments replace any callbacks the caller set and leave the caller's config
            // altered after the call; the values are then copied into the fresh config below.
            config.OnCancel = task.SetResult;
            config.OnConfirm1 = task.SetResult;
            config.OnConfirm2 = task.SetResult;
            this.TriConfirm(new ExtTriConfirmConfig()
            {
                Message = config.Message,
                Title = config.Title,
                Text1 = config.Text1,
                Text2 = config.Text2,
                CancelText = config.CancelText,
                OnConfirm1 = config.OnConfirm1,
                OnConfirm2 = config.OnConfirm2,
                OnCancel = config.OnCancel
            });
            return task.Task;
        }

        /// <summary>
        /// When no options are passed, params gives an empty array and the sheet has no options; an
        /// explicit null array makes ToList throw ArgumentNullException.
        /// </summary>
        public virtual void ActionSheet(string title = null, params ExtActionSheetOption[] options)
        {
            this.ActionSheet(new ExtActionSheetConfig()
            {
                Title = title,
                Options = options.ToList()
            });
        }
    }

    public class ExtAlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public Core.Models.HyperlinkInfo HyperlinkConfig { get; set; }
        public string OkText { get; set; }
        public bool Cancelable { get; set; }
        public Action OnConfirm { get; set; }

        /// <summary>
        /// OkText and OnConfirm stay null here, so display code has to cope with a missing button
        /// text and a missing callback.
        /// </summary>
        public ExtAlertConfig()
        {
            this.Cancelable = false;
            Title = string.Empty;
            Message = string.Empty;
        }

        public ExtAlertConfig SetTitle(string title)
        {
            this.Title = title;
            return this;
        }

        public ExtAlertConfig SetMessage(string message)
        {
            this.Message = message;
            return this;
        }
    }

    public class ExtActionSheetConfig
    {
        public string Title { get; set; }
        public string Cancel { get; set; }
        public IList<ExtActionSheetOption> Options { get; set; }

        public ExtActionSheetConfig()
        {
            this.Options = new List<ExtActionSheetOption>();
        }

        public ExtActionSheetConfig SetTitle(string title)
        {
            this.Title = title;
            return this;
        }

        /// <summary>
        /// Returns the same instance so calls chain; for example, new
        /// ExtActionSheetConfig().SetTitle(t).Add("A", a).Add("B") gives two options in that order.
        /// </summary>
        public ExtActionSheetConfig Add(string text, Action action = null)
        {
            this.Options.Add(new ExtActionSheetOption(text, action));
            return this;
        }
    }

    public class ExtActionSheetOption
    {
        public string Text { get; set; }
        public Action Action { get; set; }
        public ExtActionSheetOption(string text, Action action = null)
        {
            this.Text = text;
            // A null action becomes a no-op, so Action is never null after construction and can be
            // invoked without a check.
            this.Action = action ?? (()=>{});
        }
    }

    public class ExtTriConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public Action<ExtTriConfirmResult> OnConfirm1 { get; set; }
        public Action<ExtTriConfirmResult> OnConfirm2 { get; set; }
        public Action<ExtTriConfirmResult> OnCancel { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string CancelText { get; set; }

        /// <summary>
        /// Callbacks are left null; TriConfirmAsync fills them, while direct callers of TriConfirm
        /// get null callbacks unless they set them.
        /// </summary>
        public ExtTriConfirmConfig()
        {
            this.Text1 = "";
            this.Text2 = "";
            this.CancelText = "Cancel";
        }

        public ExtTriConfirmConfig SetTitle(string title)
        {
            this.Title = title;
            return this;
        }

        public ExtTriConfirmConfig SetMessage(string message)
        {
            this.Message = message;
            return this;
        }

        public ExtTriConfirmConfig SetText1Text(string text)
        {
            this.Text1 = text;
            return this;
        }
      
        public ExtTriConfirmConfig SetText2Text(string text)
        {
            this.Text2 = text;
            return this;
        }

        public ExtTriConfirmConfig SetCancelText(string text)
        {
            this.CancelText = text;
            return this;
        }
    }
    /// <summary>
    /// Holds one flag per button of the tri-confirm dialog; in TriConfirmAsync this object becomes
    /// the task's result.
    /// </summary>
    public class ExtTriConfirmResult
    {
        public bool Ok1 { get; set; }
        public bool Ok2 { get; set; }
        public bool Cancel { get; set; }
    }

    public class ExtMultiLinePromptConfig
    {
        public string Title { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        public Action<ExtMultiLinePromptResult> OnResult { get; set; }
        public List<ExtPromptLineOption> Options { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Unlike the other constructor, this one leaves OnResult null.
        /// </summary>
        public ExtMultiLinePromptConfig()
        {
            this.Options = new List<ExtPromptLineOption>();
            this.OkText = "OK";
            this.CancelText = "Cancel";
        }

        public ExtMultiLinePromptConfig(string title, string message, string okText, string cancelText, Action<ExtMultiLinePromptResult> onResult, int maxInputLength = 0)
        {
            this.Title = title;
            this.Message = message;
            this.OkText = okText;
            this.CancelText = cancelText;
            // A null onResult becomes a no-op, so OnResult is never null after this constructor.
            this.OnResult = onResult ?? (res => { });
            this.Options = new List<ExtPromptLineOption>();
        }

        /// <summary>
        /// The new line gets type All, MaxLength 0, a picker range of 0 to 0, no focus and no
        /// secure entry.
        /// </summary>
        public void Add(string labelText, string text, string placeHolder)
        {
           this.Options.Add(new ExtPromptLineOption(labelText, text, placeHolder));
        }
    }

    public class ExtMultiLinePromptResult
    {
        public bool Ok { get; set; }
        public List<string> Texts { get; set; }
    }

    public class ExtPromptLineOption
    {
        public string LabelText { get; set; }
        public string Text { get; set; }
        public string PlaceHolder { get; set; }
        public ExtPromptTextType TextType { get; set; }
        public int NumberPickerMinValue { get; set; }
        public int NumberPickerMaxValue { get; set; }
        public int MaxLength { get; set; }
        public bool Focus { get; set; }
        public bool IsSecureText { get; set; }

        public ExtPromptLineOption(
            string labelText,
            string text = null,
            string placeHolder = null,
            ExtPromptTextType? textType = null,
            int maxLength = 0,
            int numberPickerMinValue = 0,
            int numberPickerMaxValue = 0,
            bool focus = false,
            bool isSecureText = false
        )
        {
            this.LabelText = labelText;
            this.Text = text;
            this.PlaceHolder = placeHolder;
            // Null maps to default(ExtPromptTextType), which is All.
            this.TextType = textType.GetValueOrDefault();
            this.MaxLength = maxLength;
            this.NumberPickerMinValue = numberPickerMinValue;
            this.NumberPickerMaxValue = numberPickerMaxValue;
            this.Focus = focus;
            this.IsSecureText = isSecureText;
        }
    }
}
