using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;


/*
 This class is a "hash collection", which translates to a Dictionary in C#.
 Dictionary<string, HashSet<item>>
 For an item that requires the experience of being checked only once prior to submitting the PalletLoadTransaction,
 this class will store all other item containers that share the same purpose As well As item number. This class only stores items for PURPOSE_DELIVER and
 PURPOSE_PICKUP. 
 The Dictionary associates a key = ItemKey + " " + PurposeId for a given CheckItem (either Pickup or Deliver).
 So, for any given CheckItem with a determined ItemId and Key Type, if another CheckItem shares the ItemId (item number)
 and one of the two purposes checked above, the item will be moved to the other's HashSet.
 If the item "isn't alone", i.e the firt one, a new dictionary entry will be created, and a HashSet will be used
 to store the item, along with another one if a "matching" item is added to the Dictionary and thus stored
 in that HashSet.
 Additionally, we add the key/value pair to the list of all MuliItemItem containers "checkList" in DeliveryCheckViewModel so when we 
 submit the PDTs(PalletLoadTranaction) BuildItems() in the DCHV will check to see if the item is serviced by one of multiple "matched" items. That will instruct WorkFlowService(aka its WorkflowMessage object) to do PDTs logic for agruments received.
 */
namespace Ralbebex.Mobile.Routing.Helpers
{
    /// <summary>
    /// Groups items whose purpose has ReceiveMultiQtyOnceEnabled by ItemKey and PurposeId. Items in
    /// one group are counted together once.
    /// </summary>
    public class MultiItemReconcileItemMap : Dictionary<string, HashSet<Item>>    // item => ItemKey + " " + PurposeId
    {
        // AddItem() will return true if the "item" was a member of a "MultiItem Reconciling" purpose and has been 
        // added to the HashSet collection for the given item number and purpose
        public Boolean AddItem(Item item)
        {
            Boolean addedItem = false;
            SyncResponsePurpose purposeObj = PurposeMap.GetById(item.PurposeId);
            if(purposeObj != null)
            {
                if (purposeObj.ReceiveMultiQtyOnceEnabled)
                {
                    string key = BuildKey(item);
                    HashSet<Item> items;
                    items = TryGetValue(key, out items) ? items : null;
                    if (items == null)
                    {
                        items = new HashSet<Item>();
                        Add(key, items);
                    }

                    if (items != null)
                    {
                        items.Add(item);
                        addedItem = true;
                    }
                }
            }

            return addedItem;
        }

        public HashSet<Item> Lookup(Item item)
        {
            HashSet<Item> multiItems = null;
            if (TryGetValue(BuildKey(item), out multiItems) == false)
            {
                return null;
            }

            return multiItems;
        }

        /// <summary>
        /// Returns every grouped item for the checked items. One item can appear more than once
        /// when two checked items share a key.
        /// </summary>
        public List<Item> Lookup(List<Item> checkedItems)
        {
            List<Item> multiItems = new List<Item>();
            if(Count > 0)
            {
                checkedItems.ForEach(item =>
                {

                    HashSet<Item> items = Lookup(item);
                    if(items != null)
                    {
                        multiItems.AddRange(items);
                    }
                });
            }

            return multiItems;
        }

        /// <summary>
        /// Example: ItemKey "A1" with PurposeId "2" gives "A1 2".
        /// </summary>
        public string BuildKey(Item item)
        {
            return item.ItemKey + " " + item.PurposeId;
        }
    }
}
