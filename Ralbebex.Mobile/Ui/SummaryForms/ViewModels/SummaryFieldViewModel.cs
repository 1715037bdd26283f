/*
 * Turns one summary-form field definition into display text and a Xamarin.Forms view.
 * SetFieldValue has to run first: depending on the field type, it copies the literal value,
 * decrypts a property extracted from a route, stop, job or item, or asks SFHelper to evaluate a
 * data item or an expression. That call fills Text and ImageSignature. GetFieldView then reads
 * those two values together with the font and alignment entries in Field.Styles, which are matched
 * without regard to case. The services marked as dependencies are supplied by the Unity container
 * through property injection, not by the constructor.
 */
using System;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.SummaryForms.Entities;
using Ralbebex.Mobile.SummaryForms.Services;
using Ralbebex.Mobile.Ui.SummaryForms.Constants;
using Ralbebex.Mobile.Ui.SummaryForms.ValueConverters;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.Interfaces;
using Unity;
using Xamarin.Forms;
using Item = Ralbebex.Mobile.Routing.Model.Models.Item;

namespace Ralbebex.Mobile.Ui.SummaryForms.ViewModels
{
    public class SummaryFieldViewModel: MlxViewModel
    {
        /// <summary>
        /// Set by Unity property injection once the container builds up this instance; the
        /// constructor does not assign any of these services.
        /// </summary>
        [Unity.Dependency]
        public PropertyExtractor Extractor { get; set; }

        [Unity.Dependency]
        public SummaryFormExpressionHelper SFHelper { get; set; }

        [Unity.Dependency]
        public IStyleService StyleService { get; set; }

        [Unity.Dependency]
        public IFieldEncryptionService Decrypter { get; set; }

        /// <summary>
        /// The field definition that every pass-through property reads; Line, Column,
        /// ValueDefinition, Type and the style getters all dereference it.
        /// </summary>
        public ISummaryField Field { get; set; }

        public int Line => Field.Line;

        public int Column => Field.Column;

        public string ValueDefinition => Field.Value;

        /// <summary>
        /// Filled by SetFieldValue; before that it is null. For image fields it holds
        /// comma-separated image ids, which GetFieldView splits.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// True for a literal or miscellaneous field whose value is "splash image", or for a data
        /// item that the helper reports as processed; GetFieldView then builds images instead of a
        /// label.
        /// </summary>
        public bool ImageSignature { get; set; }

        public string Type => ControlTypes.GetFieldType(Field);

        /// <summary>
        /// Matching ignores case on both the name and the value, so a style named "Font-Bold" with
        /// the value "TRUE" counts as bold; Italic and UnderLine follow the same rule.
        /// </summary>
        public bool Bold => Field.Styles != null &&
                            Field.Styles.Any(s => (s.Name.ToLower() == "font-bold" && s.Value.ToLower() == "true"));

        public bool Italic => Field.Styles != null &&
                            Field.Styles.Any(s => s.Name.ToLower() == "font-italic" && s.Value.ToLower() == "true");

        public bool UnderLine => Field.Styles != null &&
                            Field.Styles.Any(s => s.Name.ToLower() == "font-underline" && s.Value.ToLower() == "true");

        public NamedSize FontSize
        {
            get
            {
                // With no styles, or no "font-size" entry, the default size is used. If there are
                // several entries, the first one wins.
                if(Field.Styles == null || Field.Styles.All(s => s.Name.ToLower() != "font-size"))
                {
                    return NamedSize.Default;
                }
                var size = Field.Styles.Where(s => s.Name.ToLower() == "font-size")
                                  .Select(s => s.Value.ToLower()).FirstOrDefault();
                // Only three values are recognised: "big" becomes Large, and "small" and "medium"
                // map directly. Anything else, such as "huge", falls back to Default.
                switch (size)
                {
                    case "big":
                        return NamedSize.Large;
                    case "small":
                        return NamedSize.Small;
                    case "medium":
                        return NamedSize.Medium;
                    default:
                        return NamedSize.Default;
                }
            }
        }

        public LayoutOptions Align
        {
            get
            {
                // Alignment is centred unless a "text-align" style says "left" (Start) or "right"
                // (End); the first such entry decides.
                if(Field.Styles == null || Field.Styles.All(s => s.Name.ToLower() != "text-align"))
                {
                    return LayoutOptions.Center;
                }
                var size = Field.Styles.Where(s => s.Name.ToLower() == "text-align")
                    .Select(s => s.Value.ToLower()).FirstOrDefault();
                switch (size)
                {
                    case "left":
                        return LayoutOptions.Start;
                    case "right":
                        return LayoutOptions.End;
                    default:
                        return LayoutOptions.Center;
                }
            }
        }

