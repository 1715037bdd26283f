/*
 * Declares grouping of stops into a cart: test a single stop or a list for suitability, create or
 * dismiss the group, and read whether one exists.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;
namespace Ralbebex.Mobile.Ui.Helpers
{
    public  interface ICartUtil
    {
        void CreateGroup(List<Stop> stops);
        void DismissGroup();
        bool OkToCreateGroup(List<Stop> stops);
        bool IsGroupCreated { get; }
        bool IsSuitableForCartGroup(Stop stop);

    }
}
