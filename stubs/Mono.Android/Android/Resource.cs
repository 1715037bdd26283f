// Stand-in for the Android runtime (Mono.Android): the framework's resource ids (android.R).
namespace Android
{
	public sealed class Resource
	{
		public sealed class Id
		{
			public const int Text1 = 16908308;
			public const int Home = 16908332;
		}

		public sealed class Layout
		{
			public const int SimpleListItem1 = 17367043;
		}
	}
}
