// Stand-in for the Android runtime (Mono.Android): java.util.UUID over System.Guid.
using System;

namespace Java.Util
{
	public sealed class UUID : Java.Lang.Object
	{
		readonly Guid value;

		UUID (Guid value)
		{
			this.value = value;
		}

		public static UUID FromString (string name) => new UUID (Guid.Parse (name));

		public override string ToString () => value.ToString ();
	}
}
