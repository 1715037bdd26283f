/*
 * Builds the serialized login response for a device, choosing between a full configuration sync
 * and a plain credential check based on the fullAdminSync argument. BuildResponse fills the
 * envelope, hashes the device's driver password and, on a full sync, calls the Add methods in a
 * fixed order. Those methods copy rows from MemTableStore record stores and preference and Config
 * values into the response. Username, FoundUserId, Sha1Password and RespCode are instance state
 * shared by these methods: ValidateUser and AddUsers update the result code and the matched user,
 * and AddPreferences later reads that match through GetFoundUser. Whatever RespCode holds at the
 * end becomes the response's Res field, even when an exception cut the build short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Unity;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using GARVEVEX.Foundation.Scanning.Models;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    /// <summary>
    /// Holds per-call state in instance properties, so the order of the private calls inside
    /// BuildResponse matters. Its dependencies are set by the container through the [Dependency]
    /// properties.
    /// </summary>
    public class LoginResponseBuilder
    {
        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        /// <summary>
        /// Permission ids compared against HandheldUserPermissionRecord.permissionId in
        /// AddUserPermissions; rows with any other id set no flag.
        /// </summary>
        const int SERVICE_PERMISSION_ID = 101;
        const int RECEIVER_PERMISSION_ID = 102;

        /// <summary>
        /// Text values written into the string-typed cfg switches in AddPreferences, which expects
        /// the literal words rather than "1"/"0".
        /// </summary>
        static string wGlnFalse = "false";
        static string wGlnTrue = "true";

        /// <summary>
        /// Set again at the start of every BuildResponse call. ValidateUser reads it to choose
        /// between ConfigurationSuccess and OperationSuccess.
        /// </summary>
        public bool FullAdminSync { get; set; }

        /// <summary>
        /// The login name from the request's Id. ValidateUser compares it to each user name with
        /// ordinary case-sensitive string equality.
        /// </summary>
        protected string Username {get; set;}
        /// <summary>
        /// Null until AddUsers finds a user whose name matches. GetFoundUser treats null as "no
        /// matched user", which turns off the receiver-specific settings in AddPreferences.
        /// </summary>
        protected string FoundUserId {get; set;}
        /// <summary>
        /// SHA-1 of the password held in the resolved IDeviceInfo, not of anything in the request.
        /// ValidateUser compares it to the stored user password.
        /// </summary>
        protected string Sha1Password {get; set;}
        /// <summary>
        /// The outcome code that ends up in the response. Each step may overwrite it, so the last
        /// assignment before serialization wins.
        /// </summary>
        protected WirelessResponseCodes RespCode {get; set;}

        public LoginResponseBuilder()
        {
        }

        /// <summary>
        /// Returns the serialized LoginResponse. Example: a full sync where the name matches and
        /// the password is correct leaves RespCode at ConfigurationSuccess, and Res becomes that
        /// enum's integer as text. A non-full call with an unknown name leaves it at
        /// OperationFailed.
        /// </summary>
        public string BuildResponse(LoginRequest req, bool fullAdminSync)
        {
            FullAdminSync = fullAdminSync;

            LoginResponse resp = new LoginResponse();

            resp.Type = req.Cmd;
            resp.TStamp = DateTimeUtil.UtcNowString();
            resp.OrgId = Config.DeviceInfo.OrgId;
            // Starts as a failure so that a path that never matches a user reports
            // OperationFailed. On the full path, AddUsers replaces it with InvalidLoginName when
            // nothing matches.
            RespCode = WirelessResponseCodes.OperationFailed;

            try
            {
                Username = req.Id;
                // Clears any match left by a previous call on this instance. Otherwise
                // GetFoundUser could pick a user from an earlier login.
                FoundUserId = null;
                var driver = Container.Resolve<IDeviceInfo>();
                Sha1Password = Crypto.CalculateSHA1(driver.DriverPassword);
                if (FullAdminSync == true)
                {
                    resp.Cfg = new SyncResponseCfg();
                    resp.Cfg.Ver = Config.MlConfiguration.Ver;
                    resp.Cfg.TStamp = DateTimeUtil.UtcNowString();
                    // The mode goes out as the numeric value of ApplicationModes.EOT converted to
                    // text.
                    resp.Cfg.appMode = ((int) ApplicationModes.EOT).ToString();

                    // Reset before AddPreferences reads PreferenceMap.GetMap, so the preferences
                    // used in this response come from the reset map.
                    PreferenceMap.Reset();

                    // Must run before AddPreferences. It sets RespCode and FoundUserId and fills
                    // resp.Users, and GetFoundUser needs both to decide the route-entry and
                    // reconcile settings.
                    AddUsers(resp);
                    AddPreferences(resp);
                    // Runs after AddPreferences, so values it assigns replace those set there. For
                    // example, cfg.flagexp is set to null by AddPreferences and then to
                    // Config.FlagExp here.
                    AddWGlnPassThruConfigSettings(resp.Cfg);
                    AddPurposes(resp);
                    AddPurposeCategories(resp);
                    AddReasons(resp);
                    AddDispositions(resp);
                    AddRouteTemplates(resp);
                    AddAssets(resp);
                    AddCenterData(resp);
                    // Receipt images are added only when at least one complete receipt format was
                    // built; otherwise ReceiptImages stays unset.
                    if (AddReceiptFormats(resp))
                    {
                        AddReceiptImages(resp);
                    }
                    var mfBuilder = new MobileFormsBuilder(Container);
                    resp.MobileFormsXml = mfBuilder.Build();
                }
                else
                {
                    // Without a full sync, the name and password are checked only against the
                    // users already stored in Config. No user list or settings are added to the
                    // response.
                    CheckConfigUsers(resp);
                }    
            }
            catch (Exception exp)
            {
                // Any failure in the steps above ends up here. The code becomes InternalError, but
                // the partly filled response is still serialized and returned.
                Container.Resolve<ILoggerService>().Error(exp, "Error building Login response");
                RespCode = WirelessResponseCodes.InternalError;
            }

            // Res carries the numeric value of the code as text.
            resp.Res = ((int)RespCode).ToString();

            return WGlnCommHelper.SerializeBody<LoginResponse>(resp);
        }

        /// <summary>
        /// Walks Config.Users looking for the request's user name. The first user whose name
        /// matches ends the search, even when its password failed. resp.Name is then read from the
        /// saved driver options; AddUsers stores UserNameFull there during a full sync. With no
        /// users in Config, nothing changes and RespCode stays OperationFailed.
        /// </summary>
        public void CheckConfigUsers(LoginResponse resp)
        {
            var config = Config;
            if (config.Users != null && config.Users.User != null)
            {
                var users = config.Users.User;
                
                foreach (var user in users)
                {
                    if (ValidateUser(user))
                    {
                        resp.Name = Container.Resolve<IDriverOptionsService>().GetDriverOptions().UserNameFull;
                        return;
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns true whenever the name matches, whether or not the password check passed;
        /// callers use true only to stop searching. The password is compared only when
        /// Config.PasswordRequired is set. On a mismatch the code becomes InvalidPasswordDriver and
        /// the driver options are left untouched. On success the code is set and the user's id,
        /// name and stored password are saved as the current driver.
        /// </summary>
        private bool ValidateUser(SyncResponseUser user)
        {
            var found = (user.Name == Username);
            if (found)
            {
                if (Config.PasswordRequired && user.Password != Sha1Password)
                {
                    RespCode = WirelessResponseCodes.InvalidPasswordDriver;
                    return found;
                }

                RespCode = FullAdminSync ? WirelessResponseCodes.ConfigurationSuccess : WirelessResponseCodes.OperationSuccess;
                UpdateDriverOptions(user);
            }
            return found;
        }

        /// <summary>
        /// Read-modify-write of the driver options: the current options are loaded, the user fields
        /// are replaced and the whole object is saved back. Other fields keep their previous
        /// values.
        /// </summary>
        private void UpdateDriverOptions(SyncResponseUser user)
        {
            var drvOptnSrv = Container.Resolve<IDriverOptionsService>();
            var lastDs = drvOptnSrv.GetDriverOptions();
            lastDs.UserId = user.UserId;
            lastDs.UserName = user.Name;
            lastDs.UserPassword = user.Password;
            drvOptnSrv.SaveDriverOptions(lastDs);
        }

        /// <summary>
        /// Converts every PurposeRecord in the store into a response purpose. Each element is
        /// expected to be a PurposeRecord; any other element leaves oPurpose null, and the
        /// resulting exception ends in InternalError through BuildResponse.
        /// </summary>
        private void AddPurposes(ConfigResponseBase resp)
        {
            var t = MemTableStore.getMemRecordStore("PurposeRecord");
            var l = new List<SyncResponsePurpose>();

            foreach (var el in t)
            {
                var oPurpose = el as PurposeRecord;
                var p = new SyncResponsePurpose();
                p.PurposeId = oPurpose.purposeId.ToString();
                p.Key = oPurpose.purposeNumber;
                p.Name = oPurpose.name;
                p.TruncatedName = oPurpose.truncatedName;
                p.Abbr = oPurpose.mnemonic;
                p.PurposeCategoryId = oPurpose.purposeCategoryId.ToString();
                p.ServiceSequence = oPurpose.serviceSequence;
                p.BarcodeValues = oPurpose.barcodeValues;
                p.AltLanguageName = oPurpose.altLanguageName;
                // Inverted on purpose: a set skip flag means departure reconcile is disabled. So
                // skipItemReconcileFl true gives DepartureReconcileEnabled false.
                p.DepartureReconcileEnabled = !oPurpose.skipItemReconcileFl.ToBool();
                p.AddItemEnabled = oPurpose.allowAddItemFl.ToBool();
                p.ArrivalReconcileEnabled = oPurpose.arrivalReconcileFl.ToBool();
                p.OverfulfillEnabled = oPurpose.allowOverfulfillFl.ToBool();
                p.ReceiveMultiQtyOnceEnabled = oPurpose.receiveMultiQtyOnceFl.ToBool();
                p.RollupEnabled = oPurpose.rollupEnabledFl.ToBool();
                p.ScanCompletesItemEnabled = oPurpose.scanCompletesItemFl.ToBool();
                p.ScanPercentEnabled = oPurpose.scanPercentFl.ToBool();
                p.ServiceAllEnabled = oPurpose.allowServiceAllFl.ToBool();
                p.ScanItemsRequired = oPurpose.scanItemsFl.ToBool();
                p.ReturnAuthRequired = oPurpose.returnAuthRequiredFl.ToBool();
                l.Add(p);
            }

            // Assigned even when the store is empty, so the response then carries an empty purpose
            // list rather than none.
            resp.Purposes = new SyncResponsePurposes();
            resp.Purposes.Purpose = l;
        }

        /// <summary>
        /// Same pattern as AddPurposes, for purpose categories. Numeric ids become text, and the
        /// three calc flags become booleans.
        /// </summary>
        private void AddPurposeCategories(ConfigResponseBase resp)
        {
            var t = MemTableStore.getMemRecordStore("PurposeCategoryRecord");
            var l = new List<SyncResponsePurposeCategory>();

            foreach (var el in t)
            {
                var oPurpCat = el as PurposeCategoryRecord;
                var p = new SyncResponsePurposeCategory
                {
                    PurposeCategoryId = oPurpCat.purposeCategoryId.ToString(),
                    Key = oPurpCat.purposeCategoryNumber,
                    Code = oPurpCat.code,
                    AltLanguageInfo = oPurpCat.altLanguageInfo,
                    ServiceSequence = oPurpCat.serviceSequence,
                    CreditType = oPurpCat.debitOrCredit,
                    CalcFulfilled = oPurpCat.calcFulfilledFl.ToBool(),
                    CalcUnderFulfilled = oPurpCat.calcUnderFulfilledFl.ToBool(),
                    CalcOverFulfilled = oPurpCat.calcOverFulfilledFl.ToBool()
                };
                l.Add(p);
            }

            // Always assigned; an empty store gives an empty list.
            resp.PurposeCategories = new SyncResponsePurposeCategories();
            resp.PurposeCategories.PurposeCategory = l;
        }

        /// <summary>
        /// Copies center reasons. The reason's name becomes Code and its description becomes Label.
        /// purposeIds is passed through unchanged as PurposeIdStr.
        /// </summary>
        private void AddReasons(ConfigResponseBase resp)
        {
            var t = MemTableStore.getMemRecordStore("CenterReasonRecord");
            var l = new List<SyncResponseReason>();

            foreach (var el in t)
            {
                var oReason = el as CenterReasonRecord;
                var p = new SyncResponseReason()
                {
                    ReasonId = oReason.reasonId.ToString(),
                    ReasonCategoryId = oReason.categoryId.ToString(),
                    Code = oReason.reasonName,
                    Label = oReason.reasonDescription,
                    PurposeIdStr = oReason.purposeIds,
                    BreakTimeInMinutes = oReason.breakTimeInMinutes,
                    ReopenEnabled = oReason.allowReopenFl.ToBool(),
                    DispositionEnabled = oReason.dispositionFl.ToBool()
                };
                l.Add(p);
            }

            resp.Reasons = new SyncResponseReasons();
            resp.Reasons.Reason = l;
        }

        /// <summary>
        /// Copies dispositions, mapping name to Code and description to Label.
        /// </summary>
        private void AddDispositions(ConfigResponseBase resp)
        {
            var t = MemTableStore.getMemRecordStore("DispositionRecord");
            var l = new List<SyncResponseDisposition>();

            foreach (var el in t)
            {
                var oDisp = el as DispositionRecord;
                var p = new SyncResponseDisposition
                {
                    DispositionId = oDisp.dispositionId.ToString(),
                    Code = oDisp.name,
                    Label = oDisp.description
                };
                l.Add(p);
            }

            resp.Dispositions = new SyncResponseDispositions();
            resp.Dispositions.List = l;
        }

        /// <summary>
        /// Copies route records as route templates. Each record's transfer center number becomes
        /// TransferSubOrgKey.
        /// </summary>
        private void AddRouteTemplates(ConfigResponseBase resp)
        {
            var t = MemTableStore.getMemRecordStore("RouteRecord");
            var l = new List<SyncResponseRouteTemplate>();

            foreach (var el in t)
            {
                var oRoute = el as RouteRecord;
                var p = new SyncResponseRouteTemplate()
                {
                    RouteTemplateId = oRoute.routeId.ToString(),
                    Key = oRoute.routeNumber,
                    TransferSubOrgKey = oRoute.transferCenterNumber
                };
                l.Add(p);
            }

            resp.RouteTemplates = new SyncResponseRouteTemplates();
            resp.RouteTemplates.RouteTemplate = l;
        }

        /// <summary>
        /// Copies vehicles as assets. Every asset is given the fixed type "Truck" regardless of the
        /// record.
        /// </summary>
        private void AddAssets(ConfigResponseBase resp)
        {
            var t = MemTableStore.getMemRecordStore("VehicleRecord");
            var l = new List<SyncResponseAsset>();

            foreach (var el in t)
            {
                var oAsset = el as VehicleRecord;
                var p = new SyncResponseAsset()
                {
                    AssetId = oAsset.vehicleId.ToString(),
                    Key = oAsset.vehicleNumber,
                    AlternateKey = oAsset.alternateVehicleNumber,
                    Type = "Truck"
                };
                l.Add(p);
            }

            resp.Assets = new SyncResponseAssets();
            resp.Assets.Asset = l;
        }

        /// <summary>
        /// Uses only the record at index 0 of the center store. The null check skips every center
        /// field when that position yields nothing usable as a CenterRecord.
        /// </summary>
        private void AddCenterData(ConfigResponseBase resp)
        {
            var t = MemTableStore.getMemRecordStore("CenterRecord");
            var oCenter = t.GetRecordByIndex(0) as CenterRecord;

            if (oCenter != null)
            {
                // Replaces the timestamp set earlier from the local clock with the center's server
                // time converted to UTC.
                resp.TStamp = DateTimeUtil.ToString(oCenter.currentServerTime.ToUniversalTime());
                // Integer division drops partial hours and truncates toward zero. For example, 330
                // minutes gives "5", -300 gives "-5" and -330 also gives "-5".
                resp.UTCOffset = (oCenter.gMTOffsetMinutes / 60).ToString();
                // GroupName exists only on LoginResponse, so it is set only when the response is
                // one.
                if (resp is LoginResponse lResp)
                {
                    lResp.GroupName = oCenter.centerNumber;
                }
            }
        }

        /// <summary>
        /// Builds the user list and finds the login user in the same pass. Only users up to and
        /// including the first name match are passed to ValidateUser, so a later user with the same
        /// name cannot change RespCode. A name match with a wrong password still counts as the
        /// target: FoundUserId and the full name are saved, and RespCode stays
        /// InvalidPasswordDriver.
        /// </summary>
        private void AddUsers(LoginResponse resp)
        {
            var t = MemTableStore.getMemRecordStore("UserRecord");

            // Maps to track permissions for the users in parallel maps
            var usrDict = new Dictionary<int, SyncResponseUser>();
            // Holds the same objects as usrDict, so permission flags set through the dictionary
            // later show up in this list, which is what gets serialized.
            var usrsList = new List<SyncResponseUser>();

            var isTarget = false;
            // Build a list of possibilities for login matching
            foreach (var el in t)
            {
                var oUser = el as UserRecord;
                var p = new SyncResponseUser()
                {
                    UserId = oUser.userId.ToString(),
                    Name = oUser.userName,
                    Password = oUser.password
                };
                // Dictionary.Add throws on a repeated userId. That exception reaches BuildResponse
                // and turns the result into InternalError.
                usrDict.Add(oUser.userId, p);
                usrsList.Add(p);

                if (!isTarget)
                {
                    isTarget = ValidateUser(p);
                    if (isTarget)
                    {
                        FoundUserId = p.UserId; // Find out the matched id for setting Can Receive/Service flags later
                        // The display name is first and last name joined by one space, for example
                        // "Ann" and "Lee" give "Ann Lee".
                        resp.Name = oUser.firstName + " " + oUser.lastName;
                        var drvOptnSrv = Container.Resolve<IDriverOptionsService>();
                        var lastDs = drvOptnSrv.GetDriverOptions();
                        // Saved so that a later non-full login can return this name through
                        // CheckConfigUsers.
                        lastDs.UserNameFull = resp.Name;
                        drvOptnSrv.SaveDriverOptions(lastDs);
                    }
                }
            }

            // When no name matched, this replaces OperationFailed with InvalidLoginName.
            if (!isTarget)
            {
                // The login name given didn't match any from config
                RespCode = WirelessResponseCodes.InvalidLoginName;
            }

            // Runs after the loop, so every user is in the map before the permission rows are
            // applied.
            AddUserPermissions(usrDict);

            // Stop changing the list and put it in the response for serialization
            resp.Users = new SyncResponseUsers();
            resp.Users.User = usrsList;
        }
       
        /// <summary>
        /// Applies permission rows by user id. Rows for users not in the map are ignored. Flags are
        /// only ever set to true, so a user with both a service and a receiver row gets both.
        /// </summary>
        private void AddUserPermissions(Dictionary<int, SyncResponseUser> map)
        {
            // Fill in the Service/Receive permissions from linking table
            var t = MemTableStore.getMemRecordStore("HandheldUserPermissionRecord");
            foreach (var el in t)
            {
                var oPriv = el as HandheldUserPermissionRecord;
                SyncResponseUser p = null;
                if (map.TryGetValue(oPriv.userId, out p))
                {
                    if (oPriv.permissionId == SERVICE_PERMISSION_ID)
                    {
                        p.CanService = true;
                    }
                    else if (oPriv.permissionId == RECEIVER_PERMISSION_ID)
                    {
                        p.CanReceive = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// Rebuilds receipt formats that are split across several records. jsData is appended
        /// record by record until one has lastFl set, and that record supplies the id, name and
        /// other fields. Example: records A (lastFl 0), B (0) and C (1) give one format with C's id
        /// and JSData A+B+C. Records after the last flagged one produce no format. Returns whether
        /// any format was built.
        /// </summary>
        private bool AddReceiptFormats(ConfigResponseBase resp)
        {
            var t = MemTableStore.getMemRecordStore("ReceiptFormatRecord");
            var l = new List<SyncResponseReceiptFormat>();

            // The receipt formats will be ordered so that the field keys come first and the
            // template comes last, so should be safe to append in this order.
            var sb = new StringBuilder();
            foreach (var el in t)
            {
                var oFmt = el as ReceiptFormatRecord;

                // Append js data
                sb.Append(oFmt.jsData);

                // If this one is the "last" one then close out the packet
                if (oFmt.lastFl != 0)
                {
                    var p = new SyncResponseReceiptFormat()
                    {
                        ReceiptFormatId = oFmt.receiptFormatId.ToString(),
                        Name = oFmt.name,
                        WorkflowId = oFmt.workflowId,
                        ReceiptFormatType = (ReceiptFormatType)oFmt.receiptFormatTypeId,
                        TablesUsed = oFmt.tablesUsed,
                        JSData = sb.ToString(),
                        DefaultBefore = oFmt.defaultBeforeFl.ToBool(),
                        DefaultDuring = oFmt.defaultDuringFl.ToBool(),
                        DefaultAfter = oFmt.defaultAfterFl.ToBool()
                    };
                    l.Add(p);

                    // Reset for next one
                    sb.Clear();
                }
            }

            // With no complete format, ReceiptFormats is left unset instead of being an empty
            // list, and the caller also skips the images.
            var hasFormats = l.Any();
            if (hasFormats)
            {
                resp.ReceiptFormats = new SyncResponseReceiptFormats();
                resp.ReceiptFormats.List = l;
            }
            return hasFormats;
        }

        /// <summary>
        /// Copies every receipt image record, passing name and data through unchanged.
        /// </summary>
        private void AddReceiptImages(ConfigResponseBase resp)
        {
            var t = MemTableStore.getMemRecordStore("ReceiptImageRecord");
            var l = new List<SyncResponseReceiptImage>();

            foreach (var el in t)
            {
                var oImage = el as ReceiptImageRecord;
                var r = new SyncResponseReceiptImage()
                {
                    ReceiptImageId = oImage.receiptImageId.ToString(),
                    Name = oImage.name,
                    Data = oImage.data
                };
                l.Add(r);
            }

            resp.ReceiptImages = new SyncResponseReceiptImages();
            resp.ReceiptImages.List = l;
        }

        /// <summary>
        /// Fills resp.Cfg, which must already exist; BuildResponse creates it before calling this.
        /// Values are either fixed text or read from the preference map with the given default, and
        /// most are passed along as the preference's text.
        /// </summary>
        private void AddPreferences(ConfigResponseBase resp)
        {
            var pm = PreferenceMap.GetMap();
            var cfg = resp.Cfg;
            
            cfg.t2020serverurl = Config.T2020ServerUrl;
            // The server URL from Config takes priority; the preference is used only when Config
            // gives null or an empty string.
            if (string.IsNullOrEmpty(cfg.t2020serverurl))
            {
                cfg.t2020serverurl = pm.Get("syn.ip.ssl", "");
            }

            cfg.cmpop = CompleteOperation.EnrouteState.ToString();
            cfg.acd = "750";
            cfg.dwelltimecuststop = "180";
            cfg.dwelltimedepotstop = "300";
            cfg.autocompleteDwellTime = "0";
            cfg.maxtripdist = "-1";

            cfg.arriveopcust = ArriveOperation.Arrive.ToString();
            cfg.arriveopfinal = ArriveOperation.Arrive.ToString();
            cfg.delay = DelayMode.Delay.ToString();
            cfg.autoarrivecust = wGlnFalse;
            cfg.autoArriveEnrouteRequired = wGlnFalse;
            cfg.autoarrivedepot = wGlnFalse;
            cfg.autocompletecust = wGlnFalse;
            cfg.autocompletedepot = wGlnFalse;
            cfg.autocompletefinaldepot = wGlnFalse;
            cfg.eaoff = wGlnFalse;
            cfg.eotlogout = wGlnFalse;
            cfg.erv = wGlnFalse;
            cfg.excop = wGlnFalse;
            cfg.forceautoarrivefinaldepot = wGlnFalse;
            cfg.forceeot = wGlnFalse;
            cfg.geo = wGlnFalse;
            cfg.mail = wGlnTrue;
            cfg.defaultMessageRecipients = pm.Get("app.message.two-way.sendto", "");
            cfg.defaultMessageSubjects = pm.Get("app.message.two-way.subjects", "");
            cfg.mwa = wGlnFalse;
            cfg.bypassFormsForMultipleItems = wGlnFalse;
            cfg.deferRouteUpdates = wGlnFalse;
            cfg.itemscankey = null;
            cfg.scanreq = pm.GetAsBoolIntStr("service.scan.items", false);
            cfg.additionalPerson = pm.GetAsBoolIntStr("app.person.delivery", false);
            cfg.additionalPersonMessage = pm.Get("app.person.delivery.str", "");
            cfg.allowcompleteunfinishedstop = "1";
            cfg.flagexp = null;
            cfg.orderlistconfdis = "@Job.name";
            cfg.eaps = null;
            cfg.tomstrans = null;
            cfg.eab = BreakUtil.AllDisabled;
            cfg.abandonroute = pm.Get("schedule.allow.cancel", "");
            cfg.eaj = pm.Get("app.allow.add.order", "");
            cfg.supportadditem = pm.Get("app.allow.add.order", "");
            cfg.eaus = pm.Get("app.allow.new.customers", "");
            cfg.adHocDepot = pm.Get("quickturn.enabled", "");
            cfg.adHocDepotArrive = pm.Get("quickturn.arrival.enabled", "");
            cfg.adHocDepotArriveAddItems = pm.Get("quickturn.arrival.add.items", "");
            cfg.adHocDepotArriveScan = pm.Get("quickturn.arrival.scan.items", "");
            cfg.adHocDepotDepart = pm.Get("quickturn.departure.enabled", "");
            cfg.adHocDepotDepartAddItems = pm.Get("quickturn.departure.add.items", "");
            cfg.adHocDepotAddRoute = pm.Get("quickturn.add.route", "");
            cfg.adHocDepotDepartScan = pm.Get("quickturn.departure.scan.items", "");
            cfg.eti = pm.GetAsBoolIntStr("app.require.safetyInsp", false);
            cfg.pausestop = pm.GetAsBoolIntStr("service.allow.pause", false);
            cfg.gps = pm.Get("app.gps.enabled", "");
            cfg.gpsivl = pm.Get("app.gps.log.time.secs", "120");
            cfg.gpsconvertunits = pm.Get("app.gps.convert.units", "1000000");
            // Both settings read the same key. metricunits passes the raw text, while dist chooses
            // between the metric and imperial enum names from its boolean reading.
            cfg.metricunits = pm.Get("UI:Measurements.metric", "false");
            cfg.dist = pm.GetAsBool("UI:Measurements.metric", false) ? ShowProjectDistance.ShowMetric.ToString() : ShowProjectDistance.ShowImperial.ToString();
            // The inverse of the hide-username preference: hiding the username means the driver id
            // is not remembered.
            cfg.rememberDriverId = StringUtil.BoolToIntStr(!pm.GetAsBool("security.hide.username", false));
            cfg.loginauth = pm.Get("security.require.password", "");
            cfg.loginauthtimeout = "300";
            cfg.loginpasswordminlength = "1";
            cfg.loginpasswordtype = "0";
            cfg.mca = MeasureChangeAction.On.ToString();
            // Whether deleting schedule entries is allowed decides what a missed stop does: it is
            // removed from the route, or flagged for later.
            if (pm.GetAsBool("schedule.allow.delete", false)) {
                cfg.missop = MissOption.RemoveFromRoute.ToString();
            } else {
                cfg.missop = MissOption.FlagForLater.ToString();
            }
            cfg.skipop = SkipOption.FlagForLater.ToString();
            if (pm.GetAsBool("service.stops.in.sequence", false))
            {
                cfg.enforceStopsOrder = wGlnTrue;
            }
            else
            {
                cfg.enforceStopsOrder = wGlnFalse;
            }
            // Encoded as the mask string produced by BuildOdometerConfig from three statistics
            // preferences.
            cfg.odometer = BuildOdometerConfig(pm);
            cfg.odomaxdist = pm.Get("app.max.stop.mileage", "");
            cfg.pollivl = pm.Get("wireless.interval.seconds", "180");
            cfg.rrtout = pm.Get("wireless.push.wait.interval.seconds", "120");
            cfg.pollintervalstopcomplete = pm.Get("wireless.trigger.seconds", "0");
            cfg.pollenabled = pm.Get("wireless.enabled", "");
            cfg.rejectOrder = pm.Get("service.allow.reject.wireless.order", "");
            cfg.sendreceiptsonrouteupdate = pm.Get("wireless.update.send.receipts", "");
            cfg.sendsignaturesonrouteupdate = pm.Get("wireless.update.send.signature", "");
            cfg.sendImagesOnRouteUpdate = pm.Get("wireless.update.send.media", "");
            cfg.tbalert = TimeBaseAlert.Disabled.ToString();
            cfg.timetol = "0";
            cfg.timetolper = "0";
            cfg.timelmt = "0";
            cfg.usc = null;
            cfg.itemcompleteopt = pm.GetAsEnumString<ItemCompleteOption>("service.complete.option", ItemCompleteOption.Disabled);
            cfg.allowitemrestore = pm.Get("service.allow.restore", "");
            cfg.allowitemreopen = pm.Get("app.allow.reopen.items", "");
            cfg.allowmissonenroute = wGlnTrue;
            cfg.allowadjafterservice = pm.Get("service.allow.adjust.after.fulfill", "");
            cfg.adjustbyone = pm.Get("service.adjust.by.one", "");

            // Depends on AddUsers having already run; before that, FoundUserId and resp.Users are
            // not set and this returns null.
            var foundUser = GetFoundUser(resp);
            // A user who can receive but not service is treated as receive-only and always gets
            // route entry disabled. Everyone else, including an unmatched login, gets the
            // preference value.
            if ((foundUser != null) && foundUser.CanReceive && !foundUser.CanService)
            {
                cfg.routeentryoption = RouteEntryOption.Disabled.ToString();
            }
            else
            {
                cfg.routeentryoption = pm.GetAsEnumString<RouteEntryOption>("schedule.route.entry.type", RouteEntryOption.Enabled);
            }

            cfg.paymentenabled = pm.Get("payment.enabled", "");
            cfg.paymentpartialcreditenabled = pm.Get("payment.partial.credit.allowed", "");
            cfg.paymentadjustmentsenabled = pm.Get("payment.allow.adjustments", "");
            cfg.paymentgroupbyproductenabled = pm.Get("payment.group.by.product", "1");
            cfg.paymentmidtripreconcileenabled = pm.Get("payment.enable.reconcile.midofday", "");
            cfg.paymentendtripreconcilerequired = pm.Get("payment.require.reconcile.endofday", "");
            cfg.paymentcashallowed = pm.Get("payment.cash.allowed", "");
            cfg.paymentcheckallowed = pm.Get("payment.check.allowed", "");
            cfg.paymentcreditallowed = pm.Get("payment.credit.allowed", "");
            cfg.paymentcreditmemoallowed = pm.Get("payment.credit.memo.allowed", "");
            cfg.paymentauthphonenum = pm.Get("payment.auth.phone.number", "");
            cfg.paymentbankersroundingenabled = "0";
            cfg.paymentdecimalprecision = "2";
            cfg.enablevoidstops = pm.GetAsBoolIntStr("service.allow.void", false);
            cfg.enablevoidstopssynced = pm.GetAsBoolIntStr("service.allow.void.synced", false);
            cfg.disableVehicleSelect = pm.Get("wgln.disable.vehicle.select", "");
            cfg.signatureStrokeWidth = "8";
            cfg.archivereceiptafterservice = pm.Get("archive.receipt.after.service", "");
            cfg.printReceiptForStop = pm.Get("service.print.receipt", "");
            cfg.xrsEnabled = pm.Get("turnpike.enabled", "");
            cfg.startdepotrecon = pm.Get("schedule.require.reconcile", "");
            cfg.startdepotreconsync = pm.Get("schedule.departure.reconcile.sync", "");
            cfg.startDepotReconcileScan = pm.Get("schedule.departure.scan.items", "");
            cfg.startdepotallowadditem = pm.Get("schedule.departure.add.items", "");
            // Both reconcile values start as "0" and change only when a login user was matched.
            cfg.finaldepotrecon = "0";      // Default this off, except for receiver only users (below)
            cfg.createreconcileitems = "0";
            if (foundUser != null)
            {
                // Example: a matched user with CanReceive and schedule.arrival.enabled "1" gets
                // "1" in both settings. A matched non-receiver gets only createreconcileitems. An
                // unmatched login keeps "0" for both.
                cfg.createreconcileitems = pm.Get("schedule.arrival.enabled", "");
                if (foundUser.CanReceive)
                {
                    cfg.finaldepotrecon = cfg.createreconcileitems;
                }
            }
            
            cfg.finalDepotReconcileScan = pm.Get("schedule.arrival.scan.items", "");
            cfg.finaldepotallowadditem = pm.Get("schedule.arrival.add.items", "");
            cfg.buildreconlist = "0";       // This has no mapping
            cfg.collectstopdepart = pm.Get("service.capture.depart.time", "");
            cfg.imageresolution = "0";
            cfg.maxImagesPerStop = pm.Get("media.max.count.per.visit", "");
            cfg.maxSyncMessageSize = "15000";
            cfg.itemqtyone = pm.Get("app.item.qty.always.one", "");
            cfg.signaturecaptmode = pm.Get("service.signature.capture", "");
            cfg.signaturecust = pm.Get("service.signature.display.customer", "");
            cfg.groupstops = pm.Get("group.handheld.grouping", "disabled");
            cfg.resequenceStops = pm.GetAsBoolIntStr("schedule.allow.reorder", false);
            cfg.confirmload = pm.Get("app.require.confirm.load", "");
            cfg.tripdate = pm.GetAsBoolIntStr("schedule.by.trip.date", false);
            cfg.parselinenumbers = pm.GetAsBoolIntStr("app.barcode.ParseLinenum", false);
            cfg.barcodeformats = pm.Get("app.barcode.format", "");
            cfg.bcpurposemode = pm.GetAsEnumString<PreselectPurposeMode>("app.barcode.PreselectPurpose", PreselectPurposeMode.Disabled);
            cfg.bcvalcust = pm.Get("app.barcode.CustomerValidation", "");
            cfg.gs1ScanRequired = pm.GetAsBoolIntStr("app.barcode.capturegs1", false);
            cfg.getstoploc = pm.Get("app.gps.get.stop.location", "");
            cfg.captunexpitems = pm.Get("app.capture.unexpected.items", "");
            cfg.closebypurpose = pm.Get("service.close.by.purpose", "disabled");
            cfg.arrearly = pm.Get("app.arrive.early.reason", "");
            cfg.transferStops = pm.Get("schedule.allow.transfer", "");
            cfg.itemCountView = pm.GetAsBoolIntStr("hh.piece.count.enabled", false);
            cfg.captureEnroute = pm.GetAsBoolIntStr("service.capture.enroute.time", true);
            cfg.authSigners = pm.GetAsBoolIntStr("security.use.authorized.signers", false);
            cfg.authSignersEmptyAllowsAll = pm.GetAsBoolIntStr("security.empty.authorizes.all", false);
            cfg.purposeFilterByCategory = pm.GetAsBoolIntStr("service.filter.by.category", false);
            cfg.purposeGuideBySeq = pm.Get("service.guide.by.sequence", "");
            cfg.emptyJobLabel = pm.Get("app.empty.order.description", "");
            cfg.loadCart = pm.GetAsBoolIntStr("service.allow.load.cart", false);
        }

        /// <summary>
        /// Returns the serialized user whose id equals FoundUserId, or null when no user matched or
        /// the list is missing. First would throw if no element matched, but FoundUserId is taken
        /// from this same list in AddUsers.
        /// </summary>
        private SyncResponseUser GetFoundUser(ConfigResponseBase resp)
        {
            if (FoundUserId != null)
            {
                var users = resp?.Users?.User;
                if (users != null)
                {
                    return users.First(delegate (SyncResponseUser u) { return (u.UserId == FoundUserId); });
                }
            }
            return null;
        }

        /// <summary>
        /// Copies display, navigation, inspection and scanning settings straight from Config into
        /// cfg. Booleans go through ToBoolInt as "1"/"0", and enums go as their names.
        /// </summary>
        private void AddWGlnPassThruConfigSettings(SyncResponseCfg cfg)
        {
            cfg.rifsc = ToBoolInt(Config.BroadcastCompleteMessageEnabled);
            cfg.ifsctois = ToBoolInt(Config.BroadcastCompleteMessageIncludeImage);
            cfg.mfiosc = Config.BroadcastCompleteMessagePrompt;
            cfg.stopCellLine1 = Config.StopCellLine1;
            cfg.stopCellLine2 = Config.StopCellLine2;
            cfg.stopCellLine3 = Config.StopCellLine3;
            cfg.stopCellLine4 = Config.StopCellLine4;
            cfg.stopCellLine5 = Config.StopCellLine5;
            cfg.stoprow1 = Config.StopOptionalRow1;
            cfg.stoprow2 = Config.StopOptionalRow2;
            cfg.stoprow3 = Config.StopOptionalRow3;
            cfg.stoprow4 = Config.StopOptionalRow4;
            cfg.stoprow5 = Config.StopOptionalRow5;
            cfg.itemrow1 = Config.ItemOptionalRow1;
            cfg.itemrow2 = Config.ItemOptionalRow2;
            cfg.itemrow3 = Config.ItemOptionalRow3;
            cfg.itemrow4 = Config.ItemOptionalRow4;
            cfg.itemrow5 = Config.ItemOptionalRow5;
            cfg.itemCellLine1 = Config.ItemCellLine1;
            cfg.itemCellLine2 = Config.ItemCellLine2;
            cfg.itemCellLine3 = Config.ItemCellLine3;
            cfg.itemCellLine4 = Config.ItemCellLine4;
            cfg.itemCellLine5 = Config.ItemCellLine5;
            cfg.stopCellTime1 = Config.StopCellTime1;
            cfg.stopCellTime2 = Config.StopCellTime2;
            cfg.itemRightSwipe = ToBoolInt(Config.EnableItemRightSwipe);
            cfg.continuousScan = ToBoolInt(Config.EnableContinuousScanning);
            cfg.aggressiveTones = ToBoolInt(Config.EnableAggressiveTones);
            cfg.navtype = Config.NavType.ToString();
            cfg.navAutoOnEnroute = ToBoolInt(Config.NavAutoOnEnroute);
            cfg.navCustomUrl = Config.NavigationCustomUrl;
            cfg.navCustomOpenUrl = Config.NavigationCustomOpenUrl;
            cfg.navDefaultAndriodUrl = Config.NavigationDefaultAndroidUrl;
            cfg.navDefaultiOSUrl = Config.NavigationDefaultiOSUrl;
            cfg.tileServer = Config.TileServer;
            cfg.flagexp = Config.FlagExp;
            cfg.starttrip = Config.StartTripOperation;
            cfg.arriveopstart = Config.StartDepoArriveOperation.ToString();
            cfg.displayTimeAtStop = ToBoolInt(Config.DisplayTimeAtStop);
            cfg.stopBeginFormExpression = Config.StopBeginFormExpression;
            cfg.logHistoryDays = Config.LogHistoryDays.ToString();
            cfg.warnOutsideGeofence = ToBoolInt(Config.EnableWarnOutsideGeofence);
            cfg.formalinspection = ToBoolInt(Config.FormalInspection);
            cfg.dvscCheckVehicle = ToBoolInt(Config.EnableDVSCInspection);
            cfg.dvscChangeVehicle = ToBoolInt(Config.DvscChangeVehicle);
            cfg.dvscEnforcePreTripCheck = ToBoolInt(Config.EnforcePreTripVehicleSafetyCheck);
            cfg.mobiPrintCompanyCode = Config.MobiPrintCompanyCode;
            cfg.usewGLNForms = ToBoolInt(Config.UsewGLNForms);

            // Symbology switches are written only when at least one symbology is enabled;
            // otherwise those cfg properties keep the values they already had.
            if (Config.Symbologies.AnyEnabled)
            {
                // A set gives fast membership tests for the callback below.
                var symSet = new HashSet<Symbology>(Config.Symbologies.List);

                // For each symbology property ProcessSymProps reports, the property is set through
                // reflection to "1" when that symbology is in the enabled list and "0" otherwise.
                SyncResponseSymbologies.ProcessSymProps(cfg,
                    (PropertyInfo prop, Symbology sym) => prop.SetValue(cfg, ToBoolInt(symSet.Contains(sym))));
            }
        }
        
        /// <summary>
        /// Turns a boolean into "1" or "0", the form the cfg switches use.
        /// </summary>
        private string ToBoolInt(bool bval)
        {
            return bval ? "1" : "0";
        }

        /// <summary>
        /// Concatenates three parts into one string, each the integer value of an
        /// OdometerCalculation member or "0". The first two follow the center depart/arrive
        /// preference. The third uses FromPrevious for every stop, takes priority over first/last
        /// stop, which uses FromCenter, and is "0" when both are off. With all three preferences
        /// off, the result is "000".
        /// </summary>
        private string BuildOdometerConfig(PreferenceMap prefMap)
        {
            var centerDepartArriveEnabled = prefMap.GetAsBool("statistics.collect.center.depart.arrive", false);
            var firstStopLastStopEnabled = prefMap.GetAsBool("statistics.collect.firststop.laststop", false);
            var everyStopEnabled = prefMap.GetAsBool("statistics.collect.everystop", false);

            var odomArriveMask = centerDepartArriveEnabled ? ((int)(OdometerCalculation.FromCenter)).ToString() : "0";
            odomArriveMask = odomArriveMask + (centerDepartArriveEnabled ? ((int)(OdometerCalculation.ToCenter)).ToString() : "0");
            if (everyStopEnabled)
            {
                odomArriveMask = odomArriveMask + ((int)(OdometerCalculation.FromPrevious)).ToString();
            } else if (firstStopLastStopEnabled)
            {
                odomArriveMask = odomArriveMask + ((int)(OdometerCalculation.FromCenter)).ToString();
            } else
            {
                odomArriveMask = odomArriveMask + "0";
            }

            return odomArriveMask;
        }
    }
}
