/*
 * Reads and writes field data forms, fields, follow-up fields, values, extra values, settings and
 * images through DatabaseService. Reads build a tree: a form gets its fields, and each field gets
 * its owner's values, follow-ups, settings and, when it has a LinkId, values from related items on
 * the current route. Loading recurses, because a value's follow-up loads its own fields, whose
 * values load their own follow-ups. Writes walk the same tree and save children before parents.
 * Three caches hold state: a field list cleared by three subscribed events, per-parent settings
 * kept under a lock, and a known-empty forms cache that DeleteAll replaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.FieldData.Xml;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Unity;

namespace Ralbebex.Mobile.Persistence.FieldData.Services
{
    public class FieldDataServiceSQLite : IFieldDataSqlService
    {
        /// <summary>
        /// Injected by Unity through the Dependency attribute. Every query and write goes through
        /// it, so it must be set before any method runs.
        /// </summary>
        [Dependency]
        public IFieldDataDatabaseService DatabaseService { get; set; }

        [Dependency]
        public ConditionExpressionHelper ConditionHelper { get; set; }

        /// <summary>
        /// Null means the list is not loaded yet or was reset. The getter refills it on the next
        /// read.
        /// </summary>
        private List<FieldDataField> _allFieldDataFields;
        /// <summary>
        /// Loaded once on first use and kept until a logout, trip end or device activation clears
        /// it, so rows written in between are not seen through it.
        /// </summary>
        private List<FieldDataField> AllFieldDataFields
        {
            get
            {
                if (_allFieldDataFields == null)
                {
                    // Only fields with a ParentId are cached, because fields are looked up by
                    // parent form id.
                    _allFieldDataFields = 
                        DatabaseService.Query<FieldDataField>(
                            "select * from FD_Field where ParentId is not null");
                }

                return _allFieldDataFields;
            }
        }

        /// <summary>
        /// The three subscriptions below only null the cached field list. The settings cache and
        /// the known-empty forms cache are left as they are.
        /// </summary>
        [SubscribesTo("LogoutSuccessfull", typeof(EventHandler<LogoutSuccessfulEventArgs>))]
        public void OnLogout(object sender, LogoutSuccessfulEventArgs e)
        {
            ResetMFFieldsCache();
        }

        [SubscribesTo("TripEnded")]
        public void OnTripEnded(object sender, EventArgs e)
        {
            ResetMFFieldsCache();
        }

        [SubscribesTo("DeviceActivated", typeof(EventHandler<ActivationEventArgs>))]
        public void OnDeviceActivated(object sender, ActivationEventArgs e)
        {
            ResetMFFieldsCache();
        }

        private void ResetMFFieldsCache()
        {
            _allFieldDataFields = null;
        }

        public List<IFieldDataForm> GetFieldDataForms(string action, RouteLevel level, StopTypes stopType,
            string ownerId, bool ignoreExpression = false, bool doNotFillFields = false)
        {
            // StopType 99 rows match every stop type. For On_Arrive the On_LateArrival forms go in
            // front, so the result is two blocks, each sorted by name on its own rather than one
            // merged order.
            var formList = DatabaseService.Query<FieldDataForm>(
                "select * from FD_Form where Action = ? and Level = ? and (StopType = ? or StopType = 99) order by Name",
                action, level, stopType);

            // forms for on_arrive also include the forms for on_latearrival
            if (action == "On_Arrive")
                formList.InsertRange(0,
                    DatabaseService.Query<FieldDataForm>(
                        "select * from FD_Form where Action = ? and Level = ? and (StopType = ? or StopType = 99) order by Name",
                        "On_LateArrival", level, stopType));

            // The count is taken after the late-arrival merge but before condition filtering, so
            // forms removed by their expression do not make the action count as empty here.
            if (formList.Count == 0) AddToFormsCache(action, level, stopType);

            // Each form's ConditionExpression is evaluated against ownerId, and forms that fail
            // are dropped. Passing ignoreExpression keeps every matched form.
            if (!ignoreExpression)
                formList.RemoveAll(f => !ConditionHelper.EvaluateConditionExpression(f.ConditionExpression, ownerId));

            // With doNotFillFields, Fields stays as read from the form row, and no field, value or
            // follow-up queries run.
            if (!doNotFillFields)
                foreach (var form in formList)
                    form.Fields = GetFieldDataFields(form.Id, ownerId);

            return formList.Cast<IFieldDataForm>().ToList();
        }

        /// <summary>
        /// One static instance is assigned to every field loaded without follow-ups, so all those
        /// fields share the same list object.
        /// </summary>
        private static List<IFollowUpField> EmptyFupList = new List<IFollowUpField>();

        private bool CheckFormsCache(string formAction, RouteLevel level, object obj) => 
            knownEmptyFormsCache.Check(formAction, level, obj);

        private void AddToFormsCache(string formAction, RouteLevel level, object obj) =>
            knownEmptyFormsCache.Add(formAction, level, obj);

        /// <summary>
        /// Mobile forms keyed by purpose; fields are loaded per form and follow-ups are not
        /// loaded.
        /// </summary>
        public List<IFieldDataForm> GetFieldDataForms(string formAction, RouteLevel level, string ownerId, string purposeId)
        {
            // A hit in the known-empty cache returns the shared emptyList without querying. The
            // same instance comes back on every hit.
            if (CheckFormsCache(formAction, level, purposeId)) return emptyList;

            var forms =
                DatabaseService.Query<FieldDataForm>(
                    "select * from FD_Form where Action = ? and Level = ? and PurposeId = ?", formAction, level,
                    purposeId);

            // A purpose with no forms is recorded so later calls with the same action, level and
            // purpose skip the query.
            if (forms.Count == 0) AddToFormsCache(formAction, level, purposeId);

            return ProcessMobileForms(forms, ownerId);
        }

        /// <summary>
        /// Unlike the purpose overload, this consults no known-empty cache and evaluates no
        /// condition expressions.
        /// </summary>
        public List<IFieldDataForm> GetFormsByWorkflowId(string formAction, RouteLevel level, string ownerId, string workflowId)
        {
            var forms =
                DatabaseService.Query<FieldDataForm>(
                    "select * from FD_Form where Action = ? and Level = ? and WorkflowId = ?", formAction, level,
                    workflowId);

            return ProcessMobileForms(forms, ownerId);
        }

        /// <summary>
        /// Follow-up fields are left empty here: GetFieldDataFields gets false, so each field
        /// gets EmptyFupList.
        /// </summary>
        private List<IFieldDataForm> ProcessMobileForms(List<FieldDataForm> forms, string ownerId)
        {
            // The loop variable is typed as the interface, so the assignment goes through
            // IFieldDataForm.Fields.
            foreach (IFieldDataForm form in forms)
            {
                form.Fields = GetFieldDataFields(form.Id, ownerId, false);
            }

            return forms.Cast<IFieldDataForm>().ToList();
        }

        /// <summary>
        /// Only the first row is used, and its fields are loaded with follow-ups. No condition
        /// expression is evaluated. Null means no form matched.
        /// </summary>
        public IFieldDataForm GetFieldDataFormByName(string action, RouteLevel level, StopTypes stopType,
            string ownerId, string formName)
        {
            var formList =
                DatabaseService.Query<FieldDataForm>(
                    "select * from FD_Form where Action = ? and Level = ? and Name = ? and (StopType = ? or StopType = 99) order by Name",
                    action, level, formName, stopType);

            if (!formList.Any()) return null;

            formList[0].Fields = GetFieldDataFields(formList[0].Id, ownerId);
            return formList[0];
        }

        public IFieldDataForm GetFieldDataFormByKey(string action, string ownerId, RouteLevel level, string purposeId, string formKey)
        {
            // Matches on purpose and form key instead of name and stop type, and otherwise works
            // like GetFieldDataFormByName.
            var formList = DatabaseService.Query<FieldDataForm>("select * from FD_Form where Action = ? and Level = ? and PurposeId = ? and FormKey = ?", action, level, purposeId, formKey);

            if (!formList.Any())
                return null;

            formList[0].Fields = GetFieldDataFields(formList[0].Id, ownerId);
            return formList[0];
        }

        /// <summary>
        /// The default true loads follow-ups per field. Recursion also runs through values:
        /// GetFieldDataValues loads each value's follow-up, whose fields are loaded again with
        /// follow-ups. It ends when no deeper rows exist.
        /// </summary>
        public List<IFieldDataField> GetFieldDataFields(string parentId, string ownerId, bool getFollowUpFields = true)
        {
            var fields = DatabaseService.Query<FieldDataField>("select * from FD_Field where ParentId = ?", parentId);
            return SetupFieldDataFields(fields, ownerId, getFollowUpFields);
        }

        private List<IFieldDataField> SetupFieldDataFields(IEnumerable<FieldDataField> fields, string ownerId, bool getFollowUpFields)
        {
            foreach (var field in fields)
            {
                // Values are per owner, so the same field definition returns different values for
                // different owners.
                field.FieldValues = GetFieldDataValues(field.Id, ownerId);

                if (getFollowUpFields)
                    field.FollowUpFields = GetFollowUps(field.Id, ownerId, field.FieldValues);
                else
                    field.FollowUpFields = EmptyFupList;

                // Settings come from the per-parent cache and do not depend on ownerId.
                field.FieldSettings = GetFieldDataSettings(field.Id);

                // A LinkId makes the field collect values that items related to the owner stored
                // under the same LinkId. They go into LinkIdValues, not FieldValues.
                if (!string.IsNullOrEmpty(field.LinkId))
                {
                    // With no route available, LinkIdValues is left as it was.
                    var route = Resolver.Resolve<IRoute>();
                    if (route != null)
                    {
                        // The owner is the trip item whose Id equals ownerId. If no stop's jobs
                        // contain such an item, the route's selected item is used instead.
                        var owner = route.ServicedTrip.Stops.Where(s => s.HasJobs).SelectMany(s => s.Jobs)
                                        .Where(j => j.HasItems).SelectMany(j => j.Items)
                                        .FirstOrDefault(i => i.Id == ownerId) ?? route.SelectedItem;

                        if (owner != null)
                        {
                            var parentStop = owner.ParentStop;
                            IEnumerable<Item> items = null;

                            //It grouped items so there's all kind of things inside
                            //and the item we got from SUSPEND has the LinkId of the parent 
                            //of the item that actually contains the fvalue.
                            if (parentStop.OriginalStopId != null) //Grouped item, retreive relevant items
                            {
                                // For a grouped stop, items come from the original stop and from
                                // every stop sharing its OriginalStopId, with SKIPPED items left
                                // out. Otherwise only the owner's own stop is used.
                                items = route.ServicedTrip.Stops
                                    .Where(s => s.StopId == parentStop.OriginalStopId || s.OriginalStopId == parentStop.OriginalStopId)
                                    .SelectMany(s => s.Items).Where(i => i.Status != ItemStatus.SKIPPED);
                            }
                            else items = parentStop.Items;
                            
                            if (items != null && items.Any())
                            {
                                // A HashSet makes the owner filter below a constant-time lookup
                                // per value row.
                                var ownerIds = new HashSet<string>(items.Select(i => i.Id));
                                                                 
                                // Example: items A and B share the stop, and FD_Value holds LinkId
                                // L rows owned by A and C. Only A's value text ends up in
                                // LinkIdValues.
                                var linkIdValues = DatabaseService.Query<FieldDataValue>("select * from FD_Value where LinkId = ?", field.LinkId)
                                    .Where(v => ownerIds.Contains(v.OwnerId)).Select(v => v.Value);

                                if (linkIdValues != null)
                                    field.LinkIdValues = linkIdValues.ToList();
                            }
                        }
                    }
                }
            }

            return fields.Cast<IFieldDataField>().ToList();
        }

        public IFollowUpField GetFollowUpByOnSelect(string parentId, string ownerId, string onSelect)
        {
            // Only the first matching follow-up is returned, with its fields fully loaded. Null
            // means none matched.
            var results = DatabaseService.Query<FollowUpField>("select * from FD_FUField where ParentId = ? and OnSelect = ?", parentId, onSelect);
            var fup = results.FirstOrDefault();
            if (fup == null)
                return null;

            fup.Fields = GetFieldDataFields(fup.Id, ownerId);
            return fup;
        }

        public IFollowUpField GetFollowUpByPid(string parentId, string ownerId, string pid)
        {
            var results = DatabaseService.Query<FollowUpField>("select * from FD_FUField where ParentId = ? and Pid = ?", parentId, pid);
            var fup = results.FirstOrDefault();
            if (fup == null)
                return null;

            fup.Fields = GetFieldDataFields(fup.Id, ownerId);
            return fup;
        }

        /// <summary>
        /// Several follow-ups may share a ValueId. The first whose OnSelect is null, or equals the
        /// value ignoring case, wins. For example, OnSelect "Yes" matches value "yes".
        /// </summary>
        public IFollowUpField GetFollowUpByValueId(string parentId, string ownerId, string valueId, string value)
        {
            var results = DatabaseService.Query<FollowUpField>("select * from FD_FUField where ParentId = ? and ValueId = ?", parentId, valueId);
            var fup = results.FirstOrDefault(f => (f.OnSelect?.Equals(value, StringComparison.InvariantCultureIgnoreCase) ?? true));
            if (fup == null)
                return null;

            fup.Fields = GetFieldDataFields(fup.Id, ownerId);
            return fup;
        }

        public List<IFollowUpField> GetFollowUps(string parentId, string ownerId, List<IFieldDataValue> fdValues)
        {
            // A null value list is treated as empty.
            var valueIds = fdValues?.Select(v => v.Id).ToList() ?? new List<string>();
            var args = new List<object> { parentId };
            args.AddRange(valueIds);

            // One placeholder is emitted per value id. For ids v1 and v2 the clause is "in (?,?)"
            // and the arguments are parentId, v1, v2, in that order. Follow-ups with a null
            // ValueId match regardless of the values.
            var fups = DatabaseService.Query<FollowUpField>(
                "select * from FD_FUField where ParentId = ? and (ValueId is NULL or ValueId in (" +
                string.Join(",", valueIds.Select(id => "?")) + "))",
                args.ToArray());

            // Fields under these follow-ups get no follow-ups of their own, which stops recursion
            // at this level.
            foreach (var f in fups)
                f.Fields = GetFieldDataFields(f.Id, ownerId, false);

            return fups.Cast<IFollowUpField>().ToList();
        }

        /// <summary>
        /// Matches on the value text alone and takes the first row. It gets extra values but no
        /// follow-up field.
        /// </summary>
        public IFieldDataValue GetFieldDataValue(string value)
        {
            var values = DatabaseService.Query<FieldDataValue>("select * from FD_Value where Value = ?", value)
                .Cast<IFieldDataValue>();
            var fdValue = values.FirstOrDefault();

            if (fdValue != null)
                SetExtraValues(fdValue);

            return fdValue;
        }

        public List<IFieldDataValue> GetFieldDataValues(string parentId, string ownerId)
        {
            var fdValues =
                DatabaseService.Query<FieldDataValue>("select * from FD_Value where ParentId = ? and OwnerId = ?",
                    parentId, ownerId).ToList();
            // Each value's follow-up is looked up by its id and text, which can recurse into
            // further fields and values.
            foreach (var fdValue in fdValues)
                fdValue.FollowUpField = GetFollowUpByValueId(parentId, ownerId, fdValue.Id, fdValue.Value);

            fdValues.ForEach(SetExtraValues);
            return fdValues.Cast<IFieldDataValue>().ToList();
        }

        /// <summary>
        /// Extra values are linked to a value by storing the value's Id as their OwnerId.
        /// </summary>
        private IEnumerable<FieldDataExtraValue> GetExtraValues(IFieldDataValue value) =>
            DatabaseService.Query<FieldDataExtraValue>("select * from FD_ExtValue where OwnerId = ?", value.Id);

        private List<string> GetExtraValuesStrings(IFieldDataValue value) => GetExtraValues(value)
                                                                                       ?.Select(x => x.Value)
                                                                                       ?.ToList();

        private void SetExtraValues(IFieldDataValue value) => value.ExtValues = GetExtraValuesStrings(value);

        /// <summary>
        /// Returns the ValueId of the follow-up that is the field's parent. Fields whose parent is
        /// not in the map, such as fields directly on a form, get null.
        /// </summary>
        private string ParentValueId(Dictionary<string, FollowUpField> followUpFields, string parentId)
            => followUpFields.ContainsKey(parentId) ? followUpFields[parentId].ValueId : null;

        /// <summary>
        /// Builds a flat list of all non-empty values for one owner, each joined with its field's
        /// type, name and id, and its parent follow-up's ValueId.
        /// </summary>
        public List<IFieldDataValueWithType> GetFieldDataValuesByOwner(string ownerId)
        {
            var values = DatabaseService
                .Query<FieldDataValue>("select * from FD_Value where OwnerId = ?", ownerId)
                .Where(v => !string.IsNullOrEmpty(v.Value));

            if (values != null && values.Any())
            {
                // One query runs per distinct parent id. Duplicate field rows are collapsed by Id
                // before the dictionary is built, because ToDictionary throws on a repeated key.
                var fields = values.Select(v => v.ParentId).Distinct()
                    .SelectMany(id => DatabaseService.Query<FieldDataField>("SELECT * from FD_Field where id = ?", id))
                    .DistinctBy(fdf => fdf.Id).ToDictionary(fdf => fdf.Id);

                if (fields.Count > 0)
                {
                    // Only fields whose ParentId names a follow-up field find a row here. Their
                    // follow-ups are deduplicated by Id for the same reason as above.
                    var fupFields = fields.SelectMany(field =>
                            DatabaseService.Query<FollowUpField>("select * from FD_FUField where Id = ?",
                                field.Value.ParentId))
                        .DistinctBy(fup => fup.Id).ToDictionary(fup => fup.Id);

                    // Values whose parent field was not found are dropped. For example, a value
                    // whose ParentId matches no FD_Field Id is not returned.
                    return values.Select(v =>
                        {
                            fields.TryGetValue(v.ParentId, out var fld);

                            return (Fld: fld, V: v);
                        }).Where(t => t.Fld != null)
                        .Select(t => new FieldDataValueWithType()
                        {
                            Value = t.V.Value,
                            ValueId = ParentValueId(fupFields, t.Fld.ParentId),
                            Label = t.V.Label,
                            ExtValues = GetExtraValuesStrings(t.V),
                            FieldType = t.Fld.Type,
                            FieldName = t.Fld.Name,
                            FieldId = t.Fld.FieldId,
                            Id = t.V.Id
                        }).Cast<IFieldDataValueWithType>().ToList();
                }
            }

            // Reached when the owner has no non-empty values or none of their fields exist. A new
            // list is returned each time.
            return new List<IFieldDataValueWithType>();
        }

        public IFieldDataImage GetFieldDataImage(string entityId) =>
            DatabaseService.Query<FieldDataImage>("select * from FD_Image where Id = ?", entityId)
                .Cast<IFieldDataImage>().FirstOrDefault();
        public List<IFieldDataImage> GetFieldDataImages(string ownerId) =>
            DatabaseService.Query<FieldDataImage>("select * from FD_Image where OwnerId = ?", ownerId)
                .Cast<IFieldDataImage>().ToList();

        /// <summary>
        /// Only the ImageThumb column is selected, so only the thumbnail is filled in from the row.
        /// </summary>
        public IFieldDataImage GetFieldDataImageThumb(string entityId) =>
            DatabaseService
                .Query<FieldDataImage>("select ImageThumb from FD_Image where Id = ?", entityId)
                .Cast<IFieldDataImage>().FirstOrDefault();

        /// <summary>
        /// Maps a parent id to its setting values. Nothing in this class removes entries, so
        /// settings stay as first read for the lifetime of the instance.
        /// </summary>
        private Dictionary<string, List<IFieldDataValue>> knownFDSettings = new Dictionary<string, List<IFieldDataValue>>();

        private readonly List<IFieldDataForm> emptyList = new List<IFieldDataForm>();

        /// <summary>
        /// DeleteAll replaces this with a new instance, which forgets every form recorded as empty.
        /// </summary>
        private KnownEmptyForms knownEmptyFormsCache = new KnownEmptyForms();

        public List<IFieldDataValue> GetFieldDataSettings(string parentId)
        {
            // The lock covers check, query and Add together, so two threads cannot both miss and
            // then Add the same key, which Dictionary.Add would reject with an exception.
            lock (fdSettingsLock)
            {
                if (knownFDSettings.TryGetValue(parentId, out var values))
                    return values;

                // Settings are the values of a parent that have no owner.
                values = DatabaseService.Query<FieldDataValue>(
                        "select * from FD_Value where ParentId = ? and OwnerId is null",
                        parentId).Cast<IFieldDataValue>()
                    .ToList();

                knownFDSettings.Add(parentId, values);
                return values;
            }
        }

        public void SaveFieldDataForm(FieldDataFormXml form)
        {
            SaveFieldDataForm(new FieldDataForm().FromXml(form));
        }

        public void SaveFieldDataForm(MobileFormXml form)
        {
            // Each form inside the mobile XML is converted together with its enclosing document
            // and saved through the IFieldDataForm overload.
            form.Forms.ForEach(f => { SaveFieldDataForm(new FieldDataForm().FromMobileForm(f, form)); });
        }

        public void SaveFieldDataForm(IFieldDataForm form)
        {
            // Fields are written before the form row, and each field writes its own children
            // first.
            SaveFieldDataFields(form.Fields);
            DatabaseService.InsertOrReplace(form, typeof(FieldDataForm));
        }

        public void SaveFieldDataFields(List<IFieldDataField> fields)
        {
            // Each element is cast to FieldDataField in the foreach, so any other IFieldDataField
            // implementation throws InvalidCastException.
            if(fields?.Count > 0)
                foreach (FieldDataField field in fields)
                    SaveFieldDataField(field);
        }

        public void SaveFieldDataField(IFieldDataField field)
        {
            if (field == null) return;

            // Follow-ups, then values, then settings, then the field itself. Values and settings
            // are both stored in FD_Value.
            SaveFollowUpFields(field.FollowUpFields);
            SaveFieldDataValues(field.FieldValues);
            SaveFieldDataValues(field.FieldSettings);
            DatabaseService.InsertOrReplace(field);
        }

        public void SaveFollowUpFields(List<IFollowUpField> fups)
        {
            if (fups == null) return;
            foreach (var fup in fups)
                SaveFollowUpField(fup);
        }

        public void SaveFollowUpField(IFollowUpField fup)
        {
            if (fup == null) return;

            SaveFieldDataFields(fup.Fields);
            DatabaseService.InsertOrReplace(fup);
        }

        public void SaveFieldDataValues(List<IFieldDataValue> values)
        {
            if (values == null || values.Count <= 0) return;
            // Follow-ups attached to values are saved first, then each value's extra values are
            // replaced, then all values are written in one call.
            SaveFollowUpFields(values.Where(v => v.FollowUpField != null).Select(fup => fup.FollowUpField).ToList());
            foreach (var v in values)
                SaveFieldDataExtraValue(v);

            DatabaseService.InsertOrReplaceAll(values, typeof(FieldDataValue));
        }

        public void SaveFieldDataValue(IFieldDataValue value)
        {
            if (value == null) return;
            SaveFollowUpField(value.FollowUpField);
            SaveFieldDataExtraValue(value);
            DatabaseService.InsertOrReplace(value, typeof(FieldDataValue));
        }

        public void SaveFieldDataExtraValue(IFieldDataValue value)
        {
            // Extra values are replaced, not merged. Old ["a","b"] with new ["c"] deletes a and b
            // and inserts c. A null ExtValues leaves the value with none.
            var oldValues = GetExtraValues(value);
            if (oldValues != null)
                oldValues.ForEach(oldValue => { DatabaseService.Delete(oldValue); });

            if (value.ExtValues != null)
            {
                var values = value.ExtValues.Select(str => new FieldDataExtraValue{Value = str, OwnerId = value.Id} );
                DatabaseService.InsertOrReplaceAll(values, typeof(FieldDataExtraValue));
            }
        }

        #region FieldDataValueImage

        public void SaveFieldDataImages(List<IFieldDataImage> values)
        {
            if (values == null || values.Count <= 0) return;
            DatabaseService.InsertOrReplaceAll(values, typeof(FieldDataImage));
        }

        public void SaveFieldDataImage(IFieldDataImage value)
        {
            if (value == null) return;
            DatabaseService.InsertOrReplace(value, typeof(FieldDataImage));
        }

        #endregion

        #region delete

        /// <summary>
        /// Removes forms, fields, follow-ups, values and extra values. Images, the settings cache
        /// and the cached field list are left as they are.
        /// </summary>
        public void DeleteAll()
        {
            DatabaseService.DeleteAll<FieldDataValue>();
            DatabaseService.DeleteAll<FollowUpField>();
            DatabaseService.DeleteAll<FieldDataField>();
            DatabaseService.DeleteAll<FieldDataForm>();
            DatabaseService.DeleteAll<FieldDataExtraValue>();

            knownEmptyFormsCache = new KnownEmptyForms();
        }
        /// <summary>
        /// Values stored directly against a stop use the stop id as both parent and owner.
        /// </summary>
        public void DeleteFieldDataValues(string stopId) => DeleteFieldDataValues(stopId, stopId);

        /// <summary>
        /// Only values and their extra values are deleted. The follow-up fields that
        /// GetFieldDataValues attached are not.
        /// </summary>
        public void DeleteFieldDataValues(string parentId, string ownerId) =>
            GetFieldDataValues(parentId, ownerId)?.ForEach(v => { DeleteFieldDataValue(v); });

        public void DeleteFieldDataValue(IFieldDataValue value)
        {
            // The cast requires a FieldDataValue instance and throws for any other implementation.
            DatabaseService.Delete((FieldDataValue) value);
            var oldValues = GetExtraValues(value);
            if (oldValues == null)
                return;

            oldValues.ForEach(oldValue => { DatabaseService.Delete(oldValue); });
        }

        public void DeleteFieldDataImages(string stopId) => GetFieldDataImages(stopId)?.ForEach(i => { DeleteFieldDataImage(i); });
        public void DeleteFieldDataImage(IFieldDataImage value) => DatabaseService.Delete((FieldDataImage) value);

        #endregion

        /// <summary>
        /// Only OwnerId changes. Extra values are keyed by the value's Id, so they stay attached
        /// without any update.
        /// </summary>
        public void UpdateFieldDataValuesOwner(string oldOwnerId, string newOwnerId)
        {
            var values = DatabaseService.Query<FieldDataValue>("select * from FD_Value where OwnerId = ?", oldOwnerId);
            if (values.Any())
            {
                values.ForEach(v => { v.OwnerId = newOwnerId; });
                DatabaseService.InsertOrReplaceAll(values, typeof(FieldDataValue));
            }
        }

        /// <summary>
        /// Copies one owner's values for a field to another owner, recursing into follow-up fields.
        /// Nested copies get fupFldId, the matching field in the cloned follow-up by FieldId, as
        /// their new ParentId.
        /// </summary>
        public void CopyField(IFieldDataField field, string ownerId, string newOwnerId, string fupFldId = null)
        {
            GetFieldDataValues(field.Id, ownerId).ForEach(val =>
            {
                var newVal = val.Clone(field.Id);

                if (val.FollowUpField != null)
                {
                    var newFup = val.FollowUpField.Clone(field.Id);
                    // The cloned follow-up is linked to the cloned value through its Id, so
                    // GetFollowUpByValueId finds it for the new value.
                    newFup.ValueId = newVal.Id;
                    newVal.FollowUpField = newFup;

                    // First throws if the cloned follow-up has no field with the same FieldId as
                    // the source field.
                    val.FollowUpField.Fields.ForEach(f => this.CopyField(f, ownerId, newOwnerId, newFup.Fields.First(fld => fld.FieldId == f.FieldId).Id));
                }

                newVal.OwnerId = newOwnerId;

                if (!string.IsNullOrEmpty(fupFldId))
                    newVal.ParentId = fupFldId;

                // SaveFieldDataValue writes the cloned follow-up and extra values before the value
                // itself.
                this.SaveFieldDataValue(newVal);
            });
        }

        /// <summary>
        /// Guards only the settings cache in GetFieldDataSettings.
        /// </summary>
        private readonly object fdSettingsLock = new object();
    }
}
