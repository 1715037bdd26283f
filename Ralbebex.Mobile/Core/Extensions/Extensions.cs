/*
 * Collects general extension methods: set operations that compare items by one string key, feature
 * tracking for an IAppCenterReporterService, a ranged index search and a Remove built on it, and
 * stripping of one control character from scanned barcodes. The set operations wrap LINQ's Except,
 * Union and Intersect with a private comparer. The tracking methods pull settings, configuration,
 * logging and platform services from Resolver on every call, and TrackAppMode funnels into
 * TrackFeature. The two-argument IndexOf searches the whole sequence, and Remove(IList, predicate)
 * deletes the first match it finds.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Scanning.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Enums;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Core.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// Keeps the items whose key, as returned by equalityProperty, matches no key in second; as
        /// with LINQ's Except, the results are distinct by key. Example: keys A, B, B, C except
        /// keys B yields A, C.
        /// </summary>
        public static IEnumerable<T> Except<T>(this IEnumerable<T> enumeration, IEnumerable<T> second, Func<T, string> equalityProperty)
        {
            return enumeration.Except(second, new PropertyEqualityComparer<T>(equalityProperty));
        }

        /// <summary>
        /// Returns the items of both sequences with duplicate keys removed, keeping the first item
        /// seen for each key; items from this sequence come first.
        /// </summary>
        public static IEnumerable<T> Union<T>(this IEnumerable<T> enumeration, IEnumerable<T> second, Func<T, string> equalityProperty)
        {
            return enumeration.Union(second, new PropertyEqualityComparer<T>(equalityProperty));
        }

        /// <summary>
        /// Returns the items of this sequence whose key also appears in second, with each key
        /// appearing once.
        /// </summary>
        public static IEnumerable<T> Intersect<T>(this IEnumerable<T> enumeration, IEnumerable<T> second, Func<T, string> equalityProperty)
        {
            return enumeration.Intersect(second, new PropertyEqualityComparer<T>(equalityProperty));
        }

        /// <summary>
        /// Compares items by the string their getter returns, so two different objects with equal
        /// keys count as equal.
        /// </summary>
        private class PropertyEqualityComparer<T> : IEqualityComparer<T>
        {
            private readonly Func<T, string> propertyGetterDelegate;

            public PropertyEqualityComparer(Func<T, string> propertyGetterDelegate)
            {
                this.propertyGetterDelegate = propertyGetterDelegate;
            }

            public bool Equals(T x, T y)
            {
                if (ReferenceEquals(x, y)) return true;
                // Two nulls were already matched by ReferenceEquals above, and one null against a
                // non-null is unequal, so the getter is never called with null.
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                // String == compares by value, ordinal and case-sensitive; two null keys count as
                // equal.
                return propertyGetterDelegate(x) == propertyGetterDelegate(y);
            }

            /// <summary>
            /// Hashes the key so that items equal under Equals land in the same bucket. A null item
            /// hashes to 0, but a non-null item whose getter returns null throws
            /// NullReferenceException.
            /// </summary>
            public int GetHashCode(T obj)
            {
                if (ReferenceEquals(obj, null)) return 0;
                return propertyGetterDelegate(obj).GetHashCode();
            }
        }

        /// <summary>
        /// Sends a feature event only when the build is GA or features tracking is switched on in
        /// settings, and in the latter case prefixes the name with TEST_. For example, FT_APP_MODE
        /// with tracking on becomes "TEST_FT_APP_MODE".
        /// </summary>
        public static void TrackFeature(this IAppCenterReporterService reporterService, AppFeatures feature, params (string, string)[] additionalInfo)
        {
            var isTestMode = Resolver.Resolve<ISettingsService>().FeaturesTracking;
            if (Resolver.Resolve<IConfiguration>().ApplicationInfo.IsGA | isTestMode)
            {
                var logger = Resolver.Resolve<ILoggerService>();
                try
                {
                    var featureEventName = string.Format("{0}{1}", isTestMode ? "TEST_" : "", feature);
                    // ToDictionary throws ArgumentException on duplicate keys in additionalInfo,
                    // and Add throws if a caller already passed AppVersion or IsDemo; the catch
                    // below logs either case and drops the event.
                    var properties = additionalInfo.ToDictionary(p => p.Item1, p => p.Item2);

                    //add app version as a tracking parameter
                    properties.Add("AppVersion", Resolver.Resolve<IPlatformSpecificService>().MLVersionFull());

                    //add Demo flag as a tracking parameter
                    properties.Add("IsDemo", Resolver.Resolve<IConfiguration>().IsDemoMode ? "True" : "False");

                    // The doubled braces write literal braces, so the log shows params as
                    // {key:value; key:value}.
                    logger.Information($"AppCenter - tracked feature: '{featureEventName}', params: {{{string.Join("; ", properties.Select(p => p.Key + ":" + p.Value))}}}");

                    reporterService.AddEvent(featureEventName, properties, true);
                }
                catch (Exception e)
                {
                    logger.Error(e, "AppCenter - unable to track feature");
                }
            }
        }

        /// <summary>
        /// Reports the application mode and a device string of the form manufacturer/model + OS
        /// version, such as "M/D + 11", with "-" passed as the default for manufacturer and model.
        /// </summary>
        public static void TrackAppMode(this IAppCenterReporterService reporterService)
        {
            // If either the configuration or its SystemInfo is null, reading OSVersion on the next
            // line throws NullReferenceException, outside TrackFeature's try block.
            ISystemInfo systeminfo = Resolver.Resolve<IConfiguration>()?.SystemInfo;
            string osVer = systeminfo.OSVersion;
            string manufacturer = systeminfo.DeviceManufacturer.StringOrDefault("-");
            string device = systeminfo.DeviceModel.StringOrDefault("-");

            // When several enum names share a value, .NET does not define which one ToString
            // returns, so aliased modes such as Offline and TRACKER report a single shared name.
            TrackFeature(reporterService, AppFeatures.FT_APP_MODE , ("Mode", Resolver.Resolve<IConfiguration>().ApplicationInfo.ApplicationMode.ToString()), ("Device + OS", manufacturer + "/" + device + " + " + osVer) );
        }

        /// <summary>
        /// Returns the index of the first element between start and end, both inclusive, that
        /// satisfies predicate, or -1 when none does or the range is out of bounds. Example: on [a,
        /// b, c] with start 1, end 2 and predicate x == c, it checks b, then c, and returns 2.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate, int start, int end)
        {
            var index = -1;
            // Rejects a negative start or an end past the last element, and a start greater than
            // end skips the loop and gives -1. For a sequence that is not a list, Count() and each
            // ElementAt may enumerate it again, so each step can cost O(n).
            if (start >= 0 && end < enumerable.Count())
            {
                while (start <= end)
                {
                    if (predicate(enumerable.ElementAt(start)))
                    {
                        index = start;
                        break;
                    }
                    start++;
                }
            }
            return index;
        }

        public static int IndexOf<T>(this IEnumerable<T> enumerable, Func<T, bool> predicate)
        {
            // End is Count() - 1, so an empty sequence gives end -1, the loop never runs, and the
            // result is -1.
            return enumerable.IndexOf(predicate, 0, (enumerable.Count() - 1));
        }

        /// <summary>
        /// Removes an element from the <see cref="IList{T}"/> using <see cref="IndexOf{T}(IEnumerable{T}, Func{T, bool})"/>
        /// </summary>
        /// <returns><see langword="true"/> if item was successfully removed from the list; otherwise, <see langword="false"/>.</returns>
        public static bool Remove<T>(this IList<T> list, Func<T, bool> predicate)
        {
            // Only the first match is removed; removing every match takes repeated calls.
            var indexToRemove = list.IndexOf(predicate);
            if (indexToRemove != -1)
            {
                list.RemoveAt(indexToRemove);
                return true;
            }
            return false;
        }

        public static BarcodeResult RemoveFNC1(this BarcodeResult barcodeResult)
        {
            // Removes every U+001D character (the ASCII group separator that GS1 barcodes use for
            // FNC1), writes the text back to Barcode and returns barcodeResult so calls can chain;
            // a null Barcode stays null.
            barcodeResult.Barcode = barcodeResult.Barcode?.Replace('\u001d'.ToString(), "");
            return barcodeResult;
        }
    }
}
