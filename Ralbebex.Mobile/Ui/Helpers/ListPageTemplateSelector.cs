/*
 * Supplies list cells for swipe tier models, building one platform cell per model and caching it
 * as a data template. Template gives the list a generic cell. When that cell's binding context
 * changes, Selector picks the model's template and the generic cell copies the view, model and
 * context actions of the cell that template creates. BuildListTierLayout and SwipeListView are
 * read whenever a new cell is built, so both must be set before selection starts.
 */
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class ListPageTemplateSelector {
        /// <summary>
        /// Caches one template per tier model. Lookups use the model type's own equality.
        /// </summary>
        public class TemplateMap : Dictionary<SwipeTierModelBase, DataTemplate>
        {
            public TemplateMap() : base() { }
        }

        public delegate TierLayoutBase BuildListTierLayoutDelegate();
        public BuildListTierLayoutDelegate BuildListTierLayout { set; get; }
        private TemplateMap templateMap = new TemplateMap();

        public SwipeListView SwipeListView;

        /// <summary>
        /// The constructor sets this to OnSelectTemplate. Assigning another function changes how a
        /// binding context maps to a template.
        /// </summary>
        public Func<object, DataTemplate> Selector
        {
            get; set;
        }

        public DataTemplate Template
        {
            get
            {
                // Built once and reused, so every cell the list requests comes from GetHookedCell.
                if (_template == null)
                {
                    _template = new DataTemplate(this.GetHookedCell);
                }
                return _template;
            }
        }
        private DataTemplate _template;

        public ListPageTemplateSelector() : base()
        {
            Selector = OnSelectTemplate;
        }

        Cell GetHookedCell()
        {
             var cell = CreateListPageViewCell();
             cell.BindingContextChanged += OnBindingContextChanged;
             return cell;
        }

        /// <summary>
        /// A null sender, null template or null content leaves the cell unchanged. Otherwise the
        /// cell takes on the selected cell's contents.
        /// </summary>
        internal void OnBindingContextChanged(object sender, EventArgs e)
        {
            if (sender == null) return;
            var cell = (ListPageViewCell)sender;
            var template = Selector(cell.BindingContext);
            if (template == null) return;
            var correctCell = (ListPageViewCell)template.CreateContent();
            if (correctCell == null) return;
            cell.Copy(correctCell);
        }

        static ListPageViewCell CreateListPageViewCell()
        {
            // Gives iOS and Android their own subclass. Both instances are constructed before the
            // platform choice is made.
            return ExtDevice.OnPlatform<ListPageViewCell>(new iOSListPageViewCell(), new AndroidListPageViewCell());
        }

        public virtual DataTemplate OnSelectTemplate(object dataOb)
        {
            DataTemplate template = null;
            try
            {
                var viewCell = CreateListPageViewCell();

                var converted = dataOb as SwipeTierModelBase;
                if (converted != null)
                {
                    // A cache hit returns the stored template. A miss builds the tier layout,
                    // wires the cell to the model and the list, hooks the context handler, and
                    // stores the new template.
                    if (!templateMap.TryGetValue(converted, out template))
                    {
                        var view = BuildListTierLayout();
                        viewCell.TierModel = converted;
                        viewCell.SwipeListView = SwipeListView;
                        viewCell.View = view;
                        viewCell.BindingContextChanged += OnBindingContextChanged;
                        viewCell.SetContextActions();
                        template = new DataTemplate(() => viewCell);
                        templateMap.Add(converted, template);
                    }
                }
                else if (dataOb != null)
                {
                    // Other non-null types are logged and get a template over a bare cell. A null
                    // object yields a null template.
                    Resolver.Resolve<ILoggerService>().Error("OnSelectTemplate invalid object -- this should never happen " + dataOb.ToString());
                    template = new DataTemplate(() => viewCell);
                }

                return template;
            }
            catch (Exception)
            {
                // Any exception is logged, and the method returns whatever template was assigned
                // by then, possibly null.
                Resolver.Resolve<ILoggerService>().Error("Bad Object " + dataOb?.ToString());
            }

            return template;
        }
    }
}
