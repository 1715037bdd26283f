/*
 * Manages stored field-data form instances that belong to routes, stops, jobs and items, reading
 * and writing FD_FormInstance rows and FD_Form templates through a database service resolved once
 * for the class. Public overloads that take an owner object turn it into an owner id and a parent
 * key with GetOwnerId and GetOwnersParentKey, then delegate to private string-based versions.
 * Reads through GetFormInstances drop any instance whose template is missing or whose action is
 * not in PermittedActions. When the configuration's draft mode is off, requests for Draft state
 * return nothing or do nothing. An optional submitted form can be re-homed under a fresh template
 * copy, with its field values duplicated to the new ids.
 */
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Persistence.FieldData.Utils
{
    public static class FDFormInstanceUtil
    {
        /// <summary>
        /// These services are resolved by the static initializer when the class is first used, so
        /// the resolver must already hold these registrations by then.
        /// </summary>
        private static readonly IDatabaseService DatabaseService = Resolver.Resolve<IDatabaseService>();
        private static readonly IFieldDataSqlService FieldDataSqlService = Resolver.Resolve<IFieldDataSqlService>();
        private static readonly ILocalizationService Localization = Resolver.Resolve<ILocalizationService>();
        private static readonly IConfiguration Config = Resolver.Resolve<IConfiguration>();

        /// <summary>
        /// While this is true, IsPermittedAction accepts only the actions listed in
        /// PermittedActions.
        /// </summary>
        private static readonly bool RestrictActions = true;

        /// <summary>
        /// A new list is built on every call, so a caller can change the returned list without
        /// affecting later checks.
        /// </summary>
        public static List<string> PermittedActions() => new List<string>
        {
            "On_None",
            "On_Complete",
            "On_CompleteSF",
            "On_ManualComplete",
            "On_ManualCompleteSF",
            "On_Begin",
            "On_BeginSF",
            "OptionalSent"
        };

        public static bool IsPermittedAction(string formAction)
        {
            if (!RestrictActions) return true;
            // Contains(null) is false, so a template with no action is never permitted.
            return PermittedActions().Contains(formAction);
        }

        /// <summary>
        /// A null template gives a null action, which makes it not permitted.
        /// </summary>
        private static bool IsPermitted(this FieldDataForm form) => IsPermittedAction(form?.Action);

        /// <summary>
        /// Needs a template query per instance; an instance whose template is missing from FD_Form,
        /// or whose template action is not permitted, counts as not permitted.
        /// </summary>
        private static bool IsPermitted(this FieldDataFormInstance form) => GetFormTemplate(form)?.IsPermitted() ?? false;

        private static List<FieldDataFormInstance> FilterPermitted(this IEnumerable<FieldDataFormInstance> forms)
            => forms.Where(f => f.IsPermitted()).ToList();

        /// <summary>
        /// A stop uses StopKey when present and falls back to StopId. Any other type, or null,
        /// gives an empty string, which makes the create path return null and the query paths
        /// return empty lists.
        /// </summary>
        static string GetOwnerId(object owner)
        {
            switch (owner)
            {
                case Route route: return route.RouteId;
                case Stop stop: return string.IsNullOrEmpty(stop.StopKey) ? stop.StopId : stop.StopKey;
                case Job job: return job.JobId;
                case Item item: return item.ItemId;
            }

            return string.Empty;
        }

        /// <summary>
        /// A job's key is its parent stop's id; an item's key joins its job id and stop id, so job
        /// "J1" under stop "S7" gives "J1_S7". Routes and stops get an empty key, which turns off
        /// parent filtering downstream.
        /// </summary>
        static string GetOwnersParentKey(object owner)
        {
            switch (owner)
            {
                case Job job: return GetOwnerId(job.ParentStop);
                case Item item: return GetOwnerId(item.ParentJob) + "_" + GetOwnerId(item.ParentStop);
            }

            return string.Empty;
        }

        public static FieldDataFormInstance CreateFormInstance(object owner, string formId, FDFormInstanceType formType = FDFormInstanceType.Unknown, string formAction = null, bool resetFormState = true)
        {
            // The database Id comes from the owner only when it is an EntityBase; any other owner
            // passes a null Id, so no instance is created.
            return CreateFormInstance(GetOwnerId(owner), GetOwnersParentKey(owner), (owner as EntityBase)?.Id, formId, formType, formAction, resetFormState);
        }

        static FieldDataFormInstance CreateFormInstance(string ownerId, string parentId, string ownerDbId, string formId, FDFormInstanceType formType = FDFormInstanceType.Unknown, string formAction = null, bool resetFormState = true)
        {
            // Returns null without writing when the owner id or database id is empty, or the
            // template cannot be found or its action is not permitted.
            if (string.IsNullOrEmpty(ownerId) || string.IsNullOrEmpty(ownerDbId) ||
                !(GetFormTemplate(formId)?.IsPermitted() ?? false)) return null;

            if (formType == FDFormInstanceType.Unknown)
            {
                // A null action falls through to the default case in GetCorrectInstanceType and
                // gives Finished.
                formType = GetCorrectInstanceType(formAction);
            }
            FieldDataFormInstance form = null;
            // With resetFormState, an existing instance for the same owner, parent and form is
            // reused when its type matches: Started is kept, LastChange is refreshed and the state
            // goes back to Unknown.
            if (resetFormState)
            {
                form = GetFormInstance(ownerId, parentId, formId);
                if (form != null && form.FormType == formType)
                {
                    form.LastChange = DateTime.UtcNow;
                    form.FormState = FormState.Unknown;
                }
                else
                {
                    // An existing instance of a different type is not reused; a new instance is
                    // built instead.
                    form = null;
                }
            }

            if (form == null)
            {
                // When no action is given, the new instance takes the action stored on its
                // template.
                form = new FieldDataFormInstance
                {
                    OwnerId = ownerId,
                    OwnerDbId = ownerDbId,
                    ParentId = parentId,
                    FormId = formId,
                    FormName = GetFormName(formId),
                    FormAction = formAction ?? GetFormAction(formId),
                    Started = DateTime.UtcNow,
                    LastChange = DateTime.UtcNow,
                    FormType = formType,
                    FormState = FormState.Unknown
                };
            }
            // Writes either the reused row or the new one; the instance is returned with what was
            // stored.
            DatabaseService.InsertOrReplace(form);
            return form;
        }

        public static List<FieldDataFormInstance> GetFormInstances(object owner, string formId)
        {
            return GetFormInstances(GetOwnerId(owner), GetOwnersParentKey(owner), formId);
        }

        static List<FieldDataFormInstance> GetFormInstances(string ownerId, string parentId, string formId = null)
        {
            // An empty formId returns every instance of the owner, which DeleteFormInstance relies
            // on when it is called without a form id.
            var instances = string.IsNullOrEmpty(formId) ?
                DatabaseService.Query<FieldDataFormInstance>("select * from FD_FormInstance where OwnerId = ?", ownerId) :
                DatabaseService.Query<FieldDataFormInstance>("select * from FD_FormInstance where OwnerId = ? and FormId = ?", ownerId, formId);

            // The parent match is applied in memory after the query; an empty parent key keeps all
            // rows for the owner id.
            if (!string.IsNullOrEmpty(parentId))
            {
                instances = instances.Where(i => i.ParentId == parentId).ToList();
            }
            return instances.FilterPermitted();
        }

        public static List<FieldDataFormInstance> GetFormInstances(object owner, FDFormInstanceType formType = FDFormInstanceType.Unknown, FormState formState = FormState.Unknown)
        {
            return GetFormInstances(GetOwnerId(owner), GetOwnersParentKey(owner), formType, formState);
        }

        public static List<FieldDataFormInstance> GetFormInstances(string ownerId, string parentId, FDFormInstanceType formType = FDFormInstanceType.Unknown, FormState formState = FormState.Unknown)
        {
            var instances = new List<FieldDataFormInstance>();
            // Asking for drafts while draft mode is off, or passing an empty owner id, returns an
            // empty list without querying.
            if ((!Config.FieldDataDraftMode && formState == FormState.Draft) ||
                string.IsNullOrEmpty(ownerId))
            {
                return instances;
            }

            // Unknown acts as a wildcard for both type and state, so one of four query shapes is
            // chosen; for example, type Finished with state Unknown filters on FormType only.
            if (formType == FDFormInstanceType.Unknown && formState == FormState.Unknown)
            {
                instances = DatabaseService.Query<FieldDataFormInstance>("select * from FD_FormInstance where OwnerId = ?", ownerId);
            }
            else if (formType == FDFormInstanceType.Unknown)
            {
                instances = DatabaseService.Query<FieldDataFormInstance>("select * from FD_FormInstance where OwnerId = ? and FormState = ?", ownerId, formState);
            }
            else if (formState == FormState.Unknown)
            {
                instances = DatabaseService.Query<FieldDataFormInstance>("select * from FD_FormInstance where OwnerId = ? and FormType = ?", ownerId, formType);
            }
            else
            {
                instances = DatabaseService.Query<FieldDataFormInstance>("select * from FD_FormInstance where OwnerId = ? and FormType = ? and FormState = ?", ownerId, formType, formState);
            }

            if (!string.IsNullOrEmpty(parentId)) instances = instances.Where(i => i.ParentId == parentId).ToList();
            return instances.FilterPermitted();
        }

        public static FieldDataFormInstance GetFormInstance(object owner, string formId)
        {
            return GetFormInstance(GetOwnerId(owner), GetOwnersParentKey(owner), formId);
        }

        static FieldDataFormInstance GetFormInstance(string ownerId, string parentId, string formId)
        {
            // Takes the first permitted instance in query order; null when none match.
            return GetFormInstances(ownerId, parentId, formId).FirstOrDefault(f => f.IsPermitted());
        }

        public static List<FieldDataFormInstance> GetFinishedInstances(object owner, FDFormInstanceType formType)
        {
            return GetFinishedInstances(GetOwnerId(owner), GetOwnersParentKey(owner), formType);
        }

        static List<FieldDataFormInstance> GetFinishedInstances(string ownerId, string parentId, FDFormInstanceType formType)
        {
            // For Submitted-type forms only the Sent state counts as finished; for other types
            // both Submitted and Sent count, with Submitted instances listed first.
            if (formType == FDFormInstanceType.Submitted) return GetFormInstances(ownerId, parentId, FDFormInstanceType.Submitted, FormState.Sent).ToList();
            return GetFormInstances(ownerId, parentId, formType, FormState.Submitted).Concat(GetFormInstances(ownerId, parentId, formType, FormState.Sent)).ToList();
        }

        public static void GetFormInfo(object owner, string formId, out string formName, out DateTime started, out DateTime lastChange)
        {
            GetFormInfo(GetOwnerId(owner), GetOwnersParentKey(owner), formId, out formName, out started, out lastChange);
        }

        static void GetFormInfo(string ownerId, string parentId, string formId, out string formName, out DateTime started, out DateTime lastChange)
        {
            FieldDataFormInstance form = GetFormInstance(ownerId, parentId, formId);
            GetFormInstanceInfo(form, out formName, out started, out lastChange);
        }

        /// <summary>
        /// Returns false with null name and default dates when the instance is null or not
        /// permitted; otherwise true.
        /// </summary>
        public static bool GetFormInstanceInfo(FieldDataFormInstance form, out string formName, out DateTime started, out DateTime lastChange)
        {
            if (form == null || !form.IsPermitted())
            {
                formName = null;
                started = default(DateTime);
                lastChange = default(DateTime);
                return false;
            }

            // SpecifyKind marks the stored times as UTC without shifting them, matching the
            // DateTime.UtcNow values written here, so ToLocalTime in FormattedOption converts them
            // correctly.
            started = DateTime.SpecifyKind(form.Started, DateTimeKind.Utc);
            lastChange = DateTime.SpecifyKind(form.LastChange, DateTimeKind.Utc);
            formName = form.FormName;
            return true;
        }

        /// <summary>
        /// The instance must not be null, since its FormId is read directly.
        /// </summary>
        public static FieldDataForm GetFormTemplate(this FieldDataFormInstance form)
        {
            return GetFormTemplate(form.FormId);
        }

        static FieldDataForm GetFormTemplate(string formId)
        {
            // Returns the first template with this id whose action is permitted, or null when
            // there is none.
            return DatabaseService.Query<FieldDataForm>("select * from FD_Form where Id = ?", formId).FirstOrDefault(f => f.IsPermitted());
        }

        public static string GetFormName(string formId) => GetFormTemplate(formId)?.Name;
        public static string GetFormName(this FieldDataFormInstance form) => GetFormName(form.FormId);

        public static string GetFormAction(string formId) => GetFormTemplate(formId)?.Action;
        /// <summary>
        /// Reads the action stored on the instance rather than its template, giving an empty string
        /// when the instance or its action is null.
        /// </summary>
        public static string GetFormAction(this FieldDataFormInstance form) => form?.FormAction ?? string.Empty;

        /// <summary>
        /// Unlike GetFormInstances, this query applies no owner, parent or permission filter; only
        /// the draft-mode rule is checked.
        /// </summary>
        public static List<FieldDataFormInstance> GetInstancesWithState(FormState formState)
        {
            if (!Config.FieldDataDraftMode && formState == FormState.Draft)
            {
                return Enumerable.Empty<FieldDataFormInstance>().ToList();
            }
            return DatabaseService.Query<FieldDataFormInstance>("select * from FD_FormInstance where FormState = ?", formState);
        }

        /// <summary>
        /// "On_None" and "OptionalSent" map to Submitted; every other value, null included, maps to
        /// Finished.
        /// </summary>
        public static FDFormInstanceType GetCorrectInstanceType(string formAction)
        {
            switch (formAction)
            {
                case "On_None":
                case "OptionalSent":
                    return FDFormInstanceType.Submitted;
                default:
                    return FDFormInstanceType.Finished;
            }
        }

        /// <summary>
        /// Declared as an extension on object, so it is available on any value; owners that
        /// GetOwnerId does not recognise give false.
        /// </summary>
        public static bool HasDrafts(this object owner, FDFormInstanceType formType = FDFormInstanceType.Unknown)
        {
            return HasDrafts(GetOwnerId(owner), GetOwnersParentKey(owner), formType);
        }

        static bool HasDrafts(string ownerId, string parentId, FDFormInstanceType formType = FDFormInstanceType.Unknown)
        {
            return HasForms(ownerId, parentId, formType, FormState.Draft);
        }

        public static bool HasForms(object owner, FDFormInstanceType formType = FDFormInstanceType.Unknown, FormState formState = FormState.Unknown)
        {
            return HasForms(GetOwnerId(owner), GetOwnersParentKey(owner), formType, formState);
        }

        static bool HasForms(string ownerId, string parentId, FDFormInstanceType formType = FDFormInstanceType.Unknown, FormState formState = FormState.Unknown)
        {
            // Goes through GetFormInstances, so it is false for Draft whenever draft mode is off.
            return GetFormInstances(ownerId, parentId, formType, formState).Any();
        }

        public static bool HasFinishedForms(this object owner, FDFormInstanceType formType)
        {
            return HasFinishedForms(GetOwnerId(owner), GetOwnersParentKey(owner), formType);
        }

        /// <summary>
        /// Uses the same finished-state rules as GetFinishedInstances.
        /// </summary>
        static bool HasFinishedForms(string ownerId, string parentId, FDFormInstanceType formType)
        {
            return GetFinishedInstances(ownerId, parentId, formType).Any();
        }

        /// <summary>
        /// A null instance is ignored.
        /// </summary>
        public static void SetSubmitted(this FieldDataFormInstance form)
        {
            if (form != null)
            {
                UpdateInstance(form, FormState.Submitted);
            }
        }

        public static void SetSubmitted(object owner, string formId)
        {
            SetSubmitted(GetOwnerId(owner), GetOwnersParentKey(owner), formId);
        }

        static void SetSubmitted(string ownerId, string parentId, string formId)
        {
            UpdateInstance(ownerId, parentId, formId, FormState.Submitted);
        }

        public static void SaveAsFDDraft(object owner, string formId)
        {
            SaveAsDraft(GetOwnerId(owner), GetOwnersParentKey(owner), formId);
        }

        static void SaveAsDraft(string ownerId, string parentId, string formId)
        {
            UpdateInstance(ownerId, parentId, formId, FormState.Draft);
        }

        public static void UpdateInstance(object owner, string formId, FormState? formState = null)
        {
            UpdateInstance(GetOwnerId(owner), GetOwnersParentKey(owner), formId, formState);
        }

        /// <summary>
        /// Does nothing when no permitted instance exists for this owner, parent and form.
        /// </summary>
        static void UpdateInstance(string ownerId, string parentId, string formId, FormState? formState = null)
        {
            var formInstance = GetFormInstance(ownerId, parentId, formId);
            if (formInstance != null) UpdateInstance(formInstance, formState);
        }

        /// <summary>
        /// Sent instances are left unchanged, as are null or not permitted ones. A null formState
        /// only refreshes LastChange.
        /// </summary>
        public static void UpdateInstance(this FieldDataFormInstance formInstance, FormState? formState)
        {
            if (formInstance != null && formInstance.IsPermitted() && formInstance.FormState != FormState.Sent)
            {
                formInstance.LastChange = DateTime.UtcNow;
                if (formState.HasValue)
                {
                    formInstance.FormState = formState.Value;
                }
                DatabaseService.Update(formInstance);
            }
        }

        /// <summary>
        /// Each instance is updated and saved on its own, with the same rules as UpdateInstance.
        /// </summary>
        public static void UpdateInstances(this IEnumerable<FieldDataFormInstance> formInstances, FormState? formState)
        {
            foreach (var formInstance in formInstances)
            {
                UpdateInstance(formInstance, formState);
            }
        }

        public static void SetOptionalFormAsSent(this FieldDataFormInstance oldFormInstance) =>
            oldFormInstance?.SetOptionalFormAs(FormState.Sent);

        public static void SetOptionalFormAsDraft(this FieldDataFormInstance oldFormInstance) =>
            oldFormInstance?.SetOptionalFormAs(FormState.Draft);

        /// <summary>
        /// Applies only to Submitted-type instances. The template is cloned under a new GUID with
        /// action "OptionalSent", a new instance is created for the clone with the old Started time
        /// and the requested state, the old fields are copied to it, and the old instance with its
        /// values is deleted.
        /// </summary>
        public static void SetOptionalFormAs(this FieldDataFormInstance oldFormInstance,
            FormState formState)
        {
            // Draft is refused outright when draft mode is off, before anything is copied.
            if (!Config.FieldDataDraftMode && formState == FormState.Draft) return;
            if (oldFormInstance != null && oldFormInstance.FormType == FDFormInstanceType.Submitted && oldFormInstance.IsPermitted())
            {
                var oldForm = GetFormTemplate(oldFormInstance);
                // Fields are read while the template still holds its old id, since the lookup is
                // keyed on that id.
                var oldFields = FieldDataSqlService.GetFieldDataFields(oldForm.Id, oldFormInstance.OwnerDbId, true);

                oldForm.Action = "OptionalSent";
                oldForm.Id = Guid.NewGuid().ToString();
                // The template object is changed in memory and inserted under the new id, so the
                // original FD_Form row stays under its old id. The insert must come before
                // CreateFormInstance, which looks the template up by this new id.
                DatabaseService.InsertOrReplace(oldForm);

                // resetFormState is false, so no existing instance is reused and a new one is
                // always written.
                var newForm = CreateFormInstance(oldFormInstance.OwnerId, oldFormInstance.ParentId, oldFormInstance.OwnerDbId, oldForm.Id, oldFormInstance.FormType, oldForm.Action, false);
                newForm.Started = oldFormInstance.Started;
                // The new instance starts in Unknown state and receives the requested state here.
                UpdateInstance(newForm, formState);
                foreach (var oldField in oldFields)
                {
                    oldField.DuplicateField(newForm.FormId);
                }
                // The field copies were inserted under new ids, so the rows under the old form id
                // are still stored and are removed here with the old instance.
                DeleteFormInstance(oldFormInstance);
            }
        }

        /// <summary>
        /// Reassigns ids on the given objects in place and inserts them, so the copy exists in the
        /// database while the old rows keep their old ids. Each value is pointed at the new field
        /// id; a follow-up field gets a new id linked to its value and field, and its child fields
        /// are copied the same way under the follow-up id.
        /// </summary>
        private static IFieldDataField DuplicateField(this IFieldDataField oldField, string parentId)
        {
            oldField.Id = Guid.NewGuid().ToString();
            oldField.ParentId = parentId;
            foreach (var oldValue in oldField.FieldValues)
            {
                oldValue.Id = Guid.NewGuid().ToString();
                oldValue.ParentId = oldField.Id;
                DatabaseService.InsertOrReplace(oldValue);
                if (oldValue.FollowUpField is FollowUpField fupField)
                {
                    fupField.Id = Guid.NewGuid().ToString();
                    fupField.ValueId = oldValue.Id;
                    fupField.ParentId = oldField.Id;
                    fupField.TemplateParentId = oldField.Id;
                    // recursion
                    fupField.Fields?.ForEach(f => f = f.DuplicateField(fupField.Id));
                    DatabaseService.InsertOrReplace(fupField);
                }
            }
            // The field row is written after its values and follow-ups have been given their new
            // ids.
            DatabaseService.InsertOrReplace(oldField);
            return oldField;
        }

        public static void DeleteDraftInstances(this object owner, FDFormInstanceType formType = FDFormInstanceType.Finished)
        {
            DeleteDraftInstances(GetOwnerId(owner), GetOwnersParentKey(owner), formType);
        }

        /// <summary>
        /// Nothing is deleted unless a draft of this type exists; only the first draft found is
        /// used.
        /// </summary>
        static void DeleteDraftInstances(string ownerId, string parentId, FDFormInstanceType formType = FDFormInstanceType.Finished)
        {
            var draft = GetFormInstances(ownerId, parentId, formType, FormState.Draft).FirstOrDefault();
            if (draft == null) return;

            // delete only similar forms (On or SF Branch)
            var oldForms = GetFormInstances(ownerId, parentId, formType, FormState.Submitted)
                .Where(f => f.FormAction == draft.FormAction || f.FormAction == FormActions.SFOppositeAction(draft.FormAction));
            DeleteFormInstances(oldForms);
            // The draft is removed after the Submitted instances it matched.
            DeleteFormInstance(draft);
        }

        public static bool DeleteFormInstance(object owner, string formId = null)
        {
            return DeleteFormInstance(GetOwnerId(owner), GetOwnersParentKey(owner), formId);
        }

        /// <summary>
        /// With no formId, every permitted instance of the owner and parent is deleted.
        /// GetFormInstances does not return null, so the result is false only when nothing was
        /// found.
        /// </summary>
        static bool DeleteFormInstance(string ownerId, string parentId, string formId = null)
        {
            var forms = GetFormInstances(ownerId, parentId, formId);
            if (forms == null) return false;
            return DeleteFormInstances(forms);
        }

        public static bool DeleteFormInstance(this FieldDataFormInstance form)
        {
            return DeleteFormInstances(new List<FieldDataFormInstance> { form });
        }

        /// <summary>
        /// Returns true when at least one instance was given. Each instance's values are deleted
        /// before its own row.
        /// </summary>
        public static bool DeleteFormInstances(this IEnumerable<FieldDataFormInstance> forms)
        {
            if (forms != null && forms.Any())
            {
                foreach (var form in forms)
                {
                    form.DeleteFormValues();
                    DatabaseService.Delete(form);
                }
                return true;
            }
            return false;
        }

        static void DeleteFormValues(this FieldDataFormInstance form)
        {
            // Values found through the field tree are deleted one by one, then any remaining
            // values for this form and owner are deleted in bulk.
            var fields = FieldDataSqlService.GetFieldDataFields(form.FormId, form.OwnerDbId, true);
            if (fields != null)
            {
                fields
                    .SelectMany(f => f.FieldValues)
                    .ToList()
                    .ForEach(v => { FieldDataSqlService.DeleteFieldDataValue(v); });
            }
            FieldDataSqlService.DeleteFieldDataValues(form.FormId, form.OwnerDbId);
        }

        /// <summary>
        /// Builds a localized label from the instance's name and times, each shown in local time as
        /// time only when it falls today and as a short date and time otherwise. The regular label
        /// shows started and last-change times; the finished label shows only the last change.
        /// </summary>
        public static string FormattedOption(this FieldDataFormInstance formInstance, bool finishedOption = false)
        {
            string FormattedDate(DateTime dt)
            {
                // Relies on the UTC kind set in GetFormInstanceInfo for the conversion to local
                // time.
                var dateTime = dt.ToLocalTime();
                return dateTime.Date == DateTime.Today ? Localization.FormatTime(dateTime, false) : Localization.FormatShortDateTime(dateTime, false, false);
            }

            DateTime started, lastChange;
            string name;
            GetFormInstanceInfo(formInstance, out name, out started, out lastChange);
            if (!finishedOption)
                return Localization.Format("FDReviewForm_Option", name, FormattedDate(started), FormattedDate(lastChange));
            return Localization.Format("FDReviewForm_FinishedOption", name, FormattedDate(lastChange));
        }
    }
}