        /// <summary>
        /// The field as the form shows it: a literal "splash image" shows the splash picture, other
        /// image fields one thumbnail per image id in Text, anything else a label in the field's
        /// style.
        /// </summary>
        public View GetFieldView()
        {
            if (!ImageSignature)
            {
                return new Label
                {
                    Text = Text,
                    FontSize = Device.GetNamedSize(FontSize, typeof(Label)),
                    FontAttributes = (Bold ? FontAttributes.Bold : FontAttributes.None) | (Italic ? FontAttributes.Italic : FontAttributes.None),
                    TextDecorations = UnderLine ? TextDecorations.Underline : TextDecorations.None,
                    HorizontalOptions = Align
                };
            }

            var images = new StackLayout { HorizontalOptions = Align };
            // Every image in this field gets the same requested height, read from the style
            // service under "SF_ImageHeight".
            var height = StyleService.GetSize("SF_ImageHeight", 150);
            // Only the Literal type takes the splash branch. A Miscellaneous field with the value
            // "splash image" also has ImageSignature set, but it continues to the id loop below.
            if (Type == ControlTypes.SummaryFieldType.Literal)
            {
                images.Children.Add(new Image { HeightRequest = height, Source = ImageSource.FromFile(Resolver.Resolve<IMLFileSystemService>().GetSplashPath()) });
                return images;
            }

            var converter = Resolver.Resolve<SFImageValueConverter>();
            // Each comma-separated id becomes one image, in order. For example, "a,b" yields two
            // images; the pieces are not trimmed, so "a, b" passes " b" to the converter.
            foreach (var imageId in Text.Split(','))
            {
                images.Children.Add(new Image { HeightRequest = height, Source = (ImageSource)converter.Convert(imageId, typeof(ImageSource), null, null) });
            }
            return images;
        }

        public SummaryFieldViewModel(ISummaryField sfField, string ownerId)
        {
            Field = sfField;
        }

        /// <summary>
        /// Sets Text, and ImageSignature for some types, according to the field type and the level
        /// of routeEntity. The MLXRoute and Expression branches leave ImageSignature unchanged.
        /// </summary>
        public void SetFieldValue(object routeEntity, RouteLevel level)
        {
            switch (Type)
            {
                case ControlTypes.SummaryFieldType.Literal:
                case ControlTypes.SummaryFieldType.Miscellaneous:
                    Text = ValueDefinition;
                    ImageSignature = ValueDefinition.ToLower() == "splash image";
                    break;
                case ControlTypes.SummaryFieldType.MLXRoute:
                    switch (level)
                    {
                        case RouteLevel.Route:
                            // When the entity does not match the given level, the method returns
                            // and leaves Text as it was.
                            if (!(routeEntity is Route route))
                            {
                                return;
                            }
                            // The extracted property value is passed through the decrypter before
                            // it is displayed; the other three levels do the same.
                            Text = Decrypter.Decrypt(Extractor.GetValueFromRoute(route, ValueDefinition));
                            break;
                        case RouteLevel.Stop:
                            if(!(routeEntity is Stop stop))
                            {
                                return;
                            }
                            Text = Decrypter.Decrypt(Extractor.GetValueFromStop(stop, ValueDefinition));
                            break;
                        case RouteLevel.Job:
                            if(!(routeEntity is Job job))
                            {
                                return;
                            }
                            Text = Decrypter.Decrypt(Extractor.GetValueFromJob(job, ValueDefinition));
                            break;
                        case RouteLevel.Item:
                            if (!(routeEntity is Item item))
                            {
                                return;
                            }
                            Text = Decrypter.Decrypt(Extractor.GetValueFromItem(item, ValueDefinition));
                            break;
                    }
                    break;
                case ControlTypes.SummaryFieldType.DataItem:
                    // itemsProcessed is set by the helper through the out argument and decides
                    // whether the field is shown as an image.
                    var itemsProcessed = false;
                    Text = SFHelper.EvaluateFieldData(routeEntity, ValueDefinition, level, out itemsProcessed);
                    ImageSignature = itemsProcessed;
                    break;
                case ControlTypes.SummaryFieldType.Expression:
                    Text = SFHelper.EvaluateExpression(routeEntity, ValueDefinition, level);
                    break;
            }
        }
    }
}
