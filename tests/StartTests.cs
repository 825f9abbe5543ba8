/*
 * Checks the shared game after start-up, its sound cues and the shipped bitmap font. Cues are
 * watched through the audio engine's private list of active cues while SoundPlayer.Update runs;
 * text is drawn with the game's own SpriteBatch into a transparent 64 by 32 target and read back
 * by column.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using XNAExtras;
using Xunit;

namespace Time_Pilot.Tests
{
    [Collection("game")]
    public class StartTests
    {
        private readonly TestGame game;

        public StartTests(GameFixture fixture)
        {
            game = fixture.Game;
        }

        [Fact]
        public void TheGameStartsOnTheIntroIn527By428()
        {
            Assert.Equal(527, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(428, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.True(game.getSprites().Width >= 457 && game.getSprites().Height >= 570);
            Assert.NotNull(TimePilotGame.font);

            // Once stopped, the game draws the intro frame all in white.
            game.stopThatGame();
            Assert.All(game.DrawFrame(), p => Assert.Equal(Color.White, p));
        }

        [Fact]
        public void EveryCueTheGamePlaysIsInTheSoundBankAndEndsOnUpdate()
        {
            string[] cues = { "AIRPLANE", "BOMB", "EXPLOS", "EXPLOSIN", "MULTGUN", "XPLODE2", "biplane", "bo-ch47",
                "dp_timepilot_rapidfire", "f-16", "missile", "space2", "sweep5", "zap3" };
            foreach (string cue in cues)
                SoundPlayer.Play(cue);
            Assert.Throws<ArgumentException>(() => SoundPlayer.Play("no such cue"));

            AudioEngine engine = (AudioEngine)typeof(SoundPlayer).GetField("engine",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            IList active = Peek.Field<IList>(engine, "ActiveCues");
            Assert.NotEmpty(active);

            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 20 ms for at most five seconds; Update alone must drain the list.
            while (active.Count > 0 && watch.Elapsed < TimeSpan.FromSeconds(5))
            {
                Thread.Sleep(20);
                SoundPlayer.Update();
            }
            Assert.Empty(active);
        }

        private Color[] DrawText(BitmapFont font, string text, int width)
        {
            SpriteBatch batch = Peek.Field<SpriteBatch>(game, "spriteBatch");
            RenderTarget2D target = new RenderTarget2D(game.GraphicsDevice, 64, 32);
            game.GraphicsDevice.SetRenderTarget(target);
            // Transparent clearing leaves alpha 0 wherever no glyph lands, which Inked relies on.
            game.GraphicsDevice.Clear(Color.Transparent);
            batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            font.DrawString(0, 0, Color.Red, text, width);
            batch.End();
            game.GraphicsDevice.SetRenderTarget(null);
            Color[] pixels = new Color[64 * 32];
            target.GetData(pixels);
            target.Dispose();
            return pixels;
        }

        private static bool Inked(Color[] pixels, int x0, int x1)
        {
            // In the 64-wide target, i % 64 is the column.
            return pixels.Where((p, i) => i % 64 >= x0 && i % 64 < x1).Any(p => p.A > 0);
        }

        [Fact]
        public void TheShippedFontMeasuresAndDrawsEachGlyphWithinTheWidth()
        {
            BitmapFont font = TimePilotGame.font;
            // Seven characters at 8 pixels each; é must add no width, as a character the font
            // lacks is skipped.
            Assert.Equal(7 * 8, font.MeasureString("1-UP: 0"));
            Assert.Equal(font.MeasureString("GAME OVER"), font.MeasureString("GAME\u00e9 OVER"));

            // With a limit of 8 the first '1' ends at 8 and is drawn, but the second would end at
            // 16, so drawing stops; the red tint leaves only red in the ink.
            Color[] one = DrawText(font, "11", font.MeasureString("1"));
            Assert.True(Inked(one, 0, 8));
            Assert.False(Inked(one, 8, 64));
            Assert.All(one.Where(p => p.A > 0), p => Assert.True(p.R > 0 && p.G == 0 && p.B == 0));

            Color[] two = DrawText(font, "11", font.MeasureString("11"));
            Assert.True(Inked(two, 8, 16));
            Assert.False(Inked(two, 16, 64));
        }

        [Fact]
        public void KerningPairsCountOnlyWhileKernEnableIsSet()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Content", "Fonts");
            // Writes a copy of the font with one kerning pair, 'A' then 'V', of -2; without that
            // exact kernings element, no pair is added.
            string xml = File.ReadAllText(Path.Combine(dir, "courrier.xml")).Replace("<kernings count=\"0\">",
                "<kernings count=\"1\">\n    <kerning first=\"65\" second=\"86\" amount=\"-2\"/>");
            File.WriteAllText(Path.Combine(dir, "kerned.xml"), xml);

            BitmapFont font = new BitmapFont(@"Content\Fonts\kerned.xml");
            // AVA is three 8-pixel advances, 24, with kerning off; on, the A-V pair takes 2 off
            // for 22, while VAA's pairs V-A and A-A are not in the table, so it stays 24.
            Assert.Equal(24, font.MeasureString("AVA"));
            font.KernEnable = true;
            Assert.Equal(22, font.MeasureString("AVA"));
            Assert.Equal(24, font.MeasureString("VAA"));
        }
    }
}
