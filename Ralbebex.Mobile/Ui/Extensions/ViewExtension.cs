/*
 * Lazily walks a visual tree depth first, yielding each view before that view's own descendants.
 */
using System.Collections.Generic;
using Xamarin.Forms;


namespace Ralbebex.Mobile.Ui.Extensions
{
    public static class ViewExtension
    {
        public static IEnumerable<View> GetAllChildren(this VisualElement source)
        {
            if (source != null)
            {
                
                // Only ContentView, Layout<View> and ContentPage are descended into, checked in
                // that order. Other elements, including other page types, yield nothing, and a
                // null source yields an empty sequence.
                var content = source as ContentView;
                if (content != null)
                {
                    // Content is yielded even when null; the recursive call on it then yields
                    // nothing because of the null check above.
                    yield return content.Content;
                    foreach (var child in content.Content.GetAllChildren())
                    {
                        yield return child;
                    }
                }
                else
                {
                    var layout = source as Layout<View>;
                    if (layout != null)
                    {
                        // Each child comes before its subtree. For example, a stack holding a
                        // ContentView with a label, then a button, yields the ContentView, the
                        // label, then the button.
                        foreach (var child in layout.Children)
                        {
                            yield return child;
                            foreach (var c in child.GetAllChildren())
                                yield return c;
                        }
                    }
                    else
                    {
                        var page = source as ContentPage;
                        if (page != null)
                        {
                            yield return page.Content;
                            foreach (var child in page.Content.GetAllChildren())
                            {
                                yield return child;
                            }

                        }
                    }
                }
            }
        }
    }
}
