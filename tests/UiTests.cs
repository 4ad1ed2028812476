/*
 * Tests two UI pieces outside the full game. One is the closeable stack, which closes the item
 * opened last first and raises OnEmptyClose when asked to close with nothing open. The other is
 * localized text, checked against a small in-memory source with English and German terms.
 */
using System;
using I2.Loc;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which matters here because they share
    /// static engine and localization state.
    /// </summary>
    [Collection("engine")]
    public class UiTests
    {
        /// <summary>
        /// Close does nothing itself; the test relies on the manager calling OnClosed, which marks
        /// the popup closed and raises OnClose.
        /// </summary>
        private class Popup : ICloseable
        {
            public event Action<ICloseable> OnClose;
            public bool CanClose => true;
            public bool IsOpen { get; private set; } = true;
            public void Close() { }

            public void OnClosed()
            {
                IsOpen = false;
                OnClose?.Invoke(this);
            }
        }

        [Fact]
        public void BackClosesThePopupOpenedLastFirstAndReportsAnEmptyStack()
        {
            PlayerLoop.Reset();
            var manager = new GameObject("closeables").AddComponent<CloseableUIManager>();
            var first = new Popup();
            var second = new Popup();
            int emptyCloses = 0;
            manager.OnEmptyClose += () => emptyCloses++;
            manager.Open(first);
            manager.Open(second);

            // The second popup, opened last, closes first and the first becomes current.
            manager.Close();
            Assert.False(second.IsOpen);
            Assert.True(first.IsOpen);
            Assert.Same(first, manager.CurrentOpen);

            manager.Close();
            Assert.False(first.IsOpen);
            Assert.Equal(0, emptyCloses);

            // A third close finds the stack empty and raises OnEmptyClose once.
            manager.Close();
            Assert.Equal(1, emptyCloses);
        }

        [Fact]
        public void ChangingTheLanguageChangesWhatALocalizedTextShows()
        {
            string language = LocalizationManager.CurrentLanguageCode;
            // Reloads the sources before the test source is added; finally reloads them again and
            // restores the language.
            LocalizationManager.UpdateSources();
            LocalizationManager.Sources.Add(LanguageSourceData.FromJson(
                "{\"languages\":[{\"name\":\"English\",\"code\":\"en\"},{\"name\":\"German\",\"code\":\"de\"}]," +
                "\"terms\":{\"Tests/greeting\":{\"en\":\"Hello $0\",\"de\":\"Hallo $0\"}}}"));
            try
            {
                var text = new LocalizedText("Tests/greeting");
                // StaticLocalizedText gives the raw translation with $0 left in, while
                // LocalizedText.Format puts its argument in place of $0.
                var staticText = new StaticLocalizedText("Tests/greeting");

                LocalizationManager.CurrentLanguageCode = "en";
                Assert.Equal("Hello Ann", text.Format("Ann"));
                Assert.Equal("Hello $0", (string)staticText);

                // Both texts look the term up on each read, so changing the language code changes
                // what they show without new objects.
                LocalizationManager.CurrentLanguageCode = "de";
                Assert.Equal("Hallo Ann", text.Format("Ann"));
                Assert.Equal("Hallo $0", (string)staticText);
                // A term that no source holds comes back as its key.
                Assert.Equal("Tests/missing", (string)new LocalizedText("Tests/missing"));
            }
            finally
            {
                LocalizationManager.UpdateSources();
                LocalizationManager.CurrentLanguageCode = language;
            }
        }
    }
}
