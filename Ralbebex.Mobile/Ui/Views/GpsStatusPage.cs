/*
 * Shows GPS diagnostics in one scrolling column made of three sections separated by thick
 * separators. The first section is the real GPS status, the second is the last known location and
 * the third is the last reported location. Each value is a pair: a plain label with a localization
 * key, followed by a bold data label. The layout is built once in the constructor. Each time the
 * page appears, it shows a busy indicator if the current position is invalid, refreshes the
 * bindings for both positions and starts the view model's timer. OnDisappearing stops that timer.
 */
using Ralbebex.Mobile.Ui.ViewModels;
using Xamarin.Forms;
using Ralbebex.Mobile.UiControls.XamlControls;

namespace Ralbebex.Mobile.Ui.Views
{
    /// <summary>
    /// Show the RealGPSActive, GpsLastKnownLocation, and LastLocationReported 
    /// values so that user can determine if the GPS provider is working properly.
    /// </summary>
    class GpsStatusPage : MlxViewBase
    {
        public LocationViewModel ViewModel => (LocationViewModel)XViewModel;

        public GpsStatusPage(LocationViewModel viewModel) : base(viewModel)
        {
            // The layout is built once here rather than in OnAppearing, so repeat visits reuse the
            // same labels and only the view-model calls in OnAppearing run again.
            InitializePage();
            Title = Localization.GetString("GPS_Title");
        }

        /// <summary>
        /// Section headings use medium bold text to stand out from the smaller plain labels.
        /// </summary>
        private Label BuildSectionLabel(string id, string text)
        {
            Label label = CreateLabel(id, text, NamedSize.Medium, FontAttributes.Bold);

            return label;
        }

        /// <summary>
        /// Data labels go through CreateDataLabel rather than CreateLabel, unlike the headings and
        /// caption labels beside them.
        /// </summary>
        private Label BuildDataLabel(string id, string text)
        {
            Label label = CreateDataLabel(id, text, NamedSize.Medium, FontAttributes.Bold);

            return label;
        }

        private XSeparator BuildSeparator()
        {
            // A separator 4 units thick, coloured CellOutlineColor, closes the first two sections.
            XSeparator separator = new XSeparator(4, "CellOutlineColor");
            return separator;
        }

