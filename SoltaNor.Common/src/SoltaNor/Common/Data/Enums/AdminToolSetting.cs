/*
 * Lists admin tool setting keys as a plain enum without data-contract attributes. Its values are
 * implicit integers from zero in declared order.
 */
namespace SoltaNor.Common.Data.Enums {
    public enum AdminToolSetting {
        GetLogReportsLimit,
        ClientsLoadFromDbCache,
        TimerReconnectIntervalSec,
        BalloonShowInterval,
        BackupOverdueMin,
        TimerHistoryTimoutSec,
        ShowDeleteCache,
        ShowBallons,
        ReconnectionAttemptForClientsOffline,
        TimerStatusRecalculateIntervalMin,
        GetStatusTimoutMin,
        ActivationUrl
    }
}
