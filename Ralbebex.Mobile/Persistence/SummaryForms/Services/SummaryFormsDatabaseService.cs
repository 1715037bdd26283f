/*
 * Declares the SQLite database for summary forms: GetTables returns the four entity types whose
 * tables hold forms, loops, fields and styles, and the constructor only passes a null value to the
 * base service.
 */
using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Services;
using Ralbebex.Mobile.Persistence.SummaryForms.Entities;

namespace Ralbebex.Mobile.Persistence.SummaryForms.Services
{
    public class SummaryFormsDatabaseService : SQLiteDatabaseService, ISummaryFormsDatabaseService
    {
        public SummaryFormsDatabaseService() : base((string)null)
        {
        }

        public override List<Type> GetTables()
        {
            return new List<Type>()
            {
                typeof(SummaryForm),
                typeof(SummaryLoop),
                typeof(SummaryField),
                typeof(SummaryFieldStyle)
            };
        }
    }
}
