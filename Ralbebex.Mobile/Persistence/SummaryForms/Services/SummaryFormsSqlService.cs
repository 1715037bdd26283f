/*
 * Reads and writes summary forms as trees spread over four tables linked by ids. Saving converts a
 * parsed form to entities and stores children before parents. Reading selects matching forms,
 * drops those whose condition fails, then rebuilds each tree by querying loops and fields under
 * each parent id, recursing into loops and loading styles per field. Elements directly under a
 * form are stored and found with an empty parent loop id.
 */
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.SummaryForms.Entities;
using Ralbebex.Mobile.SummaryForms.Interfaces;
using Ralbebex.Mobile.SummaryForms.Xml;
using Ralbebex.Mobile.Persistence.SummaryForms.Entities;
using Unity;

namespace Ralbebex.Mobile.Persistence.SummaryForms.Services
{
    public class SummaryFormsSqlService : ISummaryFormsSqlService
    {
        [Dependency]
        public ISummaryFormsDatabaseService DatabaseService { get; set; }

        [Dependency]
        public ConditionExpressionHelper ConditionHelper { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        public List<ISummaryForm> GetSummaryForms(string formAction, RouteLevel level, StopTypes stopType, string ownerId)
        {
            // Rows with StopType 99 match whatever stop type is asked for, and the query orders
            // forms by Name.
            var forms = DatabaseService.Query<SummaryForm>(
                "select * from SF_Form where Action = ? and Level = ? and (StopType = ? or StopType = 99) order by Name", 
                formAction, level, stopType);

            // Evaluate form Condition Expression
            forms.RemoveAll(f => !ConditionHelper.EvaluateConditionExpression(f.ConditionExpression, ownerId));

            forms.ForEach(form =>
            {
                List<ISummaryElement> elements = new List<ISummaryElement>();

                var loops = GetLoops(form.Id, string.Empty);
                var fields = GetFields(form.Id, string.Empty);

                if (loops.Any())
                {
                    elements.AddRange(loops);
                }

                if (fields.Any())
                {
                    elements.AddRange(fields);
                }

                // OrderBy is stable, so loops stay ahead of fields that have an equal Sequence.
                // Example: fields with 0 and 2 and a loop with 1 come out as field, loop, field.
                form.UiElements = elements.OrderBy(e => e.Sequence).ToList();
            });

            return forms.Cast<ISummaryForm>().ToList();
        }

        /// <summary>
        /// Issues two queries per loop at each depth, plus one style query per field, and stops
        /// when a level has no loops.
        /// </summary>
        private List<SummaryLoop> GetLoops(string formId, string parentId)
        {
            var loops = DatabaseService.Query<SummaryLoop>("select * from SF_Loop where ParentFormId = ? and ParentLoopId = ?",
                formId, parentId);

            loops.ForEach(loop =>
            {
                List<ISummaryElement> elements = new List<ISummaryElement>();

                var subLoops = GetLoops(formId, loop.Id);
                var fields = GetFields(formId, loop.Id);

                if (subLoops.Any())
                {
                    elements.AddRange(subLoops);
                }
                if (fields.Any())
                {
                    elements.AddRange(fields);
                }

                loop.UiElements = elements.OrderBy(e => e.Sequence).ToList();
            });

            return loops;
        }

        private List<SummaryField> GetFields(string formId, string parentId)
        {
            var fields = DatabaseService.Query<SummaryField>("select * from SF_Field where ParentFormId = ? and ParentLoopId = ?",
                formId, parentId);

            // Styles are matched by the field's id, which FromXml gave them as OwnerId.
            fields.ForEach(field =>
            {
                field.Styles =
                    DatabaseService.Query<SummaryFieldStyle>("select * from SF_Style where OwnerId = ?",
                        field.Id).Cast<ISummaryFieldStyle>().ToList();
            });

            return fields;
        }

        /// <summary>
        /// Clears forms, loops, fields and styles together, so no child rows are left pointing at
        /// removed ids.
        /// </summary>
        public void DeleteAllSummaryForms()
        {
            DatabaseService.DeleteAll<SummaryForm>();
            DatabaseService.DeleteAll<SummaryLoop>();
            DatabaseService.DeleteAll<SummaryField>();
            DatabaseService.DeleteAll<SummaryFieldStyle>();
        }

        /// <summary>
        /// Each call builds new GUIDs, so ids never carry over from an earlier save of the same
        /// form.
        /// </summary>
        public void SaveSummaryForm(SummaryFormXml form)
        {
            SaveSummaryForm(new SummaryForm().FromXml(form));
        }

        private void SaveSummaryForm(ISummaryForm form)
        {
            // The whole element tree is written before the form row itself.
            form.UiElements.ForEach(SaveElement);

            DatabaseService.InsertOrReplace(form, typeof(SummaryForm));
        }

        private void SaveElement(ISummaryElement element)
        {
            if(element is ISummaryLoop loop)
            {
                loop.UiElements.ForEach(SaveElement);

                DatabaseService.InsertOrReplace(loop, typeof(SummaryLoop));
            }
            else
            {
                // Only the concrete SummaryField is saved here; other non-loop elements are
                // skipped. Styles go first, then the field.
                if (!(element is SummaryField field)) return;

                DatabaseService.InsertOrReplaceAll(field.Styles, typeof(SummaryFieldStyle));
                DatabaseService.InsertOrReplace(field, typeof(SummaryField));
            }
        }
    }
}
