using System.Diagnostics;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// When a button is clicked this class monitors the click for 1 second, when the user clicks more than one
    /// on a button, one if the clicks will be ignore therefore avoiding doulbe action on the click.
    /// </summary>
    public class ClickMonitor
    {
        /// <summary>
        /// The record time.
        /// </summary>
        private Stopwatch _recordTime;

        /// <summary>
        /// The is item clicked.
        /// </summary>
        private bool _isItemClicked;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:Ralbebex.Mobile.Ui.Helpers.ClickMonitor"/> is item clicked.
        /// </summary>
        /// <value><c>true</c> if is item clicked; otherwise, <c>false</c>.</value>
        public bool IsItemClicked
        {
            get
            {
                // A click older than 1000 ms is forgotten, so a second tap within one second reads
                // as already clicked and is ignored.
                if (_recordTime == null || _recordTime.ElapsedMilliseconds > 1000)
                {
                    _isItemClicked = false;
                }
                return _isItemClicked;
            }
            set
            {
                // Every set, including setting false, restarts the one second window.
                _recordTime = new Stopwatch();
                _recordTime.Start();
                _isItemClicked = value;
            }
        }
    }
}
