/*
 * Looks up style strings by key through a resource manager that is created on the first lookup.
 * The manager uses the name from GetResourceName and the assembly of the object's runtime type.
 */
using System.Reflection;
using System.Resources;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Ui.Localization
{
    public class MLStyleDictionary : Ralbebex.Mobile.UiControls.Interfaces.IStyleDictionary
    {
        [Dependency]
        public ILoggerService Logger { get; set; }

        private ResourceManager _rscMgr = null;
        protected ResourceManager RscMgr
        {
            get
            {
                if (_rscMgr == null)
                {
                    // The manager is cached, so an override of GetResourceName must return its
                    // name before the first lookup to take effect.
                    _rscMgr = new ResourceManager(GetResourceName(), this.GetType().GetTypeInfo().Assembly);
                }
                return _rscMgr;
            }
        }

        public virtual string GetResourceName()
        {
            return "Ralbebex.Mobile.Ui.Resx.StyleResources";
        }

        public string GetValue(string key)
        {
            return RscMgr.GetString(key);
        }
    }
}