        private void InitializePage()
        {
            ScrollView scroll = new ScrollView();
            // This variable is reused for every data label, and each instance is added to the
            // stack before it is reassigned.
            Label label;

            StackLayout stack = new StackLayout()
            {
                Padding = new Thickness(2, 0)
            };

            // Real GPS Status
            label = CreateLabel("GpsStatus_RealGPSStatus_Label", "GPS_RealGPSStatus");
            stack.Children.Add(label);
            // The first section holds only this one value and has no heading.
            label = BuildDataLabel("GpsStatus_RealGPSStatus", "IsGpsEnabled");
            stack.Children.Add(label);
            stack.Children.Add(BuildSeparator());

            // GPS Last Known Location
            stack.Children.Add(BuildSectionLabel("GpsStatus_LastKnownLocation_Heading", "GPS_LastKnownLocation"));

            // Time
            stack.Children.Add(CreateLabel("GpsStatus_Time_Label", "GPS_Time"));
            label = BuildDataLabel("GpsStatus_Time", "Time");
            stack.Children.Add(label);

            // Latitude
            stack.Children.Add(CreateLabel("GpsStatus_Latitude_Label", "GPS_Latitude"));
            label = BuildDataLabel("GpsStatus_Latitude", "Latitude");
            stack.Children.Add(label);

            // Longitude
            stack.Children.Add(CreateLabel("GpsStatus_Longitude_Label", "GPS_Longitude"));
            label = BuildDataLabel("GpsStatus_Longitude", "Longitude");
            stack.Children.Add(label);

            // Accuracy
            stack.Children.Add(CreateLabel("GpsStatus_Accuracy_Label", "GPS_Accuracy"));
            label = BuildDataLabel("GpsStatus_Accuracy", "Accuracy");
            stack.Children.Add(label);

            // # of Satellites
            stack.Children.Add(CreateLabel("GpsStatus_SatelliteCount_Label", "GPS_NoOfSatellities"));
            label = BuildDataLabel("GpsStatus_SatelliteCount", "SatellitesCount");
            stack.Children.Add(label);

            // Altitude
            stack.Children.Add(CreateLabel("GpsStatus_Altitude_Label", "GPS_Altitude"));
            label = BuildDataLabel("GpsStatus_Altitude", "Altitude");
            stack.Children.Add(label);

            // Speed
            stack.Children.Add(CreateLabel("GpsStatus_Speed_Label", "GPS_Speed"));
            label = BuildDataLabel("GpsStatus_Speed", "Speed");
            stack.Children.Add(label);
            // This separator ends the last-known section; the last-reported section has none after
            // it.
            stack.Children.Add(BuildSeparator());


            // GPS Last Reported Location
            stack.Children.Add(BuildSectionLabel("GpsStatus_LastReportedLocation_Heading", "GPS_LastReportedLocation"));

            // Time
            stack.Children.Add(CreateLabel("GpsStatus_ReportedTime_Label", "GPS_Time"));
            // The reported fields reuse the same caption keys as the last-known fields but get
            // their own ids and data texts, so both readings appear side by side.
            label = BuildDataLabel("GpsStatus_ReportedTime", "ReportedTime");
            stack.Children.Add(label);

            // Latitude
            stack.Children.Add(CreateLabel("GpsStatus_ReportedLatitude_Label", "GPS_Latitude"));
            label = BuildDataLabel("GpsStatus_ReportedLatitude", "ReportedLatitude");
            stack.Children.Add(label);

            // Longitude
            stack.Children.Add(CreateLabel("GpsStatus_ReportedLongitude_Label", "GPS_Longitude"));
            label = BuildDataLabel("GpsStatus_ReportedLongitude", "ReportedLongitude");
            stack.Children.Add(label);

            // Accuracy
            stack.Children.Add(CreateLabel("GpsStatus_ReportedAccuracy_Label", "GPS_Accuracy"));
            label = BuildDataLabel("GpsStatus_ReportedAccuracy", "ReportedAccuracy");
            stack.Children.Add(label);


            // # of Satellites
            stack.Children.Add(CreateLabel("GpsStatus_ReportedSatelliteCount_Label", "GPS_NoOfSatellities"));
            label = BuildDataLabel("GpsStatus_ReportedSatelliteCount", "ReportedSatellitesCount");
            stack.Children.Add(label);


            // Altitude
            stack.Children.Add(CreateLabel("GpsStatus_ReportedAltitude_Label", "GPS_Altitude"));
            label = BuildDataLabel("GpsStatus_ReportedAltitude", "ReportedAltitude");
            stack.Children.Add(label);


            // Speed
            stack.Children.Add(CreateLabel("GpsStatus_ReportedSpeed_Label", "GPS_Speed"));
            label = BuildDataLabel("GpsStatus_ReportedSpeed", "ReportedSpeed");
            stack.Children.Add(label);

            // Main Scrollview content is the stack
            scroll.Content = stack;

            // Page content is the scrollview. This prevents the stack from expanding past the screen length
            Content = scroll;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Busy is shown only when the current position is invalid; with a valid position, the
            // page appears without the indicator.
            if (!ViewModel.CurrentPosition.IsValid)
            {
                ViewModel.SetBusy(true, Localization.GetString("GPS_GettingLocation"), true);
            }
            // Both positions are refreshed before the timer starts, so values are current even
            // before the first tick.
            ViewModel.UpdateCurrentPositionBindings();
            ViewModel.UpdateReportedPositionBindings();
            ViewModel.StartTimer();
        }

        protected override void OnDisappearing()
        {
            // The timer stops before the base call, mirroring OnAppearing, where it starts after
            // the base call.
            ViewModel.StopTimer();
            base.OnDisappearing();
        }

    }
}
