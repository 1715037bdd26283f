using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.Enums;
using Xamarin.Forms;

using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Ui.Core.Extensions;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.ViewModels;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Ui.Models
{
    /// <summary>
    /// Model for Stop Row in Stop List.
    /// </summary>
    public class StopMenuItem : CustomRowMenuItem
    {
        #region Property's

        /// <summary>
        /// Tag in Stop I.E. the whole Stop Data Object
        /// </summary>
        public Stop Tag { get; set; }

        public TimeBaseAlert AlertMode { get; set; }

        public bool IsMerchandiser { get; set; }

        private double _timetolper;
        public double TimeTolPer
        {
            get
            {
                return _timetolper;
            }

            set
            {
                _timetolper = value;

                // Green and yellow times that are already valid are kept. The tolerance only fills
                // them in once, so later changes to the percentage do not recompute them.
                if (Tag.GreenTime.IsValidDateTime() && Tag.YellowTime.IsValidDateTime())
                {
                    return;
                }

                // Without both an open and a close time there is no window, so both alert times
                // are reset to their default value.
                if (String.IsNullOrEmpty(Tag.Open) || String.IsNullOrEmpty(Tag.Close))
                {
                    Tag.GreenTime = default(DateTime);
                    Tag.YellowTime = default(DateTime);
                    return;
                }

                DateTime open = DateTimeFromAlertTimeStr(Tag.Open);
                DateTime close = DateTimeFromAlertTimeStr(Tag.Close);

                // A close time at or before the open time is taken as past midnight. For example,
                // open 2200 and close 0600 gives close 06:00 on the next day.
                if (open >= close)
                {
                    close = close.AddDays(1);
                }

                if (_timetolper == 0)
                {
                    Tag.GreenTime = open;
                    Tag.YellowTime = close;             
                }
                else
                {
                    // The green time moves forward by the given percentage of the window. For
                    // example, open 0800, close 1000 and 25 gives 120/100*25 = 30 minutes, so
                    // green is at 08:30 and yellow at 10:00.
                    Tag.GreenTime = open.AddMinutes(((close - open).TotalMinutes / 100) * _timetolper);
                    Tag.YellowTime = close;
                }
            }
        }
        /// <summary>
        /// TimeTol and TimeTolLim are only stored. The shown code never reads them.
        /// </summary>
        public double TimeTol { get; set; }
        public double TimeTolLim { get; set; }

        /// <summary>
        /// Get the Stop Label (text) per DAO Stop.
        /// </summary>
        public string Title
        {
            get
            {
                return Tag.StopLabel;
            }
        }

        /// <summary>
        /// Get the Ralbebex.Mobile.Routing.Model.Enums.StopTypes as text Localized per TeleLocalization DAO
        /// </summary>
        public string Type
        {
            get
            {
                return this.Localization.GetEnumString(Tag.StopType);
            }
        }

        public string Status {
            get
            {
                return this.Localization.GetEnumString(Tag.Status);
            }
        }

        /// <summary>
        /// Get the Stop Arrive (text) per DAO Stop.
        /// </summary>
        public string Arrive
        {
            get
            {
                // Breaks and merchandiser stops show no arrive or depart time.
                if (!this.ArrProjVisible)
                {
                    return string.Empty;
                }
                else
                {
                    // Planned times are used when AlertMode is Planned. Otherwise the other mode
                    // is passed as false.
                    return Formatter.GetArriveTime(this.Tag, this.AlertMode == TimeBaseAlert.Planned); 
                }
            }
        }

        /// <summary>
        /// Get the Stop Depart (text) per DAO Stop.
        /// </summary>
        public string Depart
		{
			get
			{
                if (!this.ArrProjVisible)
                {
                    return string.Empty;
                }
                else
                {
                    return Formatter.GetDepartTime(this.Tag, this.AlertMode == TimeBaseAlert.Planned);
                }
            }
		}

        /// <summary>
        /// Get the Stop Arrive Projected (Color) per DAO Stop.
        /// </summary>
        public Color ArriveInSchedule
        {
            get
            {
                return Formatter.GetArriveColor(this.Tag, this.ArrProjVisible);
            }
        }

        /// <summary>
        /// Get the Stop Depart Projected (Color) per DAO Stop.
        /// </summary>
        public Color DepartInSchedule
        {
            get
            {
                return Formatter.GetDepartColor(this.Tag, this.ArrProjVisible);
            }
        }

        private bool SkipArriveCheck(DateTime planned, DateTime projected)
        {
            return StopUtil.SkipTimeBasedAlert(Tag, this.AlertMode, planned, projected);
        }

        public bool ArrProjVisible
        {
            get
            {
                return (!Tag.IsBreak && !this.IsMerchandiser);
                
            }
        }

        /// <summary>
        /// Get the Stop Confort Low (text) per DAO Stop.
        /// </summary>
        public string ConfLow
        {
            get
            {
                return ConfAlertVisibility ? 
                        Formatter.FormatAlertOpenTime(this.AlertMode, this.Tag.Open, this.Tag.EarliestTime, false) : string.Empty;
            }
        }

        /// <summary>
        /// Get the Stop Confort High (text) per DAO Stop.
        /// </summary>
        public string ConfHigh
        {
            get
            {
                return ConfAlertVisibility ? 
                    Formatter.FormatAlertCloseTime(this.AlertMode, this.Tag.Close, this.Tag.LatestTime, false) : string.Empty;
            }
        }

        /// <summary>
        /// Get the Stop Confort Low (Color) per DAO Stop.
        /// </summary>
        public Color ConfLowColor
        {
            get { return Formatter.GetStopConfLowColor(this.Tag, this.ConfAlertVisibility); }
        }

        /// <summary>
        /// Get the Stop Confort High (Color) per DAO Stop.
        /// </summary>
        public Color ConfHighColor
        {
            get { return Formatter.GetStopConfHighColor(this.Tag, this.ConfAlertVisibility); }
        }

        /// <summary>
        /// Get the Stop Confort Alert Visibility per DAO Stop.
        /// </summary>
        public bool ConfAlertVisibility
        {
            get
            {
                return StopUtil.GetConfAlertVisibility(this.Tag, this.Config);
            }
        }

        /// <summary>
        /// Get the Stop Comment per DAO Stop.
        /// </summary>
        public string Comment
        {
            get { return Formatter.GetComment(Tag.Comment); }
        }

        /// <summary>
        /// Get the Stop Comment Visibility.
        /// Visible when there is a comment. 
        /// </summary>
        public bool CommentVisibility
        {
            get { return !String.IsNullOrEmpty(Tag.Comment); }
        }

        /// <summary>
        /// Get Color present per Ralbebex.Mobile.Routing.Model.Enums.StopTypes
        /// </summary>
        public Color StopTypeColor
        {
            get { return Formatter.GetStopTypeColor(Tag.StopType); }
        }

        /// <summary>
        /// Get Color present per Ralbebex.Mobile.Routing.Model.Enums.RoutingStatus
        /// </summary>
        public Color StatusColor
        {
            get { return Formatter.GetRoutingStatusColor(this.Tag.Status); }
        }

        /// <summary>
        /// Get Stop Sequence Number per DAO Stop (0 based index).
        /// Plus 1 for UI display of Seq number
        /// </summary>
        public string Sequence => (Tag.Sequence + 1).ToString();

        /// <summary>
        /// Get the Color for the Stop Box per Status as per Ralbebex.Mobile.Routing.Model.Enums.RoutingStatus
        /// </summary>
        public Color BoxColor => Formatter.GetRoutingStatusBoxColor(Tag.Status);

        private bool _isVisible = true;

        public bool IsVisible
        {
            get
            { return _isVisible; }
            set
            {
                _isVisible = value;
                this.OnPropertyChanged("IsVisible"); ;
            }
        }

        /// <summary>
        /// Get the Background color
        /// For HyperAlert Only
        /// Green (transparent) -> In Geo Fence but not Finalized.
        /// White -> Anything else 
        /// </summary>
        public Color BackColor
        {
            get
            {
                // A stop inside the geofence that is not yet final gets the geofence colour. All
                // other stops get the primary background.
                var key = Tag.IsInGeoFence && !Tag.HasFinalStatus ? "StopInGeofenceBackgroundColor" : "PrimaryBackgroundColor";
                return XPropertyChangedBase.App.GetResourceColor(key);
            }
        }

        private bool?  _isHighlighted;
        public bool IsHighlighted
        {
            get
            {
                // The flag expression is evaluated once and cached. Later changes to the config or
                // to the stop's data do not update it, and no change notification is raised.
                if (!_isHighlighted.HasValue)
                {
                    if (!string.IsNullOrEmpty(Config.FlagExp))
                    {
                        // The scope is taken from the first token found, checked in this order:
                        // stop, then job, then item. The stop's ID, a job's ID or an item's ID is
                        // passed to match that scope.
                        if (Config.FlagExp.ToLower().Contains("@stop."))
                        {
                            _isHighlighted = Resolver.Resolve<ConditionExpressionHelper>().EvaluateConditionExpression(Config.FlagExp, Tag.Id);
                        }
                        else if (Config.FlagExp.ToLower().Contains("@job."))
                        {
                            // A stop is highlighted if any of its jobs matches. A stop with no job
                            // list is not highlighted.
                            _isHighlighted = Tag.Jobs != null && Tag.Jobs.Any(j => Resolver.Resolve<ConditionExpressionHelper>().EvaluateConditionExpression(Config.FlagExp, j.Id));
                        }
                        else if (Config.FlagExp.ToLower().Contains("@item."))
                        {
                            _isHighlighted = Tag.Jobs != null && Tag.Jobs.Any(j => j.Items != null && j.Items.Any(i => Resolver.Resolve<ConditionExpressionHelper>().EvaluateConditionExpression(Config.FlagExp, i.Id)));
                        }
                        else
                        {
                            _isHighlighted = false;
                        }
                    }
                    else
                    {
                        _isHighlighted = false;
                    }
                }

                return _isHighlighted.Value;
            }
        }
        #endregion Property's

        #region Methods

        /// <summary>
        /// Raises change notifications only, so bound colours re-evaluate against the current time
        /// and stop data.
        /// </summary>
        public void CheckAlerts()
        {
            this.OnPropertyChanged("ArriveInSchedule");
            this.OnPropertyChanged("DepartInSchedule");
            this.OnPropertyChanged("ConfLowColor");
            this.OnPropertyChanged("ConfHighColor");
        }

        public void CheckStatus()
        {
            this.OnPropertyChanged("Status");
            this.OnPropertyChanged("StatusColor");
            // Sequence and BackColor are refreshed along with the status.
            this.OnPropertyChanged("Sequence");
            this.OnPropertyChanged("BackColor");
            this.CheckAlerts();
        }

        /// <summary>
        /// Builds today's date with the hour and minute of an "HHmm" alert time string.
        /// </summary>
        /// <param name="alertTimeStr">time as HHmm</param>
        /// <returns>today at the given time</returns>
        public DateTime DateTimeFromAlertTimeStr(string alertTimeStr)
        {
            // The string must hold at least four digits in HHmm form. A shorter or non-numeric
            // string throws, and an hour or minute out of range throws from the DateTime
            // constructor.
            int hour = int.Parse(alertTimeStr.Substring(0, 2));
            int minute = int.Parse(alertTimeStr.Substring(2, 2));
            // The date is always today in local time. Only the hour and minute come from the
            // string.
            DateTime now = DateTime.Now;
            return new DateTime(now.Year, now.Month, now.Day, hour, minute, 0);
        }
        #endregion
    }
}
