/*
 * Alert listing a stop's distinct job comments as instructions. When there are none, Show skips
 * the dialog and runs OnOk immediately.
 */
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Routing.Model.Models;
using System;
using System.Collections.Generic;
using System.Text;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class StopInstructionDialog : AlertDialog
    {
        public StopInstructionDialog(Stop stop)
        {
            Title = "Common_InstructionTitle";
            Message = GetStopInstructions(stop);
        }

        public override void Show()
        {
            if( String.IsNullOrEmpty( Message ))
            {
                OnOk?.Invoke();
            }
            else
            {
                base.Show();
            }
        }

        /// <summary>
        /// The set keeps each comment once, while jNames keeps every job name that carries it. With
        /// one distinct comment, that comment is printed alone. With several, each line is prefixed
        /// by a job name. For example, jobs A and B sharing "Ring bell" plus job C with "Back door"
        /// give the lines "A - Ring bell", "B - Ring bell" and "C - Back door".
        /// </summary>
        private string GetStopInstructions(Stop stop)
        {
            if( stop.HasJobs)
            {
                HashSet<string> instructions = new HashSet<string>();
                Dictionary<string, List<string>> jNames = new Dictionary<string, List<string>>();
                foreach (Job j in stop.Jobs)
                {
                    if( !String.IsNullOrEmpty(j.Comment) )
                    {
                        instructions.Add(j.Comment);
                        if (!jNames.TryGetValue(j.Comment, out var list))
                        {
                            list = new List<string>();
                            jNames.Add(j.Comment, list);
                        }

                        list.Add( j.JobName );
                    }
                }

                StringBuilder instruction = new StringBuilder();
                foreach ( var inst in instructions )
                {
                    if( instructions.Count > 1 )
                    {
                        jNames[inst].ForEach( jN =>
                        {
                            instruction.AppendLine( jN + " - " + inst );
                        } );
                    }
                    else
                    {
                        instruction.AppendLine( inst );
                    }
                }

                return instruction.ToString();
            }

            // A stop without jobs yields an empty message, which makes Show bypass the dialog.
            return string.Empty;
        }
    }
}
