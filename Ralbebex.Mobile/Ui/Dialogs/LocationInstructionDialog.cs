/*
 * Builds an alert whose message lists configured label values and an instruction line for every
 * geo stop, job and item under the target stop. Config and PropertyExtractor are resolved again on
 * each access. GetLocationInstruction walks the stop, job and item hierarchy. At each level it
 * calls GetInstructionValues with that level's label list and a delegate that extracts named
 * values from the current entity. The LocInstruction setting feeds only the level named by its
 * prefix.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using System;
using System.Collections.Generic;
using System.Text;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class LocationInstructionDialog : AlertDialog
    {
        protected IConfiguration Config
        {
            get { return Resolver.Resolve<IConfiguration>(); }
        }

        protected PropertyExtractor PropExtractor
        {
            get { return Resolver.Resolve<PropertyExtractor>(); }
        }

        private delegate string GetValueFromEntity(string str);

        public LocationInstructionDialog(Stop targetStop)
            : base(true)
        {
            Title = "Common_Instructions";
            Message = GetLocationInstruction(targetStop);
        }

        protected string GetLocationInstruction(Stop targetStop)
        { 
            StringBuilder instruction = new StringBuilder();
            var locInst = Config.LocInstruction;
            // With no LocInstruction configured, the message is empty even when label lists are
            // set.
            if (locInst != null && locInst.Length > 0)
            {
                // Only the level whose prefix ("@stop", "@job" or "@item", compared
                // case-insensitively) starts the setting receives it. The other levels get null
                // and output labels only. A setting with none of these prefixes adds no
                // instruction lines.
                var stopInst = locInst.ToLower().StartsWith("@stop") ? locInst : null;
                var jobInst = locInst.ToLower().StartsWith("@job") ? locInst : null;
                var itemInst = locInst.ToLower().StartsWith("@item") ? locInst : null;

                foreach ( var geoStop in targetStop.GeoStops )
                {
                    // A non-empty block already ends in a newline, so AppendLine leaves a blank
                    // line between blocks. An empty block still adds one empty line.
                    instruction.AppendLine(GetStopInstructionValues(geoStop, stopInst));
                    foreach (Job job in geoStop.Jobs)
                    {
                        instruction.AppendLine(GetJobInstructionValues(job, jobInst));
                        foreach (Item item in job.Items)
                        {
                            instruction.AppendLine(GetItemInstructionValues(item, itemInst));
                        }
                    }
                }
            }
            return instruction.ToString();
        }

        private string GetStopInstructionValues(Stop stop, string inst)
        {
            return GetInstructionValues(inst, Config.LocStopLabels, s => PropExtractor.GetValueFromStop(stop, s));
        }

        private string GetJobInstructionValues(Job job, string inst)
        {
            return GetInstructionValues(inst, Config.LocJobLabels, s => PropExtractor.GetValueFromJob(job, s));
        }


        private string GetItemInstructionValues(Item item, string inst)
        {
            return GetInstructionValues(inst, Config.LocItemLabels, s => PropExtractor.GetValueFromItem(item, s, false));
        }

        /// <summary>
        /// Builds one block in two parts. First come the values for each comma-separated label,
        /// joined by commas and ended with "\n". Then, if inst is set, comes the value for its
        /// first comma-separated token, or the localized no-instruction text when that value is
        /// null, empty or equal to the localized not-applicable text.
        /// </summary>
        private string GetInstructionValues( string inst, string locLabels, GetValueFromEntity getValueFromEntity )
        {
            StringBuilder instruction = new StringBuilder();
            if (locLabels != null && locLabels.Length > 0)
            {
                foreach
                (
                    var loc in locLabels.Split( new []{","}, StringSplitOptions.None ) 
                )
                {
                    instruction.Append(getValueFromEntity(loc));
                    instruction.Append(",");
                }
                // Split always yields at least one token, so one trailing comma is always present
                // to remove. For example, labels "A,B" with values "x" and "y" give "x,y\n".
                instruction.Remove(instruction.Length - 1, 1);
                instruction.Append("\n");
            }

            if (inst != null && inst.Length > 0)
            {
                // The first token still carries the level prefix, such as "@job", and is passed to
                // the extractor as-is.
                string val = getValueFromEntity( inst.Split(new[] { "," }, StringSplitOptions.None )[0]);
                if (val == null || val.Length == 0 || val.Equals(Localization.GetString("Common_NotApplicable", false)))
                {
                    val = Localization.GetString("Common_NoInstructionFound", false);
                }

                instruction.AppendLine(val);
            }

            return instruction.ToString();
        }

    }
}
