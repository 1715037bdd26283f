using GARVEVEX.Foundation.Core.Services;
using Ralbebex.Mobile.Persistence.Dvir.Interfaces;
using System.Collections.Generic;
using System;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Persistence.Dvir.Services
{
    /// <summary>
    /// Deriva de SQLiteDatabaseService e implementa a interface de manipulação do banco de dados para os modelos do módulo DVIR.
    /// </summary>
    public class DvirDatabaseService : SQLiteDatabaseService, IDvirDatabaseService
    {
        /// <summary>
        /// Null is passed to the base constructor; what that argument means is up to
        /// SQLiteDatabaseService.
        /// </summary>
        public DvirDatabaseService() : base(null)
        {
        }

        /// <summary>
        /// Executa uma consulta do tipo scalar e retorna o inteiro que é o resultado da consulta
        /// </summary>
        /// <param name="command">SQL do tipo scalar</param>
        /// <returns>O resultado da consulta com SQL scalar</returns>
        public int ExecuteScalar(string command)
        {
            // The result is read as a whole number, so the query should return a single
            // integer-compatible value.
            return base.ExecuteScalar<int>(command);
        }

        /// <summary>
        /// Devolve a lista de tabelas disponveis no banco de dados do módulo DVIR.
        /// </summary>
        public override List<Type> GetTables()
        {
            // A new list is built on each call, so a caller that changes it does not affect later
            // calls. ReviewableInspectionPoint is listed here as a table of its own, next to
            // InspectionPoint.
            return new List<Type>
            {
                typeof(LastInspectionRecord),
                typeof(InspectionRecord),
                typeof(ReviewableRecord),
                typeof(InspectionForm),
                typeof(Zone),
                typeof(InspectionPoint),
                typeof(ReviewableInspectionPoint)
            };
        }
    }
}
