/*
 * Declares the storage contract shared by projects. Get methods read per-client monitor data, log
 * reports and statuses into dictionaries keyed by client Guid, along with bound clients,
 * subscription, email settings and service mode, and Set methods write them back.
 */
using System;
using System.Collections.Generic;
using SoltaNor.Common.Data;
using SoltaNor.Common.Data.Enums;
using SoltaNor.Common.Classes;

namespace SoltaNor.Common.Interfaces
{
    /// <summary>
    /// Defines methods to retrieving data from the database that will be the same in every project
    /// </summary>
    public interface IDatabaseProvider
    {
        Dictionary<Guid, MonitorData> GetInstancesData(List<Guid> instanceFilter);
        Dictionary<Guid, List<LogReport>> GetLogReports(List<Guid> instanceFilter, int limit);
        Dictionary<Guid, ClientStatus> GetClientStatuses(List<Guid> instanceFilter);
        List<BindClients> GetBindClientsData();
        /// <summary>
        /// Subscription can be checked by instance name here or by client Guid in the overload
        /// below.
        /// </summary>
        Boolean GetIsSubscribed(String instanceName);
        int GetClientsCount();
        Boolean GetIsSubscribed(Guid clientId);
        EmailSettings GetEmailSettings();
        ServiceModeData GetServiceModeData();
        void SetInstanceData(Guid clientId, MonitorData data);
        void SetLogReport(Guid clientId, LogReport report);
        void SetLogReport(Guid clientId, List<LogReport> report);
        void SetClientStatus(Guid clientId, ClientStatus status);
        void SetSubscription(Guid clientId);
        void SetEmailSettings(EmailSettings settings);
        /// <summary>
        /// checkBeforeStoring is nullable, so callers may pass null as well as true or false.
        /// </summary>
        bool SetActivationHash(string activationHash, bool? checkBeforeStoring);
        void DeleteBindClients(List<Guid> rowIds);

    }
}
