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
        ADHOCDEPOT = 102
    }
}
