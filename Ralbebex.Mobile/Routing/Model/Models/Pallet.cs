/*
 * Models pallets read from XML and their state on a route. Pallets keeps the list plus a map by
 * pallet id that Initialize builds while assigning database ids, so GetPallet and PalletIsBroken
 * find nothing until Initialize has run. Pallet carries the XML attributes, barcodes and contained
 * items, plus state kept only in storage: when and where it was broken, whether it was serviced,
 * reconcile flags and per-stop item counts. PalletSurrogate presents a pallet as an Item on a
 * stop, rolling up its child items' statuses and mirroring its own status into the pallet's
 * IsServiced flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Enums;
using SQLite;
using System.Xml.Serialization;
using Ralbebex.Mobile.Routing.Model.Enums;
using Newtonsoft.Json;
using Ralbebex.Mobile.Routing.Model.Actions;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Pallets
    {
        [XmlElement("Pallet", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Pallet> PalletList { get; set; }

        /// <summary>
        /// Private, so XmlSerializer skips it. It stays null until Initialize runs on a non-empty
        /// list.
        /// </summary>
        private Dictionary<string, Pallet> PalletMap { get; set; }

        public bool HasPallets
        {
            get { return PalletList != null && PalletList.Any(); }
        }

        /// <summary>
        /// Returns null for a null id, an unknown id, or any call made before Initialize has built
        /// the map.
        /// </summary>
        public Pallet GetPallet(string palletId)
        {
            if (palletId != null && PalletMap != null)
            {
                Pallet pallet = null;
                if (PalletMap.TryGetValue(palletId, out pallet))
                {
                    return pallet;
                }
            }
            return null;
        }

        public bool PalletIsBroken( string palletId )
        {
            Pallet p = GetPallet( palletId );
            return p != null && p.IsBroken;
        }


        /// <summary>
        /// With duplicate PalletIds every pallet still gets database ids, but only the first is
        /// mapped, so GetPallet returns that one. An empty or missing list leaves the map null.
        /// </summary>
        public void Initialize(string ownerId)
        {
            if (HasPallets)
            {
                PalletMap = new Dictionary<string, Pallet>();
                PalletList.ForEach(pallet =>
                {
                    pallet.InitializeDbIds(ownerId);
                    if (!PalletMap.ContainsKey(pallet.PalletId))
                    {
                        PalletMap.Add(pallet.PalletId, pallet);
                    }
                });
            }
        }

        /// <summary>
        /// Returns null when src is null or has no pallets; otherwise each pallet is copied through
        /// ClonePallet.
        /// </summary>
        public static Pallets ClonePallets(Pallets src, string ownerId)
        {
            Pallets pallets = null;

            if (src != null && src.HasPallets)
            {
                pallets = new Pallets();
                pallets.PalletList = new List<Pallet>();
                src.PalletList.ForEach(p =>
                {
                    Pallet pallet = p.ClonePallet();
                    pallets.PalletList.Add(pallet);
                });
            }

            return pallets;
        }
    }

    public class Pallet : OwnedEntityBase, IComparable
    {
        [XmlAttribute("Id")]
        public string PalletId { get; set; }

        [XmlAttribute]
        public string PalletKey { get; set; }

        [XmlAttribute]
        public string PurposeId { get; set; }

        [XmlAttribute("Desc")]
        public string Description { get; set; }

        [XmlAttribute]
        public PalletBreakType BreakType { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public Barcodes Barcodes { get; set; }

        [XmlElement("PalletItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public List<PalletItem> PalletItems { get; set; }

        [XmlIgnore]
        public DateTime BrokenDateTime { get; set; }
        [XmlIgnore]
        public string BrokenOnStopId { get; set; }

        [XmlIgnore]
        public bool IsServiced { get; set; }

        [XmlIgnore]
        public string JobName { get; set; }

        /// <summary>
        /// Not stored by SQLite itself; StopItemCountMapAsCsl carries it as a string.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public StringCountMap StopItemCountMap { get; set; }

        /// <summary>
        /// The getter gives an empty string when there is no map, otherwise the map's ToCsl form.
        /// The setter always builds a new StringCountMap from the string.
        /// </summary>
        [XmlIgnore]
        public string StopItemCountMapAsCsl
        {
            get => StopItemCountMap == null ? "" : StopItemCountMap.ToCsl();
            set => StopItemCountMap = new StringCountMap(value);
        }

        [XmlIgnore]
        public bool ClosedDuringDepartReconcile { get; set; }

        [XmlIgnore]
        public bool ArriveReconcileComplete { get; set; }

        [XmlIgnore]
        public bool? CanBeReconciled { get; set; }

        /// <summary>
        /// A pallet counts as broken once BrokenDateTime passes IsValidDateTime.
        /// </summary>
        public bool IsBroken
        {
            get
            {
                return BrokenDateTime.IsValidDateTime();
            }
        }

        public bool HasPalletItems
        {
            get { return PalletItems != null && PalletItems.Any(); }
        }

        public bool HasBarcodes
        {
            get { return Barcodes != null ? Barcodes.HasBarcodes : false; }
        }

        /// <summary>
        /// The base initialisation runs first, then barcodes and pallet items receive this pallet's
        /// Id as their owner.
        /// </summary>
        public override void InitializeDbIds( string ownerId )
        {
            base.InitializeDbIds( ownerId );
            if (HasBarcodes)
            {
                Barcodes.InitializeDbIds(Id);
                
            }
            if (HasPalletItems) PalletItems.ForEach(obj => obj.InitializeDbIds(Id));
        }

        /// <summary>
        /// Copies the id, purpose, description and broken state, so a clone of a broken pallet is
        /// still broken. Pallet items are copied one by one, and barcodes go through
        /// Barcodes.CloneBarcodes with the new pallet's Id.
        /// </summary>
        public Pallet ClonePallet()
        {
            Pallet src = this;
            Pallet p = new Pallet
            {
                PalletId = src.PalletId,
                PurposeId = src.PurposeId,
                Description = src.Description,
                BrokenDateTime = src.BrokenDateTime,
                BrokenOnStopId = src.BrokenOnStopId,
                PalletItems = PalletItem.ClonePalletItems(src.PalletItems),
            };
            p.Barcodes = Barcodes.CloneBarcodes(src.Barcodes, p.Id);

            return p;
        }

        /// <summary>
        /// Orders by PalletId; returns -1 for anything that is not a Pallet.
        /// </summary>
        public int CompareTo(object obj)
        {
            Pallet p = obj as Pallet;
            if(p != null)
            {
                return PalletId.CompareTo(p.PalletId);
            }
            return -1;
        }
    }

    public class PalletItem : OwnedEntityBase, IComparable
    {
        [XmlAttribute]
        public string JobId { get; set; }

        [XmlAttribute]
        public string ItemId { get; set; }

        [XmlAttribute(DataType = "int")]
        public int Pcs { get; set; }

        public PalletItem ClonePalletItem()
        {
            PalletItem palletItem = new PalletItem
            {
                JobId = this.JobId, 
                ItemId = this.ItemId, 
                Pcs = this.Pcs
            };

            return palletItem;
        }


        /// <summary>
        /// Null in gives null out. Otherwise it returns a new list of new PalletItem objects with
        /// the same JobId, ItemId and Pcs.
        /// </summary>
        public static List<PalletItem> ClonePalletItems(List<PalletItem> src)
        {
            List<PalletItem> piList = null;
            if (src != null)
            {
                piList = new List<PalletItem>();
                src.ForEach(pi =>
                {
                    piList.Add(pi.ClonePalletItem());
                });
            }
            return piList;
        }

        /// <summary>
        /// Orders by JobId, then ItemId, then Pcs; returns -1 for anything that is not a
        /// PalletItem.
        /// </summary>
        public int CompareTo(object obj)
        {
            PalletItem p = obj as PalletItem;
            if(p != null)
            {
                int result = string.Compare(JobId, p.JobId);
                if (result == 0)
                {
                    result = string.Compare(ItemId, p.ItemId);
                }
                if(result == 0)
                {
                    result = Pcs.CompareTo(p.Pcs);
                }
                return result;
            }
            return -1;
        }
    }

    public class PalletInfo : OwnedEntityBase, IComparable
    {
        public string PalletId { get; set; }

        public int Pcs { get; set; }

        public bool ServicedOnPallet { get; set; }

        /// <summary>
        /// Orders by PalletId, then by Pcs; returns -1 for anything that is not a PalletInfo.
        /// </summary>
        public int CompareTo(object obj)
        {
            PalletInfo p = obj as PalletInfo;
            if (p != null)
            {
                int result = string.Compare(PalletId, p.PalletId);
                if (result == 0)
                {
                    result = Pcs.CompareTo(p.Pcs);
                }
                return result;
            }
            return -1;
        }

        /// <summary>
        /// Returns null for null input; the copy takes ownerId instead of the source's owner.
        /// </summary>
        public static PalletInfo ClonePalletInfo( PalletInfo pi, string ownerId )
        {
            if(pi == null)
            {
                return null;
            }
            return new PalletInfo
            {
                PalletId = pi.PalletId,
                Pcs = pi.Pcs,
                ServicedOnPallet = pi.ServicedOnPallet,
                OwnerId = ownerId
            };
        }
    }

    public class PalletSurrogate : Item
    {
        public string OwnerId { get; set; }

        [Ignore]
        [XmlIgnore]
        public override RoutingStatus Status
        {
            get => base.Status;

            // Setting COMPLETE or EXCEPTION marks the linked pallet serviced, and any other status
            // clears the flag. Surrogates built for reconciling leave the pallet untouched.
            set
            {
                base.Status = value;

                if (Pallet != null && !IsForReconcile)
                {
                    Pallet.IsServiced = (value == RoutingStatus.COMPLETE) || (value == RoutingStatus.EXCEPTION);
                }
            }
        }

        /// <summary>
        /// The children decide the status. Any child that is neither COMPLETE nor EXCEPTION makes
        /// it PENDING; otherwise it is COMPLETE if at least one child completed and EXCEPTION if
        /// none did. So COMPLETE, EXCEPTION gives COMPLETE; EXCEPTION, EXCEPTION gives EXCEPTION;
        /// COMPLETE, PENDING gives PENDING. A null list gives PENDING, but an empty list gives
        /// EXCEPTION.
        /// </summary>
        public RoutingStatus RollupStatus
        {
            get
            {
                if (Items == null)
                {
                    return RoutingStatus.PENDING;
                }
                bool hasComplete = false;
                foreach (Item item in Items)
                {
                    switch (item.Status)
                    {
                        case RoutingStatus.COMPLETE:
                            hasComplete = true;
                            break;

                        case RoutingStatus.PENDING:
                        default:
                            return RoutingStatus.PENDING;

                        case RoutingStatus.EXCEPTION:
                            break;
                    }
                }

                if (!hasComplete)
                {
                    return RoutingStatus.EXCEPTION;
                }

                return RoutingStatus.COMPLETE;
            }
        }

        [XmlIgnore]
        public bool IsForReconcile
        {
            // Any ReconcileType other than NONE marks this as a reconcile surrogate.
            get { return ReconcileType != ReconcileType.NONE; }
        }

        [XmlIgnore]
        public ReconcileType ReconcileType { get; set; }

        [Ignore]
        public Pallet Pallet { get; set; }

        [Ignore]
        public List<Item> Items { get; set; }

        public string PalletId
        {
            get
            {
                return Pallet?.PalletId;
            }
        }

        public PalletSurrogate()
        {
        }

        /// <summary>
        /// Copies the pallet's identity into the Item fields, using PalletKey as both key and name.
        /// It shares the pallet's Barcodes object and starts with an empty Items list.
        /// </summary>
        public PalletSurrogate(Pallet pallet)
            : base()
        {
            Pallet = pallet;
            ItemId = pallet.PalletId;
            ItemKey = pallet.PalletKey;
            ItemName = pallet.PalletKey;
            Desc = pallet.Description;
            PurposeId = pallet.PurposeId;
            Barcodes = pallet.Barcodes;
            Items = new List<Item>();
        }

        /// <summary>
        /// Dependencies are set before OwnerId, and the surrogate is owned by the stop rather than
        /// by a job.
        /// </summary>
        public void Initialize(Stop stop)
        {
            SetDependencies(stop);
            OwnerId = stop.Id;
        }

        /// <summary>
        /// After the base wiring, ParentJob and JobId are cleared so the surrogate is attached to
        /// no job.
        /// </summary>
        public override void SetDependencies(Job parent)
        {
            base.SetDependencies(parent);
            ParentJob = null;
            JobId = null;
        }

        /// <summary>
        /// Does nothing when Items is null; otherwise runs action on each child in list order.
        /// </summary>
        public void ForEachItem( ItemAction action )
        {
            if (Items != null)
            {
                Items.ForEach( i =>
                {
                    action.Invoke( i );
                } );
            }
        }
    }
}
