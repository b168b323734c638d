/*
 * Tests one settings round in the manager, in the order the calls must come: clients are
 * registered with a profile name, their replies are matched against that registration, the
 * received settings are handed out for sending, and save results are collected per client and
 * profile. The constructor takes a timeout span and a maximum progress value, and progress is
 * derived from the share of clients that replied plus time elapsed toward the timeout.
 */
using System;
using SoltaNor.Common.SpbClient.Data;
using Xunit;

namespace Tests
{
    public class SettingsManagerTests
    {
        private readonly Guid first = Guid.NewGuid();
        private readonly Guid second = Guid.NewGuid();

        [Fact]
        public void TracksOneSettingsRoundAcrossClients()
        {
            SettingsManager manager = new SettingsManager(TimeSpan.FromHours(1), 100);
            // With no client registered, PrepareSettingForSending has nothing to hand out and
            // returns null rather than an empty map.
            Assert.Null(manager.PrepareSettingForSending());
            manager.AddRequestClient(first, "Work");
            manager.AddRequestClient(second, "Home");

            // A reply from a registered client is accepted and moves that client from the
            // not-replied count to the replied count, giving 1 and 1 here.
            Assert.True(manager.AddReceivedSettings(first, new Profile { Name = "Work" }));
            Assert.Equal(1, manager.NotRepliedClientsCount);
            Assert.Equal(1, manager.RepliedClientsCount);
            Assert.Equal(new[] { "Work" }, manager.ReceivedSettingsList[first]);

            // Preparing moves the received settings into RequestToClientsList, and only for
            // clients that replied, so second is absent. It also sets ReceivedSettingsList to
            // null, so each reply is sent once.
            Assert.Equal(new[] { "Work" }, manager.PrepareSettingForSending()[first]);
            Assert.Equal(new[] { "Work" }, manager.RequestToClientsList[first]);
            Assert.False(manager.RequestToClientsList.ContainsKey(second));
            Assert.Null(manager.ReceivedSettingsList);

            // Once the last pending result arrives, RequestToClientsList becomes null and progress
            // reaches the full 100. A failed result is kept and is what GetSetSettingsException
            // returns.
            SetSpbResult failed = new SetSpbResult { SavedSuccessfully = false };
            Assert.True(manager.AddSetSettingsResults(first, "Work", failed));
            Assert.Null(manager.RequestToClientsList);
            Assert.Same(failed, manager.GetSetSettingsException());
            Assert.Equal(100, manager.CalculateProgress());
        }

        [Fact]
        public void RefusesRepliesFromClientsNotAsked()
        {
            SettingsManager manager = new SettingsManager(TimeSpan.FromHours(1), 100);
            manager.AddRequestClient(first, "Work");

            // second was never registered, so its reply is refused. A result for a profile name
            // other than the registered "Work" is refused too, and so is a second result for a
            // pair that already has one.
            Assert.False(manager.AddReceivedSettings(second, new Profile { Name = "Work" }));
            Assert.False(manager.AddSetSettingsResults(second, "Work", new SetSpbResult()));
            Assert.False(manager.AddSetSettingsResults(first, "Home", new SetSpbResult()));
            Assert.True(manager.AddSetSettingsResults(first, "Work", new SetSpbResult { SavedSuccessfully = true }));
            Assert.False(manager.AddSetSettingsResults(first, "Work", new SetSpbResult()));
            Assert.Null(manager.GetSetSettingsException());
            Assert.Equal(1, manager.Count);
        }

        [Fact]
        public void ProgressMovesFromRepliesTowardMaximumWithTime()
        {
            SettingsManager manager = new SettingsManager(TimeSpan.FromHours(1), 200);
            manager.AddRequestClient(first, "Work");
            manager.AddRequestClient(second, "Home");
            manager.AddReceivedSettings(first, new Profile { Name = "Work" });

            // Assigning TimeOut stores the given moment plus the constructor's one-hour span, so
            // TimeOut reads back as a deadline.
            manager.TimeOut = DateTime.Now;
            Assert.Equal(DateTime.Now.AddHours(1), manager.TimeOut, TimeSpan.FromSeconds(5));
            // One of two clients replied and no time has passed, giving 50 of 200. With the
            // deadline only 30 minutes away, half the span is gone: 50 plus half of the remaining
            // 150 gives about 125.
            Assert.Equal(50, manager.CalculateProgress());

            manager.TimeOut = DateTime.Now.AddMinutes(-30);
            Assert.InRange(manager.CalculateProgress(), 124, 126);

            manager.ClearLists();
            // After ClearLists no clients remain, and the test expects progress to throw
            // DivideByZeroException.
            Assert.Throws<DivideByZeroException>(() => manager.CalculateProgress());
        }
    }
}
