/*
 * Exception for a missing DVSC response, with the message "No " plus its name.
 */
using System;

namespace Ralbebex.Mobile.Dvir.Services
{
    public class DvscNoResponseException : Exception
    {
        public DvscNoResponseException(string respName) : base($"No {respName}")
        {

        }
    }
}
