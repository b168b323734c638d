/*
 * Pairs a monitored client's identity with an instance name string.
 */
using SoltaNor.Common.Data;
using SoltaNor.Common.Data.Enums;

namespace SoltaNor.Common.Classes
{
    public class BindClients
    {
        public MonitoringClient Client { get; set; }

        public string InstanceName { get; set; }
    }
}
