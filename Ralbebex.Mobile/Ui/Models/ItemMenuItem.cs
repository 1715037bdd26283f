namespace Ralbebex.Mobile.Ui.Models
{
    using GARVEVEX.Foundation.Core.UnityExt;
    using Ralbebex.Mobile.Routing.Model.Enums;
    using Ralbebex.Mobile.Routing.Model.Models;
    using Xamarin.Forms;
    using Ralbebex.Mobile.Routing.Model.Scripts;

    /// <summary>
    /// Used for populating the ItemView
    /// </summary>
    /// <seealso cref="Ralbebex.Mobile.Ui.Models.CustomRowMenuItem" />
    public class ItemMenuItem : CustomRowMenuItem
    {
        private bool? _isHighlighted;
        private bool _isVisible = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemMenuItem"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        public ItemMenuItem(Item item)
        {
            Tag = item;
        }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>
        /// The tag.
        /// </value>
        public Item Tag { get; set; }

        /// <summary>
        /// Gets the sequence (place in regards to other items) of the item.
        /// </summary>
        /// <value>
        /// The sequence.
        /// </value>
        public string Sequence => (Tag.ParentJob.Items.IndexOf(Tag) + 1).ToString();

        /// <summary>
        /// Gets the title (ItemName) of the item.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title => Tag.ItemName ?? "";

        /// <summary>
        /// Gets the identifier (ItemId)  or the item.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id => Tag.ItemId ?? "";

        /// <summary>
        /// Gets the status (RoutingStatus) of the item.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public string Status => Localization.GetEnumString<RoutingStatus>(Tag.Status);

        /// <summary>
        /// Gets the color of the status.
        /// </summary>
        /// <value>
        /// The color of the status.
        /// </value>
        public Color StatusColor => Formatter.GetRoutingStatusColor(Tag.Status);

        /// <summary>
        /// Shows the menu item based on its filters.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>
        /// Gets the Comment of the item.
        /// </summary>
        /// <value>
        /// The Comment.
        /// </value>
        public string Comment => Formatter.GetComment(Tag.Comment);

        /// <summary>
        /// Gets the visibility of Comment.
        /// </summary>
        /// <value>
        /// Visibility of Comment.
        /// </value>
        public bool CommentVisibility => !string.IsNullOrEmpty(Tag.Comment);

        /// <summary>
        /// Checks the status.
        /// </summary>
        public void CheckStatus()
        {
            // Sequence is raised here as well because reordering items in the job changes the
            // value it computes.
            OnPropertyChanged(nameof(Status));
            OnPropertyChanged(nameof(StatusColor));
            OnPropertyChanged(nameof(Sequence));
        }

        /// <summary>
        /// Gets a value indicating whether the menu item highlighted.
        /// </summary>
        /// <value>
        /// <c>true</c> if highlighted; otherwise, <c>false</c>.
        /// </value>
        public bool IsHighlighted
        {
            get
            {
                // The result is evaluated once and cached. Later changes to FlagExp or to the
                // item's data do not update it, and no property change is raised.
                if (!_isHighlighted.HasValue)
                {
                    if (!string.IsNullOrEmpty(Config.FlagExp))
                    {
                        _isHighlighted = Resolver.Resolve<ConditionExpressionHelper>().EvaluateConditionExpression(Config.FlagExp, Tag.Id);
                    }
                    else
                    {
                        // On start up, EvaluateConditionExpression call will check Sensors everytime if FlagExp 
                        // is on this item so return false by default when FlagExp is not found.
                        _isHighlighted = false;
                    }
                }
                return _isHighlighted.Value;
            }
        }
    }
}
