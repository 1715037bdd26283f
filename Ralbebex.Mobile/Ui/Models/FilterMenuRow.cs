namespace Ralbebex.Mobile.Ui.Models
{
    using System;

    /// <summary>
    /// Row that defines FilterMenu rows
    /// </summary>
    /// <seealso cref="System.Object" />
    public class FilterMenuRow
    {
        /// <summary>
        /// Gets the Prompt that is displayed to the user
        /// </summary>
        /// <value>
        /// Prompt.
        /// </value>
        public string Prompt { get; set; }

        /// <summary>
        /// Gets the text path.
        /// </summary>
        /// <value>
        /// The text path.
        /// </value>
        public string TextPath { get; set; }

        /// <summary>
        /// Gets the count path.
        /// </summary>
        /// <value>
        /// The Item count path.
        /// </value>
        public string CountPath { get; set; }

        /// <summary>
        /// Gets Action to be performed when a user touches the row.
        /// </summary>
        /// <value>
        /// Action.
        /// </value>
        public Action Action { get; set; }

        /// <summary>
        /// Gets a value indicating whether the menu item should be disabled.
        /// </summary>
        /// <value>
        /// Boolean.
        /// </value>
        public bool Disabled { get; set; }

        /// <summary>
        /// Gets or sets the automation identifier.
        /// </summary>
        /// <value>
        /// The automation identifier.
        /// </value>
        public string AutomationId { get; set; }
    }
}
