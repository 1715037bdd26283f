/*
 * Exception for a DVSC response that could not be deserialized; its message ends with the response
 * name.
 */
using System;

namespace Ralbebex.Mobile.Dvir.Services
{
    public class DvscSerializationException : Exception
    {
        public DvscSerializationException(string respName) : base($"Error De-serializing response {respName}")
        {

        }
    }
}
