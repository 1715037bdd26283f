namespace GARVEVEX.Foundation.Core.Xml
{
    /// <summary>
    /// Implemented by types that complete or check themselves once the Serializer has read them.
    /// </summary>
    public interface IXmlValidator
    {
        void OnXmlDeserialized();
    }
}
