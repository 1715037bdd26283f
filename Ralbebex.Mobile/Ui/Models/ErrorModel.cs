namespace Ralbebex.Mobile.Ui.Models
{
  /// <summary>
  /// Holds error data for an control
  /// </summary>
  public struct ErrorModel
  {
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="ErrorModel" /> is error.
    /// </summary>
    /// <value>
    /// <c>true</c> if error; otherwise, <c>false</c>.
    /// </value>
    public bool InError { get; set; }

    /// <summary>
    /// Gets or sets the error message.
    /// </summary>
    /// <value>
    /// The message.
    /// </value>
    public string Message { get; set; }

    /// <summary>
    /// Gets or sets the name of the error property associated with the control.
    /// </summary>
    /// <value>
    /// The name of the property.
    /// </value>
    public string PropertyName { get; set; }
  }
}
