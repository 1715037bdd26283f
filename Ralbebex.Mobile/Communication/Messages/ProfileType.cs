/*
 * Lists four profile kinds: field data, summary form, locale and wireless properties.
 */
namespace Ralbebex.Mobile.Communication.Messages
{
    public enum ProfileType
    {
        FieldData,
        SummaryForm,
        Locale,
        WirelessProperties
    }
}
