using System;
using System.IO;
using System.Linq;
using Lormero.Host;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    public class ZzExplore
    {
        [Fact]
        public void Explore()
        {
            var log = new System.Text.StringBuilder();
            Application.logMessageReceived += (m, st, t) => log.AppendLine(t + ": " + m + (t == LogType.Exception ? "\n" + st : ""));
            var host = OfferJobTests.StartWithTutorialDone();
            host.Wait(1);
            var o = new System.Text.StringBuilder();
            o.AppendLine(host.Show("OpenCalendarButton"));
            o.AppendLine("cal: " + host.Execute("click OpenCalendarButton"));
            o.AppendLine(host.Show("fullScreenUIContainer"));
            var cal = GameContext.Current.CalendarManager.Model;
            o.AppendLine(Newtonsoft.Json.JsonConvert.SerializeObject(Persistence.GameSaveFile.Model.GameSessionData.SportsCalendar));
            File.WriteAllText("/tmp/j13/e2.txt", o + "\n-----\n" + log);
        }
    }
}
