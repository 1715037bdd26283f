/*
 * Turns a flat set of countries into alphabetical groups for a grouped list. Countries are sorted
 * by name and grouped by index name, and each group is wrapped in a GroupObservableCollection
 * keyed by that index name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralbebex.Mobile.Ui.Entities;
using Ralbebex.Mobile.Ui.Helpers;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class CountryListViewModel : MlxViewModel
	{

        /// <summary>
        /// Countries to be displayed in alphabetical groups
        /// </summary>
        public ObservableCollection<GroupObservableCollection<string, CountryInfo>> Countries { get; set; }

        public CountryListViewModel(IEnumerable<CountryInfo> countries)
        {
            LoadCountries(countries);
        }

        private void LoadCountries(IEnumerable<CountryInfo> countries)
        {
            // GroupBy keeps the order of first appearance, so the groups follow the sorted names
            // and each group's countries stay sorted.
            var countryGroups = countries
                .OrderBy(country => country.CountryName)
                .GroupBy(country => country.IndexName)
                .Select(countryGroup => new GroupObservableCollection<string, CountryInfo>(countryGroup.Key, countryGroup));

            Countries = new ObservableCollection<GroupObservableCollection<string, CountryInfo>>(countryGroups);
        }
    }

}
