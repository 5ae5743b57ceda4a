/*
 * Pins down how SetTimerInterval turns GarneliaSession.StartTime, UpdateInterval and LastStartTime
 * into a TimerInterval in milliseconds, an IsTimerChanged flag and the next LastStartTime. A start
 * time in the future yields a one-off wait until that time. A start time in the past yields
 * UpdateInterval minutes. A repeated call with nothing new leaves the timer unchanged.
 */
using System;
using Xunit;

namespace SolnoLin.Tests
{
    public class TimerTests
    {
        [Fact]
        public void SetTimerInterval_FutureStartWaitsUntilItThenLeavesTheTimerAlone()
        {
            DateTime start = DateTime.Now.AddMinutes(5);
            GarneliaSession.StartTime = start.ToString("yyyy-MM-dd HH:mm:ss");
            GarneliaSession.LastStartTime = DateTime.MinValue;

            SolnoLin.SetTimerInterval();
            Assert.True(GarneliaSession.IsTimerChanged);
            // Five minutes is 300000 ms. The format drops fractional seconds and some time passes
            // before the call, so the lower bound allows 10 s of slack.
            Assert.InRange(GarneliaSession.TimerInterval, 290000, 300000);
            Assert.Equal(DateTime.Parse(GarneliaSession.StartTime), GarneliaSession.LastStartTime);

            double interval = GarneliaSession.TimerInterval;
            SolnoLin.SetTimerInterval();
            Assert.False(GarneliaSession.IsTimerChanged);
            Assert.Equal(interval, GarneliaSession.TimerInterval);
        }

        [Fact]
        public void SetTimerInterval_PastStartRepeatsEveryIntervalInMinutes()
        {
            GarneliaSession.StartTime = DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss");
            GarneliaSession.LastStartTime = DateTime.MinValue;
            GarneliaSession.TimerInterval = 0;
            GarneliaSession.UpdateInterval = "60";

            SolnoLin.SetTimerInterval();
            Assert.True(GarneliaSession.IsTimerChanged);
            // 60 minutes times 60000 ms gives 3600000, and LastStartTime moves one interval ahead
            // of now.
            Assert.Equal(3600000, GarneliaSession.TimerInterval);
            Assert.InRange(GarneliaSession.LastStartTime, DateTime.Now.AddMinutes(60), DateTime.Now.AddMinutes(61));

            // The same interval again from a past last start changes nothing.
            GarneliaSession.LastStartTime = DateTime.Now.AddMinutes(-1);
            GarneliaSession.IsTimerChanged = false;
            SolnoLin.SetTimerInterval();
            Assert.False(GarneliaSession.IsTimerChanged);
            Assert.Equal(3600000, GarneliaSession.TimerInterval);
        }

        [Fact]
        public void SetTimerInterval_RejectsAnNIntervalAndAnEmptyStart()
        {
            GarneliaSession.StartTime = DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss");
            GarneliaSession.LastStartTime = DateTime.Now.AddMinutes(-1);
            GarneliaSession.UpdateInterval = "N";
            Exception ex = Assert.Throws<Exception>(() => SolnoLin.SetTimerInterval());
            Assert.Equal("Value of GarneliaSession.UpdateInterval is N.", ex.Message);

            // UpdateInterval is still N here, so this pins the StartTime check as reported first.
            GarneliaSession.StartTime = "";
            ex = Assert.Throws<Exception>(() => SolnoLin.SetTimerInterval());
            Assert.Equal("Invalid GarneliaSession.StartTime value.", ex.Message);
        }
    }
}
