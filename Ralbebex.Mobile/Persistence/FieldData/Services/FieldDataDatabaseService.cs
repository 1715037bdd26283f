/*
 * Extends a SQLite database service for field data and, through the GetTables override, reports
 * seven entity types, from forms and fields to images, values and form instances.
 */
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using GARVEVEX.Foundation.Core.Services;
using System;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Persistence.FieldData.Services
{
    public class FieldDataDatabaseService : SQLiteDatabaseService, IFieldDataDatabaseService
    {
        public FieldDataDatabaseService() : base()
        {
        }

        public override List<Type> GetTables()
        {
            // A fresh list is built on every call, so a caller that changes it does not affect
            // later calls.
            return new List<Type>()
            {
                typeof(FieldDataForm),
                typeof(FieldDataField),
                typeof(FieldDataImage),
                typeof(FieldDataValue),
                typeof(FollowUpField),
                typeof(FieldDataExtraValue),
                typeof(FieldDataFormInstance)
            };
        }
    }
}
