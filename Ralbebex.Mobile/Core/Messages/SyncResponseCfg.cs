namespace Ralbebex.Mobile.Core.Messages
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "wGlnResponseCfg", IsNullable = false)]
    public class SyncResponseCfg
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formalinspection { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string defectpicturerequired { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cmpop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string captureJobServiceTime { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cmpStopCond { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cmpJobCond { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cmpItemCond { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dvscCheckVehicle { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dvscChangeVehicle { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dvscEnforcePreTripCheck { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Ver { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string warnOutsideGeofence { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string abandonroute { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string continuousScan { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string aggressiveTones { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string displayTimeAtStop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stopBeginFormExpression { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string appMode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string arriveopstart { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string arriveopcust { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string arriveopfinal { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string delay { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string measureMaximum { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string logHistoryDays { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string acd { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string autoarrivecust { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string autoArriveEnrouteRequired { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string autoarrivedepot { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string autoEnrouteNextStop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string autocompletecust { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string autocompletedepot { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string autocompleteDwellTime { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string autocompletefinaldepot { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dwelltimecuststop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dwelltimedepotstop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string forceautoarrivefinaldepot { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eab { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dist { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eaj { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eaoff { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eaps { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eaus { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eotlogout { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string erv { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobCellWrapText { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eti { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string excop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string flagexp { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string forceeot { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string geo { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string getstoploc { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string enforceStopsOrder { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glydeptime { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glyduration { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string gly { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glydrv { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glyeta { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glyinvmsg { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glyskmsg { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glymimsg { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glykey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glymail { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glysms { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glystopdis { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glyntf { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glyrrntf { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glyurl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glymetadata { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glyforceserversms { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string glyenroute { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string gps { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string gpsivl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string gpsconvertunits { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string hossso { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string notifications { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string hospackagename { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemCellLine1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemCellLine2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemCellLine3 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemCellLine4 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemCellLine5 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemCellMeasure1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemCellMeasure1Txt { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemCellMeasure2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemCellMeasure2Txt { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemrow1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemrow2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemrow3 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemrow4 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemrow5 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobCellLine1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobCellLine2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobCellLine3 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobCellLine4 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobCellLine5 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobCellMeasure1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobCellMeasure1Txt { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobrow1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobrow2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobrow3 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobrow4 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string jobrow5 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locstoplabels { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locjoblabels { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locitemlabels { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locinstruction { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locinstructionexpression { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string loginauth { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string loginauthtimeout { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string loginpasswordminlength { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string loginpasswordtype { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rememberDriverId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string geotabVINSyncUrlTemplate { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string geotabVINSync { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string enableProductionSSO { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ssoServiceUrl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ssoDomain { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mail { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mandatoryBreakExp { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string maxtripdist { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mca { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string missop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mwa { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bypassFormsForMultipleItems { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string navtype { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string navAutoOnEnroute { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string navCustomUrl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string navCustomOpenUrl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string navDefaultAndriodUrl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string navDefaultiOSUrl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tileServer { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string phoneNumberRequired { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string phoneNumberTimeoutSecs { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string odometer { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string odomaxdist { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string orderlistconfdis { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string otasignature { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pausestop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemRightSwipe { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pollenabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pollivl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pollintervalstopcomplete { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rrtout { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sendreceiptsonrouteupdate { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sendsignaturesonrouteupdate { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sendImagesOnRouteUpdate { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemscankey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemCountView { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string additionalPerson { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string additionalPersonMessage { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string scanThresholdItemCount { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string scanreq { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string scanreqPrompt { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string scanwarn { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pairExtScanner { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string allowcompleteunfinishedstop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string skipop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string starttrip { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stopCellLine1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stopCellLine2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stopCellLine3 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stopCellLine4 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stopCellLine5 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stopCellTime1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stopCellTime2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stoprow1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stoprow2 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stoprow3 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stoprow4 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stoprow5 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stopsToDisplay { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string supportadditem { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string t2020serverurl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string signatureStrokeWidth { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string signaturecaptmode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string signaturecust { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tbalert { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string timetol { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string timetolper { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tomstrans { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string timelmt { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string usc { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string joblabel { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string captureEnroute { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string scanOrdersToBuildRoute { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemcompleteopt { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string routeentryoption { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string manualRouteEntry { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string allowitemrestore { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string allowitemreopen { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string allowmissonenroute { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string allowadjafterservice { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adjustbyone { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string groupstops { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string resequenceStops { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tripdate { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string deferRouteUpdates { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string captunexpitems { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string scanDisabledInBackground { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string closebypurpose { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentenabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentpartialcreditenabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentadjustmentsenabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentgroupbyproductenabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentmidtripreconcileenabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentendtripreconcilerequired { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentcashallowed { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentcheckallowed { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentcreditallowed { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentcreditmemoallowed { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentauthphonenum { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentbankersroundingenabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string paymentdecimalprecision { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string enablevoidstops { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string enablevoidstopssynced { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string disableVehicleSelect { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string archivereceiptafterservice { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string printReceiptForStop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string printReceiptStopExpr { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mobiPrintCompanyCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xrsEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string accumulateEvents { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string buildreconlist { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string reconcileRevSortOnStart { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string startdepotrecon { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string startdepotreconsync { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string startDepotReconcileScan { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string startdepotallowadditem { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string createreconcileitems { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string finaldepotrecon { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string finalDepotReconcileScan { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string gs1ScanRequired { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string finaldepotallowadditem { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string confirmload { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string collectstopdepart { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string imageresolution { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string maxImagesPerStop { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string maxSyncMessageSize { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string itemqtyone { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string metricunits { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string parselinenumbers { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string barcodeformats { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bcpurposemode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bcvalcust { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adHocDepot { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adHocDepotArrive { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adHocDepotArriveAddItems { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adHocDepotArriveScan { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adHocDepotDepart { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adHocDepotDepartAddItems { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adHocDepotAddRoute { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adHocDepotDepartScan { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string arrearly { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rifsc { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mfiosc { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ifsctois { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string transferStops { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string validateVehicle { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string validateVehicleHintLength { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fieldEncryptServiceUrl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fieldEncryptClientCert { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fieldEncryptPassword { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string geotab { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string endRouteScorecardUrl { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string externalForms { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string externalFormsMenu { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string externalFormsExpression { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string externalFormsPrompt { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string externalFormsUrlDownload { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string externalFormsUrlView { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string allowPartialDelivery { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string unloadCart { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string loadCart { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string authSigners { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string authSignersEmptyAllowsAll { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string purposeFilterByCategory { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string purposeGuideBySeq { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string emptyJobLabel { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string allowedIntentReceivers { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string defaultMessageRecipients { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string defaultMessageSubjects { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fieldDataDraftMode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rejectOrder { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string usewGLNForms { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adr { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_aztec { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_codabar { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_codablock_a { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_codablock_f { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_code_1 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_code_11 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_code_16k { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_code_25 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_code_32 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_code_39 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_code_49 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_code_93 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_code_128 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_composite_ab { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_composite_c { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_data_matrix { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_dotcode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_ean_8 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_ean_13 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_gs1_128 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_gs1_databar { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_gs1_databar_expanded { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_gs1_databar_limited { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_gs1_datamatrix { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_gs1_qr_code { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_hanxin { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_info_mail { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_isbt_128 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_standard_2_of_5 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_interleaved_2_of_5 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_matrix_2_of_5 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_maxicode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_micro_pdf { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_micro_qr { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_pdf_417 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_plessey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_msi_plessey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_australia { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_canada { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_china { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_finland { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_japan { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_kix { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_korea { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_uk { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_uk_mailmark { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_sweden { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_usps_imb { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_usps_planet { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_postal_usps_postnet { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_qr_code { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_telepen { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_tlc39 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_trioptic39 { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_upc_a { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_upc_e { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sym_upc_e1 { get; set; }
    }
}
