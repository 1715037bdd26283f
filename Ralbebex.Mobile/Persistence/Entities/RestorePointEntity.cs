/*
 * Persists a single restore point identifier string as one row of its table.
 */
using GARVEVEX.Foundation.Core.Models;
using SQLite;

namespace Ralbebex.Mobile.Persistence.Entities
{
    public class RestorePointEntity : EntityBase
    {
        #region Properties
        public string RestorePointId { get; set; }
        #endregion
    }
}
