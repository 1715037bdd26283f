namespace Ralbebex.Mobile.Ui.Models
{
  using System.Collections.Generic;
  using Ralbebex.Mobile.Core.Extensions;
  using Ralbebex.Mobile.Routing.Model.Models;
  using Ralbebex.Mobile.UiControls.Models;
  using Xamarin.Forms;

  /// <summary>
  /// Controls teh binding of item count data to an itemCountControl.
  /// </summary>
  /// <seealso cref="Ralbebex.Mobile.UiControls.Models.TierModelBase" />
  public class ItemCountTierModel : TierModelBase
  {
    /// <summary>
    /// Returns Purpose.
    /// </summary>
    /// <value>
    /// The tier identifier.
    /// </value>
    public override string TierId => this.Purpose;

    /// <summary>
    /// Gets or sets the color of the background.
    /// </summary>
    /// <value>
    /// The color of the background.
    /// </value>
    public Color BackgroundColor { get; set; }

    /// <summary>
    /// Gets the List of items contributing to the counts.
    /// </summary>
    /// <value>
    /// The purpose items.
    /// </value>
    public List<Item> PurposeItems { get; }

    /// <summary>
    /// The purpose
    /// </summary>
    public string Purpose { get; }

    /// <summary>
    /// Gets the expected count.
    /// </summary>
    /// <value>
    /// The expected count.
    /// </value>
    public int ExpectedCount { get; private set; }

    /// <summary>
    /// Gets the serviced count.
    /// </summary>
    /// <value>
    /// The serviced count.
    /// </value>
    public int ServicedCount { get; private set; }

    /// <summary>
    /// Gets the remaining count.
    /// </summary>
    /// <value>
    /// The remaining count.
    /// </value>
    public int RemainingCount { get; private set; }

    /// <summary>
    /// Gets the expected count as a string
    /// </summary>
    public string Expected => this.ExpectedCount.ToString();

    /// <summary>
    /// Gets the serviced count as a string.
    /// </summary>
    public string Serviced => this.ServicedCount.ToString();

    /// <summary>
    /// Gets the remaining count as a string.
    /// </summary>
    public string Remaining => this.RemainingCount.ToString();

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemCountTierModel"/> class.
    /// </summary>
    /// <param name="purpose">The purpose.</param>
    public ItemCountTierModel(string purpose)
    {
      this.Purpose = purpose;
      this.PurposeItems = new List<Item>();
    }

    /// <summary>
    /// Updates the list.
    /// </summary>
    public void UpdateList()
    {
      // Save the preupdated count
      int preservedCount = this.ExpectedCount;
      int postServicedCount = this.ServicedCount;
      int postRemainingCount = this.RemainingCount;

      // The totals are rebuilt from zero on every call, so calling this twice in a row leaves them
      // unchanged.
      this.ExpectedCount = 0;
      this.ServicedCount = 0;
      this.RemainingCount = 0;

      foreach (Item item in this.PurposeItems)
      {
        // Don't count pickup adds in the expected count
        if (!item.IsAdded)
        {
          this.ExpectedCount += item.Pcs;
        }

        // The adjustment total is taken off the actual pieces. For example, 10 actual with 2
        // adjustments counts as 8 serviced.
        this.ServicedCount += item.ActualPcs - item.GetAdjustmentTotal(true);
        this.RemainingCount += item.RemainingPcs;
      }

      // Update bindings if required
      if (this.ExpectedCount != preservedCount)
      {
        this.OnPropertyChanged("Expected");
      }

      if (this.ServicedCount != postServicedCount)
      {
        this.OnPropertyChanged("Serviced");
      }

      if (this.RemainingCount != postRemainingCount)
      {
        this.OnPropertyChanged("Remaining");
      }
    }

    /// <summary>
    /// Removes the item.
    /// </summary>
    /// <param name="item">The item.</param>
    internal void RemoveItem(Item item)
    {
      // Items are matched by Id, not by reference, so any copy with the same Id is removed.
      this.PurposeItems.Remove(i => i.Id == item.Id);
    }
  }
}
