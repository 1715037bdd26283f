/*
 * Declares the read-write string Id that implementing model types expose.
 */
namespace Ralbebex.Mobile.Dvir.Model.Interfaces
{
    public interface IModelBase
    {
        string Id { get; set; }
    }
}
