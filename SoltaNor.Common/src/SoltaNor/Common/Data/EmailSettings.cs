/*
 * EmailSettings is a data contract class that declares no members of its own.
 */
using System.Runtime.Serialization;

namespace SoltaNor.Common.Data
{
    [DataContract]
    public class EmailSettings
    {
    }
}
