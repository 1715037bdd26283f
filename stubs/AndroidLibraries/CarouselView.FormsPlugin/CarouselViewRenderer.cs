// Stand-in for CarouselView.FormsPlugin's Android renderer: Init keeps it in the app; no renderer draws here.
namespace CarouselView.FormsPlugin.Android
{
	public class CarouselViewRenderer
	{
		public static void Init ()
		{
		}
	}
}
