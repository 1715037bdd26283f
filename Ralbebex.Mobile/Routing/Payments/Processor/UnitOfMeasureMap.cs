/*
 * Keeps a running count per unit-of-measure code. SetMap adds each entry's Qty to whatever that
 * code already holds and skips null entries and blank codes. Lookup returns 0 for a code never
 * seen, and the counts persist across SetMap calls until Clear.
 */
namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    using System.Collections.Generic;
    using Model.Models.Payments;

    public class UnitOfMeasureMap
    {
        private Dictionary<string, int> map = new Dictionary<string, int>();
        
        public void Clear()
        {
            this.map.Clear();
        }

        public int Lookup(string code)
        {
            int total;
            if (!this.map.TryGetValue(code, out total))
            {
                return 0;
            }

            return total;
        }

        public void SetMap(UnitOfMeasureQtys uomQtys)
        {
            if (uomQtys != null && uomQtys.HasData)
            {
                foreach (UnitOfMeasureQty uof in uomQtys.List)
                {
                    if (string.IsNullOrEmpty(uof?.Code))
                    {
                        continue;
                    }

                    // Two entries for code X with Qty 3 and 2 leave X at 5.
                    int count = uof.Qty;
                    if (this.map.ContainsKey(uof.Code))
                    {
                        count += this.map[uof.Code];
                    }

                    this.map[uof.Code] = count;
                }
            }
        }
    }
}
