/*
 * Error is a data contract class that declares no members of its own.
 */
using System.Runtime.Serialization;

namespace SoltaNor.Common.Classes
{
    [DataContract]
    public class Error
    {
    }
}
