/*
 * Tests the calendar's schedule factory and accept-end calculator against a fixed clock, a seeded
 * random source, a factory that makes every event alike, and a pause notifier that the test fires
 * by hand. Each test builds its own clock, so moving UtcNow in one test does not reach another.
 * Times are compared exactly, so every expected value is the clock's instant plus or minus whole
 * seconds.
 */
using System;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    public class CalendarTests
    {
        private class Clock : IDateTimeProvider
        {
            /// <summary>
            /// Now returns UtcNow, so local time and UTC agree and no result depends on the
            /// machine's time zone.
            /// </summary>
            public DateTime UtcNow { get; set; } = new DateTime(2026, 3, 1, 12, 0, 0, DateTimeKind.Utc);
            public DateTime Now => UtcNow;
        }

        private class SeededRandom : IRandomProvider
        {
            /// <summary>
            /// Seed 11 gives the same sequence on every run; the int Range excludes b, as
            /// System.Random.Next does, and the Vector3 Range always returns a.
            /// </summary>
            private readonly System.Random random = new System.Random(11);
            public float Value => (float)random.NextDouble();
            public int Range(int a, int b) => random.Next(a, b);
            public float Range(float a, float b) => a + (float)random.NextDouble() * (b - a);
            public Vector3 Range(Vector3 a, Vector3 b) => a;
        }

        private class Events : ICalendarEventDataFactory
        {
            /// <summary>
            /// Every event is alike, with a boost of multiplier 2 lasting 60, and the tutorial
            /// event is the same as a random one.
            /// </summary>
            public CalendarEventData CreateRandom(DateTime start) =>
                new CalendarEventData("event", MapId.Map0, WorkstationId.Workstation1, CalendarEventType.Income, "", "", start, new CalendarEventBoostData { Multiplier = 2, Duration = 60 });

            public CalendarEventData CreateTutorialEvent(DateTime start) => CreateRandom(start);
        }

        private class PauseNotifier : IApplicationPauseNotifier
        {
            public event Action<bool> OnPause;
            /// <summary>
            /// Raises OnPause(false), which the calculator takes as the player returning to the
            /// app.
            /// </summary>
            public void Resume() => OnPause?.Invoke(false);
        }

        /// <summary>
        /// The tests below rely on 3600 as the schedule span, 3 and 5 as the bounds on the event
        /// count, 60 as the time to accept, 120 and 1.1 in the minimum gap, and 30 as the offline
        /// window.
        /// </summary>
        private static readonly CalendarGeneralSettings settings = new CalendarGeneralSettings(3600, 600, 3, 5, 60, 120, 1.1f, 30, 300, 0.5f, 10, 0, 0, false);

        [Fact]
        public void ScheduleHasTheEventCountAndSpacingTheSettingsAsk()
        {
            var clock = new Clock();
            var factory = new CalendarScheduleDataFactory(clock, new SeededRandom(), settings, new Events());

            // A hundred schedules drawn from one seeded random source cover many draws of event
            // count and spacing.
            for (int i = 0; i < 100; i++)
            {
                ICalendarScheduleData schedule = factory.CreateSchedule(100);

                // The argument moves the schedule's start to 100 s before now.
                Assert.Equal(clock.UtcNow.AddSeconds(-100), schedule.StartTime);
                Assert.InRange(schedule.EventsData.Length, 3, 5);
                DateTime previous = schedule.StartTime;
                foreach (ICalendarEventData data in schedule.EventsData)
                {
                    // Each gap lies between the worst accept-plus-boost time (with its extra) and the
                    // schedule's share per event.
                    double gap = (data.StartTime - previous).TotalSeconds;
                    // The lower bound is (60 + 120) × 1.1 = 198 s, and the upper bound is 3600 /
                    // count, from 720 s with five events to 1200 s with three; 0.01 s absorbs
                    // rounding.
                    Assert.InRange(gap, (60 + 120) * 1.1 - 0.01, 3600.0 / schedule.EventsData.Length + 0.01);
                    previous = data.StartTime;
                }
            }
        }

        [Fact]
        public void TutorialScheduleHasOneEventFortySecondsAhead()
        {
            var clock = new Clock();
            var schedule = new CalendarScheduleDataFactory(clock, new SeededRandom(), settings, new Events()).CreateTutorialSchedule();

            Assert.Single(schedule.EventsData);
            Assert.Equal(clock.UtcNow.AddSeconds(40), schedule.EventsData[0].StartTime);
        }

        [Fact]
        public void AcceptWindowIsTimeToAcceptAfterTheStart()
        {
            var clock = new Clock();
            var current = new Events().CreateRandom(clock.UtcNow.AddSeconds(10));
            // The event starts 10 s ahead, so its accept end is start + 60, which is now + 70.
            var calculator = new AcceptEndTimeCalculator(current, null, settings, new PauseNotifier(), clock, true);

            // Not yet available at start, so no offline window is granted.
            Assert.Equal(current.StartTime.AddSeconds(60), calculator.AcceptEndTime);
        }

        [Fact]
        public void ReturningWhileAnEventIsOpenGivesAFreshOfflineWindow()
        {
            var clock = new Clock();
            var events = new Events();
            var current = events.CreateRandom(clock.UtcNow.AddSeconds(-200));
            var next = events.CreateRandom(clock.UtcNow.AddSeconds(1000));
            var pause = new PauseNotifier();
            var calculator = new AcceptEndTimeCalculator(current, next, settings, pause, clock, false);

            // Built with false, no window is granted yet, so the accept end is start + 60, already
            // 140 s in the past.
            Assert.Equal(current.StartTime.AddSeconds(60), calculator.AcceptEndTime);

            pause.Resume();
            // The first resume grants 30 s from now, because the next event is 1000 s away.
            Assert.Equal(clock.UtcNow.AddSeconds(30), calculator.AcceptEndTime);

            // The window is granted once; a later return keeps it.
            clock.UtcNow = clock.UtcNow.AddSeconds(20);
            pause.Resume();
            // Twenty seconds later the end is the same instant, which is now only 10 s ahead.
            Assert.Equal(clock.UtcNow.AddSeconds(10), calculator.AcceptEndTime);
        }

        [Fact]
        public void NoOfflineWindowWhenTheNextEventIsNearOrTheEventWasHosted()
        {
            var clock = new Clock();
            var events = new Events();
            var current = events.CreateRandom(clock.UtcNow.AddSeconds(-200));
            var near = events.CreateRandom(clock.UtcNow.AddSeconds(100));
            // This event also started 200 s ago, but with the next event only 100 s ahead no
            // window is granted, unlike the 1000 s case in the previous test.
            Assert.Equal(current.StartTime.AddSeconds(60), new AcceptEndTimeCalculator(current, near, settings, new PauseNotifier(), clock, true).AcceptEndTime);

            var hosted = events.CreateRandom(clock.UtcNow.AddSeconds(-200));
            // A trigger time 50 s after the start marks the event as hosted, which blocks the
            // window.
            hosted.BoostData.TriggerTime = clock.UtcNow.AddSeconds(-150);
            Assert.Equal(hosted.StartTime.AddSeconds(60), new AcceptEndTimeCalculator(hosted, null, settings, new PauseNotifier(), clock, true).AcceptEndTime);

            // Without a next event the window is granted only within TimeToAccept plus
            // OfflineRemainingEventTimeMax of the start.
            var open = events.CreateRandom(clock.UtcNow.AddSeconds(-200));
            // 200 s after the start is inside the limit, so the end becomes now + 30.
            Assert.Equal(clock.UtcNow.AddSeconds(30), new AcceptEndTimeCalculator(open, null, settings, new PauseNotifier(), clock, true).AcceptEndTime);
            var late = events.CreateRandom(clock.UtcNow.AddSeconds(-400));
            // 400 s after the start is past the limit, so the end stays at start + 60.
            Assert.Equal(late.StartTime.AddSeconds(60), new AcceptEndTimeCalculator(late, null, settings, new PauseNotifier(), clock, true).AcceptEndTime);
        }
    }
}
