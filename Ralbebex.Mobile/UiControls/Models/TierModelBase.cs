/*
 * Base for list tier models that orders tiers by comparing their TierId strings.
 */
using System;
using Ralbebex.Mobile.Core.ViewModels;

namespace Ralbebex.Mobile.UiControls.Models
{
    public abstract class TierModelBase : XPropertyChangedBase, IComparable
    {
        public abstract string TierId { get; }


        public virtual object DataObj => null;

        public virtual int CompareTo(object obj)
        {
            var other = obj as TierModelBase;
            // A null argument, or any argument that is not a TierModelBase, throws instead of
            // being compared.
            if (other is null)
            {
                throw new ArgumentException();
            }
            return String.Compare(TierId, other.TierId);
        }
    }
}
