// ReSharper disable once CheckNamespace

using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Core.Messages;
using SQLite;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Xml;

namespace Ralbebex.Mobile.Persistence.FieldData.Entities
{
    // ReSharper disable once InconsistentNaming
    [Table("FD_Form")]
	public class FieldDataForm : EntityBase, IFieldDataForm
    {
		/// <summary>
		/// Target used for buttons without a FormKey and in the default ButtonConfig "OK:[BACK]".
		/// </summary>
		public const string MF_BACK = "[BACK]";
        public const string MF_DONE = "[DONE]";
        private const bool MobileFormsUseExplicitLayout = true;

        public string Name { get; set; }

        public RouteLevel Level { get; set; }

        public string Action { get; set; }

        public StopTypes StopType { get; set; }

        public string ConditionExpression { get; set; }

        public bool IsMFForm { get; set; }
        
        public bool UseExplicitLayout { get; set; }

        public string ButtonConfig { get; set; }

        public string FormKey { get; set; }

        public string WorkflowId { get; set; }


        public string PurposeId { get; set; }
        
        public string ActivityLabel { get; set; }
        public string FormId { get; set; }


        /// <summary>
        /// Not a column of FD_Form; each field instead carries this form's Id as its ParentId.
        /// </summary>
        [Ignore]
        public List<IFieldDataField> Fields { get; set; }

              
        /// <summary>
        /// The id is created first so every field built from form.Fields gets it as ParentId. Level
        /// is a plain numeric cast to RouteLevel.
        /// </summary>
        public IFieldDataForm FromXml(FieldDataFormXml form  )
        {
            var id = Guid.NewGuid().ToString();
            return new FieldDataForm()
                   {
                       Id = id,
                       Name = form.Name,
                       Action = form.Action,
                       Level = (RouteLevel)form.Level,
                       StopType = form.StopType,
                       ConditionExpression = form.ConditionExpression,
                       Fields = form.Fields.Select( o=> new FieldDataField().FromXml(o, id) ).ToList()
                   };

        }

        /// <summary>
        /// Combines the child form's title and key with the parent's type, workflow, purpose and
        /// activity. The parent type drives both Level and link handling.
        /// </summary>
        public IFieldDataForm FromMobileForm(MobileChildFormXml form, MobileFormXml parentForm)
        {
            var res = new FieldDataForm
                      {
                          Id = Guid.NewGuid().ToString(),
                          FormId = parentForm.FormId,
                          Name = form.Title,
						  Action = parentForm.Type,
                          FormKey = form.FormId,
                          WorkflowId = parentForm.WorkflowId.ToString(),
                          PurposeId = parentForm.PurposeId.ToString(),
                          ActivityLabel = parentForm.ActivityLabel,
						  Level = SetMobileFormLevel(parentForm.Type),
                          StopType = StopTypes.NONE,
                          ConditionExpression = string.Empty,
                          IsMFForm = true
                      };

            // This flag is passed as the ignoreLinkId argument, so for every parent type except
            // "Service" the fields are built with a null LinkId. The explicit-layout path sets
            // UseExplicitLayout true either way.
            var explicitLayout = parentForm.Type != "Service";
			PrepareMobileFormsForExplicitLayout(form, res, explicitLayout);
			return res;
        }


        /// <summary>
        /// Reorders form.Elements in place, copies label text onto neighboring input elements, and
        /// removes the labels it used before building fields. Lists with zero or one element skip
        /// the linking and are converted as they are.
        /// </summary>
        public void PrepareMobileFormsForFdLayout(MobileChildFormXml form, FieldDataForm frm, bool ignoreLinkId)
        {
            var toDel = new List<MobileFormElementXml>();
            var elements = form.Elements;
            if (elements.Count > 1)
            {
	            // Rows are assigned once, in Y order; a gap above 5 units starts a new row.
	            var byY = elements.OrderBy(e => e.Ypos).ToList();
	            // Example: Ypos 10, 13 and 30 give rows 0, 0 and 1. Gaps are measured against the
	            // previous element, so 10, 14 and 18 all stay in row 0.
	            var rows = new Dictionary<MobileFormElementXml, int>();
	            var row = 0;
	            for (int i = 0; i < byY.Count; i++)
	            {
		            if (i > 0 && byY[i].Ypos - byY[i - 1].Ypos > 5) row++;
		            rows[byY[i]] = row;
	            }
	            elements.Sort((e1, e2) =>
	            {
		            // Elements in the same row at equal X compare as equal, so the order of such
		            // ties is not stable.
		            if (e1 == e2) { return 0; }
		            return rows[e1] != rows[e2]
			            ? rows[e1].CompareTo(rows[e2])
			            : e1.Xpos.CompareTo(e2.Xpos);
	            });

                // First pass: each label links to the first linkable element with the same
                // non-null Key or within 5 Y units. If several labels pick one target, the last
                // one's text wins.
                elements.Where(e => e.Type == "LABEL").ForEach(l =>
                                                               {
                                                                   var target = elements.FirstOrDefault(e => CanLinkToLabel(e) && ((e.Key != null && e.Key == l.Key) || (Math.Abs(e.Ypos - l.Ypos) <= 5)));
                                                                   if (target != null)
                                                                   {
                                                                       LinkElements(target, l, toDel);
                                                                   }
                                                               });

                // Second pass: a label that is still unused links to the element right after it in
                // row and X order, but only if it sits left of X 50 and is at most 20 high.
                for (int i = 1; i < elements.Count; i++)
                {
                    var target = elements[i];
                    if (!CanLinkToLabel(target)) continue;
                    var label = elements[i - 1];
                    if (label.Type != "LABEL") continue;
                    if(toDel.Contains(label)) continue;
                    if(label.Xpos >= 50 || label.Height > 20) continue;
                    LinkElements(target, label, toDel);
                }

                // Removal waits until both passes are done, because changing a List while the
                // first pass enumerates it would throw.
                toDel.ForEach(e =>
                              {
                                  elements.Remove(e);
                              });

            }
		
	        this.PrepareMobileForm(elements, frm, ignoreLinkId);

        }

