// Stand-in for the Android runtime (Mono.Android): android.app.AlertDialog; a shown dialog stays in AlertDialog.Showing until a button is pressed, which the host does for the user.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.App
{
	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which)
		{
			Which = which;
		}

		public int Which { get; }
	}

	public class AlertDialog : Java.Lang.Object
	{
		public const int ButtonPositive = -1;
		public const int ButtonNegative = -2;
		public const int ButtonNeutral = -3;

		static readonly List<AlertDialog> showing = new List<AlertDialog> ();

		readonly Builder builder;

		AlertDialog (Builder builder)
		{
			this.builder = builder;
		}

		/// <summary>Raised when a dialog is shown.</summary>
		public static event Action<AlertDialog> Shown;

		/// <summary>The dialogs on screen, the newest last.</summary>
		public static IReadOnlyList<AlertDialog> Showing {
			get { lock (showing) return showing.ToList (); }
		}

		public string Title => builder.Title;
		public string Message => builder.Message;
		public View View => builder.View;
		public bool Cancelable => builder.Cancelable;
		/// <summary>The list items (SetItems), chosen by position.</summary>
		public IReadOnlyList<string> Items => builder.Items;
		/// <summary>The buttons' texts, positive, neutral and negative, those that are set.</summary>
		public IEnumerable<string> Buttons => new [] { ButtonPositive, ButtonNeutral, ButtonNegative }
			.Where (builder.Buttons.ContainsKey).Select (b => builder.Buttons [b].Text);
		public Window Window { get; } = new Window ();
		public bool IsShowing { get; private set; }

		public void SetCanceledOnTouchOutside (bool cancel)
		{
		}

		public void Show ()
		{
			if (IsShowing)
				return;
			IsShowing = true;
			lock (showing)
				showing.Add (this);
			Shown?.Invoke (this);
		}

		public void Dismiss ()
		{
			IsShowing = false;
			lock (showing)
				showing.Remove (this);
		}

		/// <summary>Presses the button with this text (ignoring case): the dialog closes and its handler runs. False when there is none.</summary>
		public bool Press (string text)
		{
			var button = builder.Buttons.FirstOrDefault (b => string.Equals (b.Value.Text, text, StringComparison.OrdinalIgnoreCase));
			if (!IsShowing || button.Value.Text == null)
				return false;
			Dismiss ();
			button.Value.Handler?.Invoke (this, new DialogClickEventArgs (button.Key));
			return true;
		}

		/// <summary>Chooses the list item at this position: the dialog closes and the items' handler runs.</summary>
		public bool Choose (int position)
		{
			if (!IsShowing || builder.Items == null || position < 0 || position >= builder.Items.Count)
				return false;
			Dismiss ();
			builder.ItemsHandler?.Invoke (this, new DialogClickEventArgs (position));
			return true;
		}

		public class Builder : Java.Lang.Object
		{
			internal readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)> ();
			readonly Context context;

			public Builder (Context context)
			{
				this.context = context;
			}

			internal string Title { get; private set; }
			internal string Message { get; private set; }
			internal View View { get; private set; }
			internal bool Cancelable { get; private set; } = true;
			internal IReadOnlyList<string> Items { get; private set; }
			internal EventHandler<DialogClickEventArgs> ItemsHandler { get; private set; }

			public Builder SetTitle (string title) { Title = title; return this; }
			public Builder SetMessage (string message) { Message = message; return this; }
			public Builder SetView (View view) { View = view; return this; }
			public Builder SetCancelable (bool cancelable) { Cancelable = cancelable; return this; }

			public Builder SetItems (string [] items, EventHandler<DialogClickEventArgs> handler)
			{
				Items = items;
				ItemsHandler = handler;
				return this;
			}

			public Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) => SetButton (ButtonPositive, text, handler);
			public Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) => SetButton (ButtonNegative, text, handler);
			public Builder SetNeutralButton (string text, EventHandler<DialogClickEventArgs> handler) => SetButton (ButtonNeutral, text, handler);
			public Builder SetPositiveButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetButton (ButtonPositive, context.GetString (textId), handler);
			public Builder SetNegativeButton (int textId, EventHandler<DialogClickEventArgs> handler) => SetButton (ButtonNegative, context.GetString (textId), handler);

			Builder SetButton (int which, string text, EventHandler<DialogClickEventArgs> handler)
			{
				if (text != null)
					Buttons [which] = (text, handler);
				return this;
			}

			public AlertDialog Create () => new AlertDialog (this);

			public AlertDialog Show ()
			{
				var dialog = Create ();
				dialog.Show ();
				return dialog;
			}
		}
	}
}
