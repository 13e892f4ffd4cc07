/*
 * Checks that a Localization label takes its key's text after loadConfig and a frame, and rewrites
 * it on ChangeLanguage. It also checks that a destroyed label is no longer touched, and that
 * CalculateLengthOfText measures bold text at a given size.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LocalizationTests : GameTest
    {
        // B6: a label shows its key's text and follows a change of language; a destroyed label no longer listens.
        [Fact]
        public void LabelFollowsTheLanguage()
        {
            Text label = null;
            Host.Build(() =>
            {
                new GameObject("Global").AddComponent<GM>();
                label = new GameObject("TextLoading").AddComponent<Text>();
                label.gameObject.AddComponent<Localization>().key = TextKey.Loading;
            });
            Pub.g_curLanguage = "english";
            GM.Instance.loadConfig();

            // The language and config are both set before the first frame, so the label's first
            // text is the English one.
            Host.Frame();
            Assert.Equal("Loading...", label.text);

            GM.Instance.ChangeLanguage("japanese");
            Assert.Equal("ロード中...", label.text);

            Object.Destroy(label.gameObject);
            // Destroy takes effect at the end of the frame, so this frame must pass before the
            // language change. The empty exception list then shows that the change did not reach
            // the removed label.
            Host.Frame();
            GM.Instance.ChangeLanguage("russian");
            Assert.Equal("Загрузка...", GM.Instance.GetText(TextKey.Loading));
            Assert.Empty(Host.Exceptions);
        }

        // Bold text is measured by its bold glyphs' advances.
        [Fact]
        public void BoldTextIsMeasuredByItsGlyphs()
        {
            Host.Build(() => new GameObject("Global").AddComponent<GM>());
            Text text = new GameObject("Text").AddComponent<Text>();
            text.font = (Font)Resources.Load("Font/ENG_CHN");
            text.fontSize = 20;
            text.fontStyle = FontStyle.Bold;
            // The sum of the bold advances of a, b and c at size 20 is expected to be 30.
            Assert.Equal(30, GM.Instance.CalculateLengthOfText("abc", text));
        }
    }
}
