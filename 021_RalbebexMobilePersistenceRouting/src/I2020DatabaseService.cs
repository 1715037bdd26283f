using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Persistence.Routing.Services
{
  /// <summary>
  /// The store of the 2020-mode admin and route tables (T2020DatabaseService).
  /// </summary>
  public interface I2020DatabaseService : IDatabaseService
  {
  }
}
