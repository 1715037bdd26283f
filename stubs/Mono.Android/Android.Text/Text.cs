// Stand-in for the Android runtime (Mono.Android): android.text; HTML becomes its plain text, spans are kept with their ranges.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Runtime;

namespace Android.Text
{
	public interface ISpanned : Java.Lang.ICharSequence
	{
	}

	public static class Html
	{
		public static ISpanned FromHtml (string source)
		{
			var text = Regex.Replace (source ?? "", @"<br\s*/?>|</p>|</div>", "\n", RegexOptions.IgnoreCase);
			text = Regex.Replace (text, "<[^>]*>", "");
			return new SpannableString (System.Net.WebUtility.HtmlDecode (text));
		}
	}

	public class SpannableString : Java.Lang.Object, ISpanned
	{
		readonly string text;

		public SpannableString (string text)
		{
			this.text = text ?? "";
		}

		public IList<(Java.Lang.Object What, int Start, int End)> Spans { get; } = new List<(Java.Lang.Object, int, int)> ();

		public void SetSpan (Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add ((what, start, end));

		public override string ToString () => text;
	}

	public enum SpanTypes
	{
		ExclusiveExclusive = 33,
		InclusiveExclusive = 17,
	}

	[Flags]
	public enum InputTypes
	{
		Null = 0,
		ClassText = 1,
		ClassNumber = 2,
		NumberFlagDecimal = 8192,
		NumberVariationPassword = 16,
		TextVariationPassword = 128,
	}

	public interface IInputFilter : IJavaObject
	{
	}

	public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
	{
		public InputFilterLengthFilter (int max)
		{
			Max = max;
		}

		public int Max { get; }
	}

	public static class TextUtils
	{
		public enum TruncateAt
		{
			Start = 0,
			Middle = 1,
			End = 2,
		}
	}
}
