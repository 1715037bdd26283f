/*
 * Builds the set of enabled symbologies from a SyncResponseCfg by reflection: each public property
 * whose name starts with sym_ is mapped to a Symbology value, and Load keeps the ones whose value
 * parses as true. ProcessSymProps does the name-to-enum mapping and passes each match to a
 * caller-supplied delegate, so other code can reuse the same mapping.
 */
using System.Collections.Generic;
using System.Reflection;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Scanning.Models;
using Ralbebex.Mobile.Core.Util;
using System.Linq;

namespace Ralbebex.Mobile.Core.Messages
{
    public class SyncResponseSymbologies : Interfaces.ISyncResponseList
    {
        const string symPrefix = "sym_";

        HashSet<Symbology> hashset = new HashSet<Symbology>();

        public SyncResponseSymbologies() { }

        public SyncResponseSymbologies(SyncResponseCfg srCfg)
        {
            Load(srCfg);
        }


        public List<Symbology> List
        {
            // Each read returns a new list copied from the set, so editing it leaves the set
            // unchanged; its order is that of the HashSet, which is not defined.
            get { return hashset.ToList(); }
            // Replaces the whole set, with duplicates collapsing to one; a null list throws
            // ArgumentNullException.
            set { hashset = new HashSet<Symbology>(value); }
        }

        public bool HasData
        {
            get { return AnyEnabled; }
        }

        public bool AnyEnabled { get { return hashset.Count>0; } }

        public void Load(SyncResponseCfg cfg)
        {
            // Clearing first makes a reload reflect only the new configuration.
            hashset.Clear();
            ProcessSymProps(cfg, (PropertyInfo prop, Symbology sym) =>
            {
                // The cast requires each sym_ property to be a string; any other property type
                // throws InvalidCastException here.
                if (ConfigurationParser.ParseBool((string)prop.GetValue(cfg), false))
                { hashset.Add(sym); }
            });
        }

        public delegate void SymbologyMapper(PropertyInfo prop, Symbology sym);

        public static void ProcessSymProps(SyncResponseCfg cfg, SymbologyMapper mapper)
        {
            var properties = cfg.GetType().GetProperties();
            foreach (var prop in properties)
            {
                if (prop.Name.StartsWith(symPrefix))
                {
                    // The setting names spell the symbology with underscores ("sym_code_128" for
                    // Code128), so they are dropped along with the "sym_" prefix. Names that do
                    // not parse fall back to default(Symbology) and are then filtered out by
                    // IsSymbology.
                    var symType = EnumUtil.Parse<Symbology>(prop.Name.Replace(symPrefix, "").Replace("_", ""), default(Symbology));
                    if (symType.IsSymbology())
                    {
                        mapper(prop, symType);
                    }
                }
            }           
        }

    }
   
}
