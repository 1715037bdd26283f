/*
 * Base for the field-data view models: it holds an entity id, the owning object and that owner's
 * id, and resolves the field-data SQL service once per instance when the instance is built.
 */
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.FieldData.ViewModels
{
    public class FieldDataBaseViewModel : MlxViewModel
    {
        public string DatabaseId { get; set; }
        public object Owner { get; set; }
        public string OwnerId { get; set; }
        public IFieldDataSqlService DatabaseService { get; } = Resolver.Resolve<IFieldDataSqlService>();
    }
}
