using System;

namespace GARVEVEX.Foundation.Core.Attributes
{
    /// <summary>
    /// Marks a property that is not one of the object's settings and is passed over where the
    /// object's properties are read as such (the scanning services mark ServiceName).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IgnoreAttribute : Attribute
    {
    }
}
