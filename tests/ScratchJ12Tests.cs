using System;
using System.Linq;
using Lormero.Host;
using UnityEngine;
using Xunit;
namespace Lormero.Tests
{
    public class ScratchJ12Tests
    {
        [Fact]
        public void Dump()
        {
            GameBoot.Start();
            var p = Resources.Load<MapAttractionUIView>("MapAttractionUIView");
            foreach (var t in p.GetComponentsInChildren<Transform>(true)) Console.WriteLine(GameHost.PathOf(t.gameObject) + " : " + string.Join(",", t.GetComponents<Component>().Select(c => c.GetType().Name)));
        }
    }
}
