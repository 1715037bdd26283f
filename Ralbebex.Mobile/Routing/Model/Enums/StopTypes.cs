using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums
{
    /// <summary>
    /// XmlSerializer writes and reads the XmlEnum text, not the member's numeric value, so the two
    /// are not linked. An int cast or a comparison uses the numeric value, while the XML uses the
    /// string. An incoming string that matches no XmlEnum makes deserialization throw.
    /// </summary>
    public enum StopTypes {
        /// <summary> Trip starting stop Depot </summary> 
         [XmlEnum("0")]
        STARTDEPOT = 0,
        /// <summary> Trip ending stop Depot </summary> 
        [XmlEnum("1")]
        FINALDEPOT = 1,
        /// <summary> Stop to pick up freight </summary> 
        [XmlEnum("2")]
        PICKUP = 2,
        /// <summary> Stop to deliver freight </summary> 
        [XmlEnum("3")]
        DELIVERY = 3,
        /// <summary> Stop for both pickup and deliver freight </summary> 
        [XmlEnum("4")]
        BOTH = 4,
        /// <summary> Stop to recharge GPS equipment </summary> 
        [XmlEnum("5")]
        RECHARGE = 5,
        /// <summary> Driver take a break </summary> 
        [XmlEnum("6")]
        BREAK = 6,
        /// <summary> Driver take a lunch </summary> 
        [XmlEnum("7")]
        LUNCH = 7,
        /// <summary> Driver stop for sleeping </summary> 
        [XmlEnum("8")]
        SLEEP = 8,
        /// <summary> Stop for fueling up the truck with diesel were rest are for Gas. </summary> 
        [XmlEnum("9")]
        FUEL = 9,
        /// <summary> Driver stop for fixing some personal issues </summary> 
        [XmlEnum("10")]
        PERSONAL = 10,
        /// <summary> Driver stopped for something related to the business </summary> 
        [XmlEnum("11")]
        BUSINESS = 11,
        /// <summary> a Distribution Center type stop that has freight actions been directed to the driver.  
        /// Interesting note, there is another version of 66, the pickup complex stop, 
        /// that refers to an ABB stop with freight actions to be performed. 
        /// We don't know of the HHC currently receiving stops of this type.  (as of HHC 5.7) </summary> 
        [XmlEnum("66")]
        PICKUPCOMPLEX = 66,
        /// <summary> a Distribution Center type stop that has freight actions been directed to the driver.  
        /// Interesting note, there is another version of 66, the pickup complex stop, 
        /// that refers to an ABB stop with freight actions to be performed. 
        /// We don't know of the HHC currently receiving stops of this type.  (as of HHC 5.7) </summary> 
        [XmlEnum("67")]
        DELIVERYCOMPLEX = 67,
        /// <summary> DEPRECATED: use type 99 for less than truck load trips </summary> 
        [XmlEnum("68")]
        MERCHANDISER = 68, //(doesn't appear to be used but we will continue to support the name on the HHC end)
        /// <summary> DEPRECATED: combining trips was rarely used and the forms of trip combination that remain do not use this type </summary> 
        [XmlEnum("69")]
        TRIP = 90,
        /// <summary> Stop without any particular type yet </summary> 
         [XmlEnum("99")]
        NONE = 99,
        /// <summary> A stop added to the device through the interface service. </summary> 
        [XmlEnum("100")]
        UNPLANNED = 100,
        /// <summary> Unscheduled Stop </summary> 
        [XmlEnum("101")]
        UNSCHEDULED = 101,
        /// <summary> Ad hoc Depot </summary> 
        [XmlEnum("102")]
        ADHOCDEPOT = 102,
        // Values that only callers name.
        Accident = 1000,
        Accompanying = 1001,
        Activity = 1002,
        AdHoc = 1003,
        Alternate = 1004,
        ArriveConfirmed = 1005,
        Backhaul = 1006,
        Boarding = 1007,
        BreakChooseActivityType = 1008,
        BreakTime = 1009,
        CambroReturn = 1010,
        Common = 1011,
        Convenience = 1012,
        Customer = 1013,
        CustomerStop = 1016,
        Departure = 1017,
        Door = 1018,
        DriverAssist = 1019,
        Drop = 1020,
        DropOff = 1021,
        Dump = 1022,
        ENDOFSHIFT = 1023,
        Fueling = 1024,
        GeoDepot = 1025,
        GeoStop = 1026,
        Haul = 1027,
        Intermediate = 1029,
        Invalid = 1031,
        IPSStop = 1032,
        Leadmiles = 1033,
        LiveUnload = 1034,
        LoadCartMemberDelivery = 1035,
        LoadCartMemberPickup = 1036,
        LoadCartStop = 1037,
        Marker = 1038,
        MerchandiserCustomerStop = 1039,
        MultiCourierDrop = 1040,
        MultiStop = 1041,
        OffDuty = 1043,
        Other = 1044,
        Pause = 1046,
        PickupTime = 1047,
        DeliveryTime = 1048,
        PlaceResource = 1049,
        PretripInspection = 1050,
        PullDistance = 1053,
        Relief = 1055,
        Safety = 1058,
        ScanRouteScanning = 1059,
        ScanRouteValidation = 1060,
        Security = 1061,
        Service = 1062,
        ShiftChange = 1063,
        SkipStop = 1064,
        Special = 1065,
        SpecialTask = 1066,
        StockIn = 1067,
        StockOut = 1068,
        Stop = 1069,
        Store = 1070,
        Supply = 1071,
        System = 1072,
        Trailer = 1073,
        TryDelivery = 1074,
        Unknown = 1075,
        Unload = 1076,
        // The customer stop the add-stop page builds: its configured fields and the jobs the
        // driver adds (the page's Accident case), retyped by those jobs when it is added.
        UnplannedCustomerStop = Accident,
        WirelessGPS = 1078,
        ReconcilePickup = 1079,
        PickUpDropOff = 1080,
    }
}
