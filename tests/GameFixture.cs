using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Time_Pilot.FlyingObjects;
using Xunit;

namespace Time_Pilot.Tests
{
    /// <summary>
    /// The game as the program runs it, reaching the input and draw steps that it keeps protected.
    /// </summary>
    public class TestGame : TimePilotGame
    {
        public void Keys(float elapsed)
        {
            UpdateKeyboard(elapsed);
        }

        public Color[] DrawFrame()
        {
            RenderTarget2D target = new RenderTarget2D(GraphicsDevice, 527, 428);
            GraphicsDevice.SetRenderTarget(target);
            Draw(new GameTime());
            GraphicsDevice.SetRenderTarget(null);
            Color[] pixels = new Color[527 * 428];
            target.GetData(pixels);
            target.Dispose();
            return pixels;
        }
    }

    /// <summary>
    /// One game for the whole run, started as Run starts it: Initialize, content, BeginRun, then
    /// one update and one draw.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public readonly TestGame Game = new TestGame();

        public GameFixture()
        {
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    static class Peek
    {
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>
        /// The list of held keys that the SDL platform fills from key events and Keyboard reads.
        /// </summary>
        public static List<Keys> HeldKeys()
        {
            return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Presses P on the intro, as a player starts a game, and returns the new screen.
        /// </summary>
        public static TimePilotScreen StartGame(TestGame game)
        {
            game.stopThatGame();
            HeldKeys().Add(Keys.P);
            game.Keys(0f);
            HeldKeys().Clear();
            return Field<TimePilotScreen>(game, "screen");
        }

        public static List<string> Strings(TimePilotScreen screen)
        {
            return screen.timedStrings.Cast<TimedString>().Select(s => s.getString()).ToList();
        }

        public static void Update(TimePilotScreen screen, int times)
        {
            for (int i = 0; i < times; i++)
                screen.update(0.03f);
        }

        /// <summary>
        /// A player bullet placed so that the next update's step moves it onto (x, y).
        /// </summary>
        public static void ShootAt(TimePilotScreen screen, int x, int y)
        {
            TPBullet b = new TPBullet(screen.timepilot);
            b.setPosition(new Point(x - 10, y));
            screen.timepilot.bullets.Add(b);
        }
    }
}
