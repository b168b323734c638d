/*
 * Schedule periods numbered 0 to 3, with Hourly first and default.
 */
using System.Xml.Serialization;

namespace SoltaNor.Common.SpbClient.Data.Enums
{
    public enum ScheduleType
    {

        Hourly,

        Daily,

        Weekly,

        Monthly,
    }
}
