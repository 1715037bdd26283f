using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// What a stop or job request is sent for: its command, and the action, form, odometer and
    /// forced flags that the request builders read.
    /// </summary>
    public class MessageConfig
    {
        public MessageConfig(Commands command, string action = null, bool reportOdometer = false, bool forced = false)
        {
            Command = command;
            Action = action;
            ReportOdometer = reportOdometer;
            Forced = forced;
        }

        public Commands Command { get; set; }

        public string Action { get; set; }

        public string FormName { get; set; }

        public bool ReportOdometer { get; set; }

        public bool Forced { get; set; }
    }
}
