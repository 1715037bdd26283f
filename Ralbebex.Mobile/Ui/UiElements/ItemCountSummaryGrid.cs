using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Ui.UiElements;
using Xamarin.Forms;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Core;

namespace Ralbebex.Mobile.Ui.UiElements
{
    /// <summary>
    /// Displays a summary grid with counts of items by purpose and count of items per job.
    /// </summary>
    public class ItemCountSummaryGrid : DetailGrid
    {
        protected const int MaxStopNameChars = 24;

        /// <summary>
        /// These counts are never cleared, so calling BuildGrid twice on one instance adds to the
        /// same totals and appends the sections again.
        /// </summary>
        private CountMap<string> PurposeCountMap { get; } = new CountMap<string>();
        private CountMap<Job> JobCountMap { get; } = new CountMap<Job>();

        public ItemCountSummaryGrid(double textSize)
        {
            TextSize = textSize;
        }

        /// <summary>
        /// Builds a summary grid from a given list of items.
        /// </summary>
        public bool BuildGrid(List<Item> itemList)
        {
            if (itemList == null)
            {
                return false;
            }

            CountItems(itemList);
            return AddDataRows();
        }

        /// <summary>
        /// Builds a summary grid from a given list of items. Items are counted by purpose, and then counted again 
        /// by job.
        /// If the job is empty it is added to the JobCountMap, and is displayed even if it has no items.
        /// </summary>
        public bool BuildGrid(List<Job> jobList)
        {
            if (jobList == null)
            {
                return false;
            }

            // Jobs that are not empty are counted through their items. An item whose ParentJob is
            // some other job is counted under that job.
            jobList.Where(job => !job.IsEmpty)
                .ForEach(job => CountItems(job.Items));

            // Empty jobs are still listed. Their count is the number of IsAdded items, or 0 when
            // HasItems is false.
            jobList.Where(job => job.IsEmpty)
                .ForEach(j =>
                    JobCountMap.Add(j, j.HasItems ? j.Items.Count(i => i.IsAdded) : 0));

            return AddDataRows();
        }

        /// <summary>
        /// Counts the given items by purpose and by job.
        /// </summary>
        protected void CountItems(List<Item> itemList)
        {
            itemList.ForEach(item =>
            {
                // PalletSurrogate entries are never counted. An item missing a PurposeId or a
                // ParentJob is left out of that map only.
                if (!(item is PalletSurrogate))
                {
                    if (item.PurposeId != null)
                    {
                        PurposeCountMap.Increment(item.PurposeId);
                    }
                    if (item.ParentJob != null)
                    {
                        JobCountMap.Increment(item.ParentJob);
                    }
                }
            });
        }

        /// <summary>
        /// Adds the purpose counts and the job counts to the grid, if anything was counted.
        /// </summary>
        protected bool AddDataRows()
        {
            // When both maps are empty, nothing is added, not even headers, and false is returned.
            bool displayData = PurposeCountMap.Count > 0 || JobCountMap.Count > 0;
            if (displayData)
            {
                DataLocalizationFilter = null;
                AddPurposeCounts(PurposeCountMap);
                AddJobCounts(JobCountMap);
            }
            return displayData;
        }

        /// <summary>
        /// Creates the header and data rows which account for the given count map.
        /// </summary>
        /// <param name="purposeCountMap"></param>
        private void AddPurposeCounts(CountMap<string> purposeCountMap)
        {
            SetAutomationId(AddHeaderRow("ItemCountSummary_PurposeLabel", 
                "ItemCountSummary_ItemCountLabel"), 
                "Detail_Purposes_Heading", 
                "Detail_Purposes_ItemCount_Heading");

            List<CountInfo> purposeInfoList = new List<CountInfo>();
            purposeCountMap.Keys.ForEach(purposeId =>
            {
                var purposeName = Ralbebex.Mobile.Core.Util.PurposeMap.GetName(purposeId);
                purposeInfoList.Add(new CountInfo(purposeName, purposeCountMap.GetCount(purposeId)));
            });

            AddCountsToDetailGrid(purposeInfoList, "Detail_Purposes_Purpose_PurposeName");
        }

