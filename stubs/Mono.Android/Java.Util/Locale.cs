// Stand-in for the Android runtime (Mono.Android): java.util Locale, ArrayList and Iterator over managed values.
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Util
{
	public sealed class Locale : Java.Lang.Object
	{
		public Locale (string language, string country)
		{
			Language = language;
			Country = country;
		}

		public string Language { get; }
		public string Country { get; }
	}

	public interface IIterator : IJavaObject
	{
		bool HasNext { get; }
		Java.Lang.Object Next ();
	}

	public class ArrayList : Java.Lang.Object
	{
		readonly List<Java.Lang.Object> items = new List<Java.Lang.Object> ();

		public void Add (Java.Lang.Object item) => items.Add (item);

		public IIterator Iterator () => new ListIterator (items.GetEnumerator ());

		sealed class ListIterator : Java.Lang.Object, IIterator
		{
			List<Java.Lang.Object>.Enumerator items;
			bool hasNext;

			public ListIterator (List<Java.Lang.Object>.Enumerator items)
			{
				this.items = items;
				hasNext = this.items.MoveNext ();
			}

			public bool HasNext => hasNext;

			public Java.Lang.Object Next ()
			{
				var current = items.Current;
				hasNext = items.MoveNext ();
				return current;
			}
		}
	}
}
