/*
 * An exception that carries the admin connection result that caused it.
 */
using System;

namespace SoltaNor.Common.Data
{
    public class SecureConnectionException : Exception
    {
        public SecureConnectionException(Enums.AdminConnectionResult result)
        {
            ConnectionResult = result;
        }
        public Enums.AdminConnectionResult ConnectionResult { get; private set; }
    }
}