	    /// <summary>
	    /// Buttons are taken out before conversion so they never become fields. They are appended
	    /// back at the end of the caller's element list once ButtonConfig has been built.
	    /// </summary>
	    private void PrepareMobileForm(List<MobileFormElementXml> elements, FieldDataForm frm, bool ignoreLinkId)
	    {
		    var buttons = elements.Where(e => e.Type == "BUTTON").ToList();
		    buttons.ForEach(e =>
		                    {
			                    elements.Remove(e);
		                    });

		    frm.Fields = elements.Select(o => new FieldDataField().FromMobileElement(o, frm.Id, ignoreLinkId, frm.UseExplicitLayout)).ToList();

		    // Drops elements whose type FromMobileElement did not map.
		    frm.Fields.RemoveAll(f => string.IsNullOrEmpty(f.Type));


		    if (buttons.Any())
		    {

			    var sb = string.Empty;
			    buttons.Where(b => IsNotCancel(b.Key) && IsNotCancel(b.Label)).ForEach(b =>
			                                                                            {
				                                                                            // Example: Label "Next" with FormKey "F2" gives
				                                                                            // "Next:F2", and an empty Label with Key "Save" and
				                                                                            // no FormKey gives "Save:[BACK]". Joined, this gives
				                                                                            // "Next:F2;Save:[BACK]".
				                                                                            var but = $"{(!string.IsNullOrEmpty(b.Label) ? b.Label : b.Key)}:{(!string.IsNullOrEmpty(b.FormKey) ? b.FormKey : MF_BACK)}";
				                                                                            sb += $";{but}";
			                                                                            });
			    // If every button is a cancel button, ButtonConfig ends up as an empty string
			    // rather than the default.
			    frm.ButtonConfig = sb.TrimStart(';');

			    buttons.ForEach(b => { elements.Add(b); });
		    }
		    else
		    {
			    frm.ButtonConfig = "OK:[BACK]";
		    }
	    }

	    /// <summary>
	    /// Keeps the element order and labels as they are; it only marks the form as explicitly
	    /// laid out.
	    /// </summary>
	    public void PrepareMobileFormsForExplicitLayout(MobileChildFormXml form, FieldDataForm frm, bool ignoreLinkId)
        {
            frm.UseExplicitLayout = true;
            this.PrepareMobileForm(form.Elements, frm, ignoreLinkId);
        }


        private bool CanLinkToLabel(MobileFormElementXml element)
        {
            return element.Type != "LABEL" && element.Type != "BUTTON";
        }

        private void LinkElements(MobileFormElementXml target, MobileFormElementXml label, List<MobileFormElementXml> toDel)
        {
            // The label text becomes both the target's Label and its Description, which
            // FromMobileElement copies into Name and Description.
            target.Description = label.Text;
            target.Label = label.Text;
            toDel.Add(label);
        }


        /// <summary>
        /// Null counts as not cancel, and the comparison ignores case, so "Cancel" and "CANCEL" are
        /// both filtered out.
        /// </summary>
        private bool IsNotCancel(string str)
        {
            return str == null || (str.ToLower() != "cancel");
        }
        
        /// <summary>
        /// Matches the exact, case-sensitive type strings. Unknown types fall back to RL_Transfer,
        /// the same level as the Transfer group.
        /// </summary>
        private RouteLevel SetMobileFormLevel(string action)
        {
            switch (action)
            {
		        case "Arrive Center":
                case "Depart Center":
                case "Load-Begin":
                case "Load-End":
                case "Receive-End":
                case "Receive-Begin":
                case "Stop-Done":
                case "Stop-End":
                case "Load":
                case "Stop-Begin":
                    return RouteLevel.RL_ItemDetail;
                case "Transfer":
                case "Activity":
                case "Safety Inspection":
                    return RouteLevel.RL_Transfer;
                case "Service":
                case "Receive":
                    return RouteLevel.RL_Location; 
                default:
                    return RouteLevel.RL_Transfer;

            }
		    
        }
    }
}
