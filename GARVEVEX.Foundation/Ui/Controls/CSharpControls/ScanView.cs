/*
 * Bindable view that holds scan settings (whether scanning is on and which viewfinder shape to
 * use) and raises a resume request. It has no layout or drawing code of its own, so whatever
 * renders it must read these properties and subscribe to OnResumeRequested.
 */
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Models;
using System;
using GARVEVEX.Foundation.Ui.Controls.Interfaces;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.CSharpControls
{
    /// <summary>
    /// Shows viewfinder for the camera, and allows application to inject barcode/qrcode scanning.
    /// </summary>
    public class ScanView : View
    {
        /// <summary>
        /// Resolved from the container on every access rather than cached, which is why ResumeScan
        /// guards it with a null-conditional.
        /// </summary>
        private EventUtil EventUtil => Resolver.Resolve<EventUtil>();

        public bool ScanEnabled
        {
            get { return (bool)GetValue(ScanEnabledProperty); }
            set { SetValue(ScanEnabledProperty, value); }
        }
        /// <summary>
        /// Defaults to true, so scanning is on until a binding or setter turns it off; OneWay lets
        /// changes flow only from the source to the view.
        /// </summary>
        public static readonly BindableProperty ScanEnabledProperty =
            BindableProperty.Create
            (
                nameof(ScanEnabled),
                typeof(bool),
                typeof(ScanView),
                true,
                BindingMode.OneWay
            );


        public ScanningViewFinderType ViewFinderType
        {
            get { return (ScanningViewFinderType)GetValue(ViewFinderTypeProperty); }
            set { SetValue(ViewFinderTypeProperty, value); }
        }
        /// <summary>
        /// Defaults to Barcode when nothing is set or bound.
        /// </summary>
        public static readonly BindableProperty ViewFinderTypeProperty =
            BindableProperty.Create
            (
                nameof(ViewFinderType),
                typeof(ScanningViewFinderType),
                typeof(ScanView),
                ScanningViewFinderType.Barcode,
                BindingMode.OneWay
            );
        
        public event EventHandler OnResumeRequested;

        public void ResumeScan()
        {
            // Raising goes through EventUtil instead of invoking the delegate directly; if
            // EventUtil resolves to null, the call is skipped and no request is raised.
            EventUtil?.PublishEvent(this, OnResumeRequested);
        }
    }
}
