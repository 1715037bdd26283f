using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Persistence.Routing.Services
{
  /// <summary>
  /// The store of the route model tables (RoutingDatabaseService).
  /// </summary>
  public interface IRoutingDatabaseService : IDatabaseService
  {
  }
}
