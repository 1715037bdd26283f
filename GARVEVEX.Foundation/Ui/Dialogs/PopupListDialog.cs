using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.Ui.Dialogs
{
    /// <summary>
    /// A list of entries to choose one from, each with its action, and a Cancel entry at the end
    /// (OnCancel). Entries are shown sorted by text unless Sort is turned off.
    /// </summary>
    public class PopupListDialog : DialogBase
    {
        public delegate void SelectOption<T>(T value);

        public bool Sort { get; set; } = true;

        public List<ListEntry> Entries { get; } = new List<ListEntry>();

        public int ChildCount => Entries.Count;

        public bool Any => Entries.Count > 0;

        /// <summary>
        /// The entries as shown: sorted when Sort is set, the selected one marked, and Cancel last.
        /// Choosing one runs its action and completes ShowAsync.
        /// </summary>
        public List<ListEntry> EntriesForDisplay
        {
            get
            {
                var entries = Sort ? Entries.OrderBy(e => e.Text).ToList() : Entries.ToList();
                var shown = entries.Select(e => new ListEntry(e.LocalizedText, () =>
                {
                    e.Action?.Invoke();
                    Answered();
                })).ToList();
                shown.Add(new ListEntry(Localization?.GetString(CancelText) ?? CancelText, InvokeCancelAction));
                return shown;
            }
        }

        public void AddOption(string key, Action action, bool selected = false)
        {
            AddRawOption(Localize(key), action, selected);
        }

        public void AddRawOption(string text, Action action, bool selected = false)
        {
            Entries.Add(new ListEntry(text, action, selected));
        }

        public void InsertOption(int index, string key, Action action, bool selected = false)
        {
            InsertRawOption(index, Localize(key), action, selected);
        }

        /// <summary>A negative index adds the entry at the end.</summary>
        public void InsertRawOption(int index, string text, Action action, bool selected = false)
        {
            var entry = new ListEntry(text, action, selected);
            if (index < 0)
                Entries.Add(entry);
            else
                Entries.Insert(index, entry);
        }

        public void AddEnumOption<T>(T value, SelectOption<T> onSelect) where T : Enum
        {
            AddRawOption(Localization?.GetEnumString(value) ?? value.ToString(), () => onSelect(value));
        }

        public void AddEnumOptions(IEnumerable values, SelectOption<object> onSelect)
        {
            foreach (var value in values)
                AddRawOption(Localization?.GetEnumString((Enum)value) ?? value.ToString(), () => onSelect(value));
        }

        public void Add(ListEntry entry)
        {
            Entries.Add(entry);
        }

        public void Clear()
        {
            Entries.Clear();
        }

        private string Localize(string key)
        {
            return Localization?.GetString(key) ?? key;
        }

        public class ListEntry
        {
            public ListEntry(string text, Action action = null, bool selected = false)
            {
                Text = text;
                Action = action;
                Selected = selected;
            }

            /// <summary>The text as shown (already localized).</summary>
            public string Text { get; set; }
            public Action Action { get; set; }
            /// <summary>Marks the entry that is the current choice.</summary>
            public bool Selected { get; set; }

            public string LocalizedText => Selected ? "\u2713 " + Text : Text;
        }
    }

    /// <summary>An entry with a second line of detail; OnClick is its action.</summary>
    public class PopupListDialogItem : PopupListDialog.ListEntry
    {
        public PopupListDialogItem(string text, string detail) : base(string.IsNullOrEmpty(detail) ? text : text + "\n" + detail)
        {
        }

        public Action OnClick { get => Action; set => Action = value; }
    }

    /// <summary>
    /// A list of values shown by displayName; ShowAndReturn gives the value chosen, or the
    /// default value on Cancel.
    /// </summary>
    public class TypedPopupListDialog<T> : PopupListDialog
    {
        private readonly TaskCompletionSource<T> choice = new TaskCompletionSource<T>();

        public TypedPopupListDialog(Func<T, string> displayName, IEnumerable<T> values)
        {
            foreach (var value in values)
                AddRawOption(displayName(value), () => choice.TrySetResult(value));
            OnCancel = () => choice.TrySetResult(default);
        }

        public Task<T> ShowAndReturn()
        {
            Show();
            return choice.Task;
        }
    }
}
