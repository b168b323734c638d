/*
 * Two profile kinds; the zero default is Differential, and Full is 1.
 */
using System.Xml.Serialization;

namespace SoltaNor.Common.SpbClient.Data.Enums
{
    public enum ProfileType
    {

        Differential,

        Full,
    }
}
