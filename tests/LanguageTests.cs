/*
 * Each test builds a small scene inside Host.Build, with GM on "Global" where the language code
 * needs it and localized Image, SpriteRenderer or Text components. It then sets the static
 * Pub.g_curLanguage or calls GM's language methods and checks sprites, fonts, sizes and positions.
 * Pub.g_curLanguage is shared static state, so each test sets it itself before the step that reads
 * it.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LanguageTests : GameTest
    {
        /// <summary>
        /// Results are compared by identity with Assert.Same, so these checks rely on a repeated
        /// load of one path yielding the same Sprite object.
        /// </summary>
        static Sprite Localized(string language, string name)
        {
            return Resources.Load<Sprite>("LocalizationSprites/" + language + "/" + name);
        }

        // B6: a change of language reaches every localized image, sprite and font in the scene: each takes its
        // own language's sprite, or the english one where that language has none, and the font that language
        // is drawn in, raised while it is ENG_CHN.
        [Fact]
        public void ChangeOfLanguageRefreshesImagesSpritesAndFonts()
        {
            // Declared outside the Build lambda so the lambda can fill them and the assertions
            // afterwards can read them.
            Image win = null, lose = null;
            SpriteRenderer sign = null;
            Text title = null;
            Host.Build(() =>
            {
                new GameObject("Global").AddComponent<GM>();
                win = new GameObject("ImageTextWin").AddComponent<Image>();
                win.sprite = Localized("english", "text_win");
                win.gameObject.AddComponent<LocalizationImage>();
                lose = new GameObject("ImageTextLose").AddComponent<Image>();
                lose.sprite = Localized("english", "text_lose");
                lose.gameObject.AddComponent<LocalizationImage>();
                sign = new GameObject("Sign").AddComponent<SpriteRenderer>();
                sign.sprite = Localized("english", "text_win");
                sign.gameObject.AddComponent<LocalizationSprite>();
                title = new GameObject("Title").AddComponent<Text>();
                // Starts at y 20. The test expects 25 while the font is ENG_CHN and 20 again under
                // japanese, so the raise it checks is 5 units.
                title.transform.localPosition = new Vector3(0f, 20f, 0f);
                title.gameObject.AddComponent<FontScript>();
                // The values 30 and 1.5 are only expected after the switch to schinese; under
                // english the size read back is 14.
                FontFixByLanguage fix = title.gameObject.AddComponent<FontFixByLanguage>();
                fix.chinese = 30;
                fix.chineseLine = 1.5f;
            });
            // The language is set after Build but before loadConfig, and the Frame that follows
            // lets the font components act on it.
            Pub.g_curLanguage = "english";
            GM.Instance.loadConfig();
            Host.Frame();
            Assert.Equal("ENG_CHN", title.font.name);
            Assert.Equal(25f, title.transform.localPosition.y);
            Assert.Equal(14, title.fontSize);

            // No Frame follows, so the swap of sprites and font is expected to happen inside the
            // ChangeLanguage call itself. "lose" keeps its english sprite because schinese is
            // expected to have no text_lose.
            GM.Instance.ChangeLanguage("schinese");
            Assert.Same(Localized("schinese", "text_win"), win.sprite);
            Assert.Same(Localized("english", "text_lose"), lose.sprite);
            Assert.Same(Localized("schinese", "text_win"), sign.sprite);
            Assert.Equal(30, title.fontSize);
            Assert.Equal(1.5f, title.lineSpacing);

            // Here "win" is expected back on the english sprite, because japanese has no text_win
            // of its own.
            GM.Instance.ChangeLanguage("japanese");
            Assert.Same(Localized("english", "text_win"), win.sprite);
            Assert.Equal("JPN", title.font.name);
            Assert.Equal(FontStyle.Bold, title.fontStyle);
            Assert.Equal(20f, title.transform.localPosition.y);
            Assert.Empty(Host.Exceptions);
        }

        // B6: traditional chinese takes the simplified chinese sprites and an unlisted language the english
        // ones.
        [Fact]
        public void LanguagesWithoutTheirOwnAssetsBorrowAnother()
        {
            Host.Build(() => new GameObject("Global").AddComponent<GM>());
            // GetSprite is expected to read the current language at call time, with no Frame
            // between.
            Pub.g_curLanguage = "tchinese";
            Assert.Same(Localized("schinese", "text_win"), GM.Instance.GetSprite("text_win"));

            Pub.g_curLanguage = "german";
            Assert.Same(Localized("english", "text_win"), GM.Instance.GetSprite("text_win"));
            // A name found in no language folder gives null rather than an exception.
            Assert.Null(GM.Instance.GetSprite("missing"));
        }

        // B6: each entry of the language list is drawn in a font that has its script, checked every physics
        // step; a crate swaps to its chinese look only when the game starts in simplified chinese.
        [Fact]
        public void LanguageNamesAndCratesTakeTheirOwnLook()
        {
            Text japanese = null, korean = null;
            // Two 1x1 sprites made in code, so identity checks need no assets.
            Sprite other = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            Sprite chinese = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            SpriteRenderer crate = null;
            // Set before Build so the crate already sees simplified chinese when the scene starts.
            Pub.g_curLanguage = "schinese";
            Host.Build(() =>
            {
                japanese = new GameObject("Japanese").AddComponent<Text>();
                japanese.text = "日本語";
                japanese.gameObject.AddComponent<SelectLanguageFont>();
                korean = new GameObject("Korean").AddComponent<Text>();
                // Starts as Latin text. After the Hangul text and one Frame, the font is expected
                // to change to KOE, so the font follows the text as it changes.
                korean.text = "English";
                korean.gameObject.AddComponent<SelectLanguageFont>();
                crate = new GameObject("Crate").AddComponent<SpriteRenderer>();
                crate.sprite = other;
                BoxSpriteLanguage box = crate.gameObject.AddComponent<BoxSpriteLanguage>();
                box.other = other;
                box.cns = chinese;
            });
            Host.Frame();
            Assert.Equal("JPN", japanese.font.name);
            Assert.Equal(FontStyle.Bold, japanese.fontStyle);
            Assert.Same(chinese, crate.sprite);

            korean.text = "한국어";
            Host.Frame();
            Assert.Equal("KOE", korean.font.name);
            Assert.Equal(FontStyle.Normal, korean.fontStyle);
            Assert.Empty(Host.Exceptions);
        }
    }
}
