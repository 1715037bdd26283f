namespace GARVEVEX.Foundation.Core.Interfaces
{
    public interface IEntityBase
    {
        string Id { get; set; }
    }
}
