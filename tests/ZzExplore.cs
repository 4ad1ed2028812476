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
            o.AppendLine("shop: " + host.Execute("click OpenShopButton"));
            o.AppendLine(host.Show("permanentUpgradesCategory"));
            o.AppendLine(host.Show("specialOfferBundleCategory"));
            o.AppendLine("noads: " + host.Execute("click noAdsOffer"));
            o.AppendLine(host.Show("popupsContainer"));
            o.AppendLine(Newtonsoft.Json.JsonConvert.SerializeObject(GameSession.Current.Player.IAPData));
            File.WriteAllText("/tmp/j13/e2.txt", o + "\n-----\n" + log);
        }
    }
}
