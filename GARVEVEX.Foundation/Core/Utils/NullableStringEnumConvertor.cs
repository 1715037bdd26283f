using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Enums as their names in JSON; a null or unknown name reads as the enum's default.
    /// </summary>
    public class NullableStringEnumConvertor : StringEnumConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var enumType = Nullable.GetUnderlyingType(objectType) ?? objectType;
            if (reader.TokenType == JsonToken.String && Enum.TryParse(enumType, (string)reader.Value, true, out var value))
                return value;
            if (reader.TokenType == JsonToken.Integer)
                return Enum.ToObject(enumType, reader.Value);

            return objectType == enumType ? Activator.CreateInstance(enumType) : null;
        }
    }
}
