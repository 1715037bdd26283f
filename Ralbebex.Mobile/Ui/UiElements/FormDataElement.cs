/*
 * Base for form fields that pair a bold, small prompt label with a field view a subclass supplies
 * through SetField. The prompt text, visibility and enabled state can each be bound by a path.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
  public abstract class FormDataElement : StackLayout
  {
    private Label Prompt { get; }

    public virtual string PromptText
    {
      get
      {
        return Prompt.Text;
      }
      set
      {
        // Setting localizes the given key; reading returns the localized text, not the key.
        Prompt.Text = Localization.GetString(value, false);
      }
    }

    public string PromptTextPath
    {
      set
      {
        Prompt.SetBinding(Label.TextProperty, value);
      }
    }

    public string IsVisiblePath
    {
      set
      {
        this.SetBinding(IsVisibleProperty, value);
      }
    }

    public string IsEnabledPath
    {
      set
      {
        this.SetBinding(IsEnabledProperty, value);
      }
    }

    protected ILocalizationService Localization { get; } = Resolver.Resolve<ILocalizationService>();

    public FormDataElement(string id) : base()
    {
      Prompt = new Label()
      {
        HorizontalOptions = LayoutOptions.Start,
        FontAttributes = FontAttributes.Bold,
        AutomationId = id + "_Label"
      };

      Prompt.FontSize = Device.GetNamedSize(NamedSize.Small, this);
    }

    protected void SetField(View field, double spacing = 0)
    {
      // Clearing first makes each call replace the previous field instead of adding a second one.
      Children.Clear();
      Children.Add(new LabelViewLayout(Prompt, field, spacing));
    }
  }
}
