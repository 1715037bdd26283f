/*
 * Turns form definitions stored as tilde-separated preference strings into a tree of mobile form
 * objects, one per workflow record in the in-memory store. Build walks the workflow records, and
 * BuildMobileForm reads each workflow's entry-point and form-list preferences. BuildForm then
 * reads each child form's numbered element strings and passes each one to a parser for its type.
 * List elements are also recorded in listMap during parsing, so GetListById runs a full Build on
 * first use and afterwards answers from that map. All preference keys start with "ext." followed
 * by the workflow id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Unity;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class MobileFormsBuilder
    {
        /// <summary>
        /// Wraps a split preference string so that missing trailing fields read as empty instead of
        /// throwing. Get past the end returns "", GetAsInt passes 0 as its default, and GetAsBool
        /// is true only for exactly "T", so "t" or "true" read as false.
        /// </summary>
        private class Tokens
        {
            private string[] TokenArr { get; set; }
            public int Length { get { return TokenArr.Length; } }

            public Tokens(string[] tokenArr)
            {
                TokenArr = tokenArr;
            }

            public string Get(int indx)
            {
                if (indx >= TokenArr.Length)
                    return "";
                return TokenArr[indx];
            }

            public int GetAsInt(int indx)
            {
                return StringUtil.ToInt(Get(indx), 0);
            }

            public bool GetAsBool(int indx)
            {
                return (Get(indx) == "T");
            }
        }

        /// <summary>
        /// Set by Build; while it is null, GetListById knows no build has run yet.
        /// </summary>
        MobileFormsXml mobileForms;
        PreferenceMap PrefMap { get; set; }
        IUnityContainer Container { get; set; }
        /// <summary>
        /// Resolved from the container on every use rather than cached.
        /// </summary>
        private ILoggerService Logger { get { return Container.Resolve<ILoggerService>(); } }
        int CurrentWorkflowId { get; set; }

        public MobileFormsBuilder(IUnityContainer container)
        {
            Container = container;
            PrefMap = PreferenceMap.GetMap();
        }

        /// <summary>
        /// Filled only by ProcessList during Build, with keys of the form form id, tilde, list key.
        /// </summary>
        Dictionary<string, MobileFormElementXml> listMap = new Dictionary<string, MobileFormElementXml>();

        private string GetKey(string listId, string formId)
        {
            return formId + "~" + listId;
        }

        /// <summary>
        /// formId must be the workflow's guid string (MobileFormXml.FormId), not the child form
        /// name, because that is what BuildMobileForm passes down to ProcessList. Returns null if
        /// no such list was parsed.
        /// </summary>
        public MobileFormElementXml GetListById(string listId, string formId)
        {
            if (mobileForms == null)
                Build();

            MobileFormElementXml listXml;
            if (listMap.TryGetValue(GetKey(listId, formId), out listXml))
                return listXml;

            return null;
        }

        private const string mfPrefPrefix = "ext.";

        /// <summary>
        /// Each call replaces mobileForms with a new tree. Any exception while reading workflows is
        /// logged, and the forms built before it are still returned.
        /// </summary>
        public MobileFormsXml Build()
        {
            mobileForms = new MobileFormsXml();
            mobileForms.MobileForms = new List<MobileFormXml>();

            try
            {
                // process each workflow
                foreach (EMobileRecord crec in MemTableStore.getMemRecordStore("WorkflowRecord"))
                {
                    mobileForms.MobileForms.Add(BuildMobileForm(crec as WorkflowRecord));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error building mobile forms");
            }
            return mobileForms;
        }


        private MobileFormXml BuildMobileForm(WorkflowRecord workflow)
        {
            CurrentWorkflowId = workflow.workflowId;
            // Example: workflow 12 gives the prefix "ext.12.", so this workflow reads
            // "ext.12.activity", "ext.12.altEntryPts" and "ext.12.formList".
            string keyPrefix = mfPrefPrefix + workflow.workflowId.ToString() + ".";

            MobileFormXml mform = new MobileFormXml()
            {
                WorkflowId = workflow.workflowId,
                PurposeId = workflow.purposeId,
                Type = GetWorkflowTypeName(workflow.workflowTypeId),
                FormId = workflow.GetGuid().ToString(),
                ActivityLabel = PrefMap.Get(keyPrefix + "activity", ""),
                Forms = new List<MobileChildFormXml>()
            };

            string altEntry = PrefMap.Get(keyPrefix + "altEntryPts", "");
            if (string.IsNullOrEmpty(altEntry) == false)
            {
                Tokens t = new Tokens(altEntry.Split(new char[] { '~' }));
                // Token 2 holds the entry-point count; if it is zero, missing or not numeric, no
                // AlternateEntryPoints object is attached.
                if (t.GetAsInt(2) > 0)
                {
                    mform.AlternateEntryPoints = new MobileFormAlternateEntryPointsXml();
                    ProcessAlternateEntryPoints(mform.AlternateEntryPoints, t);
                }
            }

            string formList = PrefMap.Get(keyPrefix + "formList", "");
            if (string.IsNullOrEmpty(formList) == false)
            {
                // Form names are separated by tildes, and each becomes a key segment: "A~B" reads
                // keys under "ext.12.A." and "ext.12.B.".
                foreach (string f in formList.Split(new char[] { '~' }))
                {
                    mform.Forms.Add(BuildForm(keyPrefix, f, mform.FormId));
                }
            }
            return mform;
        }

        private MobileChildFormXml BuildForm(string keyPrefix, string formName, string formId)
        {
            string formKeyPrefix = keyPrefix + formName + ".";

            MobileChildFormXml form = new MobileChildFormXml();
            form.Elements = new List<MobileFormElementXml>();
            form.FormId = formName;
            form.Title = PrefMap.Get(formKeyPrefix + "title", "");
            MobileFormElementXml okButton = null;

            int i = 1;
            string element = null;
            // Elements come from the keys .1, .2 and so on, and reading stops at the first number
            // for which PrefMap.Get returns its null default, so a gap hides every later element.
            while ((element = PrefMap.Get(formKeyPrefix + i.ToString(), null)) != null)
            {
                MobileFormElementXml xml = new MobileFormElementXml();
                Tokens t = new Tokens(element.Split(new char[] { '~' }));
                // Every element string starts with its type and key; an unknown type keeps only
                // these two fields and is still added.
                xml.Type = t.Get(0);
                xml.Key = t.Get(1);

                if (xml.Type == "LABEL")
                    ProcessLabel(xml, t);
                else if (xml.Type == "TEXTBOX")
                    ProcessText(xml, t);
                else if (xml.Type == "POPUP")
                    ProcessPopup(xml, t);
                else if (xml.Type == "DATETIME")
                    ProcessDateTime(xml, t);
                else if (xml.Type == "LIST")
                    ProcessList(xml, formId, t);
                else if (xml.Type == "DRAWING")
                    ProcessDrawing(xml, t);
                else if (xml.Type == "CHECKBOX")
                    ProcessCheckbox(xml, t);
                else if (xml.Type == "BUTTON")
                {
                    ProcessButton(xml, t);
                    if (xml.Key == "OK")    // ensure OK is always last
                    {
                        // If several OK buttons are defined, only the last one is kept; it is held
                        // out of the loop's adds and placed afterwards.
                        okButton = xml;
                        xml = null;
                    }
                }
                if(xml != null)
                    form.Elements.Add(xml);
                i++;
            }

            // If no OK button was defined, a default one is made with the localized "Common_OK"
            // label and the form key "[BACK]".
            if (okButton == null)
            {
                okButton = new MobileFormElementXml();
                okButton.Type = "BUTTON";
                okButton.Key = "OK";
                okButton.Label = Container.Resolve<ILocalizationService>().GetString("Common_OK");
                okButton.FormKey = "[BACK]";
            }
            // Whichever OK button was kept or created goes in at index 0, ahead of every parsed
            // element.
            form.Elements.Insert(0, okButton);

            return form;
        }

        /// <summary>
        /// Tokens 2 to 5 hold x, y, width and height for every positioned element type.
        /// </summary>
        private void AddPositionData(MobileFormElementXml element, Tokens tokens)
        {
            element.Xpos = tokens.GetAsInt(2);
            element.Ypos = tokens.GetAsInt(3);
            element.Width = tokens.GetAsInt(4);
            element.Height = tokens.GetAsInt(5);
        }

        private void ProcessLabel(MobileFormElementXml element, Tokens tokens)
        {
            AddPositionData(element, tokens);
            element.Text = tokens.Get(6);
            element.Alignment = tokens.Get(7);
            element.VariableName = tokens.Get(8);
        }

        private void ProcessText(MobileFormElementXml element, Tokens tokens)
        {
            AddPositionData(element, tokens);
            // TEXTBOX fields run from token 6 to token 17; a shorter string leaves the rest empty
            // or false.
            element.Required = tokens.GetAsBool(6);
            element.Multiline = tokens.GetAsBool(7);
            element.Scannable = tokens.GetAsBool(8);
            element.Default = tokens.Get(9);

            element.MinVal = tokens.Get(10);
            element.MaxVal = tokens.Get(11);
            element.MaxChars = tokens.Get(12);
            element.ValidChars = tokens.Get(13);
            element.Description = tokens.Get(14);

            element.VariableName = tokens.Get(15);

            element.UseLastValue = tokens.GetAsBool(16);
            element.LinkID = tokens.Get(17);
        }

        private void ProcessPopup(MobileFormElementXml element, Tokens tokens)
        {
            AddPositionData(element, tokens);
            element.Required = tokens.GetAsBool(6);
            element.Default = tokens.Get(7);
            // After token 8 come numItems labels starting at token 9, then the description, the
            // use-last-value flag, and then numItems codes. With numItems 2: labels at 9 and 10,
            // description at 11, flag at 12, codes at 13 and 14.
            int numItems = tokens.GetAsInt(8);

            element.Description = tokens.Get(9 + numItems);
            element.UseLastValue = tokens.GetAsBool(10 + numItems);
            element.Count = numItems;

            element.Options = new List<MobileFormElementOptionXml>();

            for (int x = 0; x < numItems; x++)
            {
                MobileFormElementOptionXml opt = new MobileFormElementOptionXml();
                opt.Label = tokens.Get(x + 9);
                // An empty label ends the options early, so Options can end up shorter than Count.
                if (string.IsNullOrEmpty(opt.Label))
                    break;
                opt.Code = tokens.Get(x + numItems + 11);
                element.Options.Add(opt);
            }
        }

        private void ProcessButton(MobileFormElementXml element, Tokens tokens)
        {
            // Buttons read no position data, only a label at token 2 and a form key at token 3.
            element.Label = tokens.Get(2);
            element.FormKey = tokens.Get(3);
        }

        private void ProcessDateTime(MobileFormElementXml element, Tokens tokens)
        {
            AddPositionData(element, tokens);
            element.IsDateControl = tokens.GetAsBool(6);
            element.InitialOffset = tokens.Get(7);
            element.DateMin = tokens.Get(8);
            element.DateMax = tokens.Get(9);
            element.Description = tokens.Get(10);
            element.IsBlank = tokens.GetAsBool(11);
            element.Required = tokens.GetAsBool(12);
            element.UseLastValue = tokens.GetAsBool(13);
        }

        private void ProcessList(MobileFormElementXml element, string formId, Tokens tokens)
        {
            AddPositionData(element, tokens);
            element.Required = tokens.GetAsBool(6);
            element.ScanOnly = tokens.GetAsBool(7);
            element.AllowDuplicates = tokens.GetAsBool(8);
            element.AllowRemove = tokens.GetAsBool(9);
            element.AllowAddOnVerify = tokens.GetAsBool(10);
            element.Description = tokens.Get(11);
            element.IncludePattern = tokens.Get(12);
            element.ExcludePattern = tokens.Get(13);
            element.ConvertData = tokens.GetAsBool(14);
            element.WarnIfEmpty = tokens.GetAsBool(15);
            element.LinkServiceQty = tokens.GetAsInt(16);
            bool hasPrepender = tokens.GetAsBool(17);

            // Prepender fields start at token 18: the default, the count, count labels and then
            // count codes, with UseWorkflowItems right after them. With count 2: default at 18,
            // count at 19, labels at 20 and 21, codes at 22 and 23, and UseWorkflowItems at 24.
            // Without a prepender, UseWorkflowItems is token 18.
            int ti = 18;
            if (hasPrepender)
            {
                MobileFormListPrepender prep = new MobileFormListPrepender();
                prep.Default = tokens.Get(ti++);
                prep.Count = tokens.GetAsInt(ti++);
                prep.Options = new List<MobileFormElementOptionXml>();

                for (int x = 0; x < prep.Count; x++)
                {
                    MobileFormElementOptionXml opt = new MobileFormElementOptionXml();
                    opt.Label = tokens.Get(x + ti);
                    opt.Code = tokens.Get(x + ti + prep.Count);
                    prep.Options.Add(opt);
                }
                ti += (2 * prep.Count);
                element.Prepender = prep;
            }
            element.UseWorkflowItems = tokens.GetAsBool(ti);

            // Dictionary.Add throws if one form defines the same list key twice; that exception
            // ends Build's loop and is logged there.
            listMap.Add(GetKey(element.Key, formId), element);
        }

        private void ProcessDrawing(MobileFormElementXml element, Tokens tokens)
        {
            AddPositionData(element, tokens);
            element.Description = tokens.Get(6);
            element.Required = tokens.GetAsBool(7);
        }

        private void ProcessCheckbox(MobileFormElementXml element, Tokens tokens)
        {
            AddPositionData(element, tokens);
            element.Text = tokens.Get(6);
            element.Alignment = tokens.Get(7);
            element.Default = tokens.Get(8);
            element.UseLastValue = tokens.GetAsBool(9);
        }

        //  "service" = 1,
        //  "activity" = 2,
        //  "safetyinspection" = 3,

        //  "departcenter" = 4,
        //  "stop-begin" = 5,
        //  "stop-done" = 6,
        //  "stop-end" = 7,
        //  "arrivecenter" = 8,

        private string GetWorkflowTypeName(int workflowTypeId)
        {
            // Ids outside 1 to 15 give "???".
            switch (workflowTypeId)
            {
                case 1: return "Service";
                case 2: return "Activity";
                case 3: return "Safety Inspection";
                case 4: return "Depart Center";
                case 5: return "Stop-Begin";
                case 6: return "Stop-Done";
                case 7: return "Stop-End";
                case 8: return "Arrive Center";
                case 9: return "Receive";
                case 10: return "Receive-Begin";
                case 11: return "Receive-End";
                case 12: return "Load";
                case 13: return "Load-Begin";
                case 14: return "Load-End";
                case 15: return "Transfer";
                default: return "???";
            }
        }

        private string GetPropertySourceString(int propertySource)
        {
            // Any code other than 1, 2 or 3 falls back to "ItemProperty", the same result as 0.
            switch (propertySource)
            {
                case 0: return "ItemProperty";
                case 1: return "OrderProperty";
                case 2: return "ItemPropertyOrderProperty";
                case 3: return "OrderPropertyItemProperty";
                default: return "ItemProperty";
            }
        }

        private void ProcessAlternateEntryPoints(MobileFormAlternateEntryPointsXml alternateEntryPoints, Tokens tokens)
        {
            alternateEntryPoints.EntryPoints = new List<MobileFormEntryPointXml>();

            alternateEntryPoints.PropertyName = tokens.Get(0);
            alternateEntryPoints.PropertySource = GetPropertySourceString(tokens.GetAsInt(1));

            // The string holds the property name, the source code and the count, then value/form
            // pairs from token 3 to the end; the count token does not bound this loop. Example:
            // "Color~1~2~Red~F1~Blue~F2" gives source OrderProperty with entries Red to F1 and
            // Blue to F2. An unpaired last value gets an empty form.
            for (int i = 3; i < tokens.Length; i += 2)
            {
                MobileFormEntryPointXml entryPoint = new MobileFormEntryPointXml();
                entryPoint.Value = tokens.Get(i);
                entryPoint.Form = tokens.Get(i + 1);
                alternateEntryPoints.EntryPoints.Add(entryPoint);
            }
        }
    }
}
