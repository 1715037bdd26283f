/*
 * Builds the list of contacts at the current stop who can authorize work, with the actions each
 * one may start. CheckForKeptOpenStop can swap Stop to a blocked stop, so it belongs before
 * LoadSigners. LoadSigners keeps contacts that have at least one resolvable authorization code.
 * Once a signee is active, it locks out every other contact. It then sorts the list by last and
 * first name and decides whether Done is shown. GetCodeStatus derives the pickup, deliver and
 * other flags from the stop's jobs and pending items.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Xamarin.Forms.Internals;

using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;

using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.ViewModels;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Util;

using Ralbebex.Mobile.Routing.Model.Actions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;

using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Helpers;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    [Preserve(AllMembers = true)]
    public class AuthSignersViewModel : MlxViewModel
    {
        /// <summary>
        /// True once the stop has a Contact signee; LoadSigners sets it.
        /// </summary>
        public bool StopInProgress { get; private set; }
        public List<AuthSignersListItem> Signers { get; set; }
        public AuthSignersListItem SelectedSigner { get; set; }
        /// <summary>
        /// With no selection, a null contact is passed to AuthSignerContactName.
        /// </summary>
        public string SelectedSignerName { get { return StopUtil.AuthSignerContactName(SelectedSigner?.Contact); } }

#region visibility

        public bool IsSignerDetailsVisible { get { return SelectedSigner != null; } }
        /// <summary>
        /// Comparing with true makes a null selection read as false.
        /// </summary>
        public bool IsEnterPasswordVisible { get { return SelectedSigner?.AllowEnterPassword == true; } }
        public bool IsStartVisible { get { return SelectedSigner?.AllowStart == true; } }

        public bool IsDoneVisible { get; private set; }

        /// <summary>
        /// Null Signers reads as false, because a null count compared with 0 is false.
        /// </summary>
        public bool HasSigners { get { return Signers?.Count > 0; } }       

#endregion // visibility

        /// <summary>
        /// Performs the actual underlying Load operation.
        /// </summary>
        public void LoadSigners()
        {
            // A signee that is not a Contact counts as no active contact.
            var activeContactId = (Stop.Signee as Contact)?.ContactId;
            StopInProgress = (activeContactId != null);

            var (enablePickup, enableDeliver, enableOther) = GetCodeStatus();

            Signers = new List<AuthSignersListItem>();
            Stop.Contacts?.ContactList?.ForEach(contact =>
            {
                var codes = GetContactCodes(contact);
                // Contacts without codes are left out, so an active signee with no codes is not
                // selected.
                if (codes.Any())
                {
                    var isActive = activeContactId == contact.ContactId;
                    // Example: while signee B is active, contacts A and C get every code flag
                    // false and DisableActions true, and B keeps the stop-wide flags and becomes
                    // SelectedSigner.
                    var disableAuthorization = StopInProgress && !isActive;
                    var listItem = new AuthSignersListItem(contact, codes)
                    {
                        EnableCodePickup = enablePickup && !disableAuthorization,
                        EnableCodeDeliver = enableDeliver && !disableAuthorization,
                        EnableCodeOther = enableOther && !disableAuthorization,
                        DisableActions = disableAuthorization,
                        IsActive = isActive
                    };
                    if (isActive)
                    {
                        SelectedSigner = listItem;
                    }
                    Signers.Add(listItem);
                }
            });
            if (Signers.Count > 1)
            {
                Signers.Sort(SortSigners);
            }
            // Done shows when the stop is kept open for another stop, when there are no signers,
            // or when the stop is Accepted.
            IsDoneVisible = !string.IsNullOrEmpty(Stop.KeepOpenSourceStopDbId) || !HasSigners || Stop.Status == RoutingStatus.Accepted;
            OnPropertyChanged("IsDoneVisible");
        }

        private int SortSigners(AuthSignersListItem a, AuthSignersListItem b)
        {
            // string.Compare orders a null name before any non-null one; ties on last name fall
            // back to first name.
            var sortVal = string.Compare(a.Contact.LastName, b.Contact.LastName);
            if (sortVal == 0)
            {
                sortVal = string.Compare(a.Contact.FirstName, b.Contact.FirstName);
            }
            return sortVal;
        }

        /// <summary>
        /// Determines whether or not to show action buttons (pickup/delivery) based
        /// on the type of items assigned to the current stop.
        /// </summary>
        /// <returns>The enable flags for pickup, deliver and other codes.</returns>
        private (bool enablePickup, bool enableDeliver, bool enableOther) GetCodeStatus()
        {
            // Pickup starts enabled when the stop has any empty job. The item loop below can only
            // switch flags on, never off.
            var enablePickup = Stop.HasJobs && Stop.Jobs.Any(j => j.IsEmpty);
            var enableDeliver = false;
            var enableOther = false;
            Stop.ForEachItem(new ItemAction(i =>
            {
                if (i.Status.IsPending())
                {
                    // Only pending items count, and a null or unmatched category leaves the flags
                    // unchanged.
                    var catId = PurposeMap.GetCategoryId(i.PurposeId);
                    if (catId != null)
                    {
                        switch (catId)
                        {
                            case "2": enablePickup = true; break;
                            case "3": enableOther = true; break;
                            case "9999": enablePickup = true; break;
                            case "1": enableDeliver = true; break;
                            default: break;
                        }
                    }
                }
            }));
            return (enablePickup, enableDeliver, enableOther);
        }
        
        public List<Item> PendingItems
        {
            get
            {
                // A new list is built on each read.
                var items = new List<Item>();
                Stop.ForEachItem(new ItemAction(i => {
                    if (i.Status.IsPending())
                    {
                        items.Add(i);
                    }
                }));
                return items;
            }
        }

        /// <summary>
        /// Check to see if this stop was kept open to authorize another stop.
        /// If so, we need to swap out the data and show the other stop first.
        /// To finish the sequence, the user will post from the other stop and we'll
        /// continue authorization with the blocked stop.
        /// </summary>
        public void CheckForKeptOpenStop()
        {
            if (Stop.AuthSignerKeptOpenStop != null)
            {
                // The link is cleared before the swap, so a second call leaves Stop alone.
                // Afterwards this view model and the route's selected stop both point to the
                // blocked stop.
                var blockedStop = Stop.AuthSignerKeptOpenStop;
                Stop.AuthSignerKeptOpenStop = null;
                Resolver.Resolve<IRoute>().SelectedStop = Stop = blockedStop;
            }
        }


        /// <summary>
        /// Gets all available AuthSigner codes for a given signer Contact.
        /// </summary>
        /// <returns>List&lt;System.String&gt; A list of Purposes for a given Contact.</returns>
        /// <param name="contact">The Contact record containing the codes</param>
        public List<string> GetContactCodes(Contact contact)
        {
            var codes = new List<string>();
            // Ids whose lookup or code conversion throws are skipped. A null AuthorizationIds
            // yields an empty list, and duplicate codes are kept.
            contact.AuthorizationIds?.ForEach((id) =>
            {
                try
                {
                    var pCat = PurposeMap.GetCategoryByCatId(id);
                    var code = pCat.Code.ToUpper();
                    codes.Add(code);
                }
                catch (Exception)
                {
                }

            });
            return codes;
        }


#region used by bindings

        /// <summary>
        /// Evaluated when the view model is constructed, so it holds the stop selected at that
        /// moment until replaced.
        /// </summary>
        public Stop Stop { get; set; } = Resolver.Resolve<IRoute>().SelectedStop;

        public string InfoLabelLeft { get { return Localization.FormatTime(Stop.ParentTrip.ParentRoute.RouteStartedTime, ResourceKeys.Common_TripStartTime); } }
        public string InfoLabelRight
        {
            get
            {
                var items = Stop.Items;
                // Formats the number of items with a finished status against the stop's total item
                // count.
                return Localization.Format(ResourceKeys.Common_ItemCountInfo, items.Count(i => i.HasFinishedStatus), items.Count);
            }
        }

#endregion  // used by bindings
    }
}
