/*
 * Declares three enum constants: DateTime is 0, TimeSpan 1, String 2.
 */
using System;

namespace Ralbebex.Mobile.Expressions
{
    public enum FormatType
    {
        DateTime = 0, 
        TimeSpan, 
        String,
    }
}
