/*
 * Defines the main SQLite database by listing the entity types the base service manages, passing
 * null to the base constructor.
 */
using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Geolocation.Models;
using Ralbebex.Mobile.Persistence.Entities;

namespace Ralbebex.Mobile.Persistence.Services
{
    public class DatabaseService : SQLiteDatabaseService
    {
        public DatabaseService() : base(null)
        {
        }

        public override List<Type> GetTables()
        {
            // A persisted entity type for this database belongs in this list; ImageServerMedia is
            // listed by its own separate service instead.
            return new List<Type> {
                typeof (PositionEntity),
                typeof (VersionEntity),
                typeof (MessageQueueEntity),
                typeof (OdometerValue),
                typeof (BarcodeAuditEntity),
                typeof (TextMessageEntity),
                typeof (CustomerSignatureEntity),
                typeof (RestorePointEntity),
                typeof (LoggedDriverEntity),
                typeof (SsoAuthTicketEntity),
            };
        }
    }
}