        /// <summary>
        /// Creates the header and data rows which account for the given count map.
        /// </summary>
        /// <param name="jobCountMap"></param>
        private void AddJobCounts(CountMap<Job> jobCountMap)
        {
            SetAutomationId(AddHeaderRow("ItemCountSummary_JobLabel", 
                "ItemCountSummary_ItemCountLabel"), 
                "Detail_Jobs_Heading", 
                "Detail_Jobs_ItemCount_Heading");

            List<CountInfo> jobInfoList = new List<CountInfo>();
            jobCountMap.Keys.ForEach(job =>
            {
                jobInfoList.Add(new CountInfo(job.JobName, jobCountMap.GetCount(job)));
            });

            AddCountsToDetailGrid(jobInfoList, "Detail_Jobs_Job_JobName");
        }

        /// <summary>
        /// Builds the detail grid based on the provided count info list. Sorts the names alphabetically.
        /// </summary>
        /// <param name="countInfoList">The names and counts to add</param>
        /// <param name="id">Automation identifier for the name column</param>
        private void AddCountsToDetailGrid(List<CountInfo> countInfoList, string id)
        {
            // string.CompareTo uses the current culture, so the row order can differ between
            // device languages.
            countInfoList.Sort((a, b) => a.Name.CompareTo(b.Name));
            string countId = $"{id}_Count";
            foreach (CountInfo countInfo in countInfoList)
            {
                SetAutomationId(AddDataRow(countInfo.Name, countInfo.Count.ToString()), id, countId);

                // The count is in column 1 of the row just added, at index RowCount - 1.
                var lbl = GetLabelAt(1, RowCount - 1);
                if (lbl != null)
                {
                    lbl.HorizontalOptions = LayoutOptions.CenterAndExpand;
                }
            }
        }

        protected void AddItemsNotOnStop(PalletSurrogate ps)
        {
            List<CountInfo> stopInfoList = new List<CountInfo>();
            string parentStopId = ps.ParentStop.StopId;

            var map = ps.Pallet.StopItemCountMap;
            // A map with a single entry never produces an other-stops section.
            if (map != null && map.Count > 1)
            {
                var stops = ps.ParentStop.ParentTrip.Stops;
                map.Keys.ForEach(stopId =>
                {
                    if (stopId != parentStopId)
                    {
                        // Show a limited number of characters of the stop name.
                        var stop = stops.Find(s => s.StopId == stopId);
                        // Stop ids that are not found among the trip's stops are skipped.
                        if (stop != null)
                        {
                            var stopName = stop.StopName;
                            if (stopName.Length > MaxStopNameChars)
                            {
                                // A 30-character name becomes its first 24 characters plus "...",
                                // which is 27 characters in all.
                                stopName = stopName.Substring(0, MaxStopNameChars) + "...";
                            }

                            stopInfoList.Add(new CountInfo(stopName, map[stopId]));
                        }
                    }
                });
            }

            // The header is added only when at least one other stop was found, so a pallet without
            // other stops shows no empty section.
            if (stopInfoList.Count > 0)
            {
                SetAutomationId(AddHeaderRow("ItemCountSummary_OtherStopsLabel", 
                    "ItemCountSummary_ItemCountLabel"), 
                    "Detail_OtherStops_Heading", 
                    "Detail_OtherStops_ItemCounts_Heading");

                AddCountsToDetailGrid(stopInfoList, "Detail_OtherStops_Stop_StopName");
            }
        }
        public bool BuildGrid(PalletSurrogate palletSurrogate)
        {
            // The other-stops section comes after the purpose and job sections. The return value
            // reflects only the item counts, not whether other-stop rows were added.
            bool addedItem = BuildGrid(palletSurrogate.Items);
            AddItemsNotOnStop(palletSurrogate);
            return addedItem;
        }
        public class CountInfo
        {
            public CountInfo(string name, int count)
            {
                Name = name;
                Count = count;
            }

            public string Name { get; set; }
            public int Count { get; set; }
        }
    }
}
