namespace Ralbebex.Mobile.Core.Models
{
    /// <summary>
    /// One entry field of the add-stop page, parsed from the "usc" setting: the stop property it
    /// fills (Mapping, e.g. "@stop.city"), its label and the value the driver typed.
    /// </summary>
    public class UnplannedStopUiElement
    {
        public string Mapping { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public bool Required { get; set; }
        public bool ReadOnly { get; set; }
    }
}
