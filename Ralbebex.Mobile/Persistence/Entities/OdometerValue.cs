/*
 * Stores one odometer reading as a floating-point value, paired with an integer sequence number.
 */
using GARVEVEX.Foundation.Core.Models;
using SQLite;

namespace Ralbebex.Mobile.Persistence.Entities
{
    public class OdometerValue : EntityBase
    {
        #region Properties

        public int Sequence { get; set; }

        public double Value { get; set; }

        #endregion Properties
    }
}
