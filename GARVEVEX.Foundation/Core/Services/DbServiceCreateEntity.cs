namespace GARVEVEX.Foundation.Core.Services
{
    /// <summary>
    /// Makes the entity that GetOrInsert stores when the query finds none.
    /// </summary>
    public delegate T DbServiceCreateEntity<T>();
}
