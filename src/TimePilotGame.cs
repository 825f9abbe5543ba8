/*
 * Runs the game loop. It shows the intro image until P or the pad's Start button builds a fresh
 * TimePilotScreen. From then on it forwards each frame's elapsed seconds and the player's fire and
 * turn commands to that screen, and lets the screen draw. The screen also supplies the background
 * colour through its current year, so one exists from construction onward. Sound goes through
 * SoundPlayer, which is set up in BeginRun, pumped each Update and shut down in UnloadContent.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNAExtras;

namespace Time_Pilot
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class TimePilotGame : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        ContentManager content;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Seconds since the last turn. Keyboard and pad share this counter, so only one turn is
        /// taken per 0.05 s across both inputs.
        /// </summary>
        float elapsedCounter;

        private Texture2D sprites;
        private Texture2D intro;

        private TimePilotScreen screen;
        /// <summary>
        /// Static so the year classes can build their TimedStrings with it; it exists only after
        /// LoadContent has run.
        /// </summary>
        public static BitmapFont font;

        private bool startGame = false;

        public TimePilotGame()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);
            // A fixed 30 ms step. With the 0.05 s turn threshold, a held turn key acts every
            // second frame: 0.03 is not enough, 0.06 is.
            TargetElapsedTime = TimeSpan.FromMilliseconds(30);

            elapsedCounter = 0f;
            screen = new TimePilotScreen(this);
        }

        public Texture2D getSprites()
        {
            return sprites;
        }

        /// <summary>
        /// Returns to the intro display on the next Draw and switches pad vibration off if a pad is
        /// connected.
        /// </summary>
        public void stopThatGame()
        {
            startGame = false;
            if (GamePad.GetState(PlayerIndex.One).IsConnected)
                GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
        }

        protected override void Initialize()
        {
            base.Initialize();

            // 527x428 matches the intro rectangle in Draw and the edge coordinates the year
            // classes spawn planes at.
            graphics.PreferredBackBufferWidth = 527;
            graphics.PreferredBackBufferHeight = 428;
            graphics.ApplyChanges();
        }

        protected override void BeginRun()
        {
            spriteBatch = new SpriteBatch(graphics.GraphicsDevice);
            // font is created in LoadContent, which base.Initialize runs before BeginRun, so it is
            // non-null here.
            font.Reset(graphics.GraphicsDevice, spriteBatch);
            font.KernEnable = true;

            SoundPlayer.Initialize();
            base.BeginRun();
        }

        protected override void LoadContent()
        {
            sprites = content.Load<Texture2D>(@"Content\Images\sprites10");
            intro = content.Load<Texture2D>(@"Content\Images\intro");

            font = new BitmapFont(@"Content\Fonts\courrier.xml");
        }

        protected override void UnloadContent()
        {
            content.Unload();
            SoundPlayer.Shutdown();
        }

        protected override void Update(GameTime gameTime)
        {
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) Exit();
            SoundPlayer.Update();
            
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            UpdateKeyboard(elapsed);
            UpdateController();

            // The screen advances only while a game is running; input is still polled on the intro
            // so P or Start can begin one.
            if (startGame)
                screen.update(elapsed);

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(screen.getYear().color());

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            if (startGame)
            {
                screen.Draw(spriteBatch);
            }
            else
            {
                // Stretched over the whole 527x428 back buffer.
                spriteBatch.Draw(intro, new Rectangle(0, 0, 527, 428), Color.White);
            }

            spriteBatch.End();
            base.Draw(gameTime);
        }

        protected void UpdateKeyboard(float elapsed)
        {
            KeyboardState keys = Keyboard.GetState();

            elapsedCounter += elapsed;
            

            // Pressing P replaces the screen, so each new game starts from freshly constructed
            // state.
            if (keys.IsKeyDown(Keys.P) && !startGame)
            {
                startGame = true;
                screen = new TimePilotScreen(this);
            }
            if (keys.IsKeyDown(Keys.Space) && startGame)
            {
                screen.fire();
            }
            // The Right key calls screen.left and Left calls screen.right, the same pairing the
            // D-pad uses below.
            if (keys.IsKeyDown(Keys.Right) && startGame)
            {
                if (elapsedCounter > 0.05)
                {
                    screen.left();
                    elapsedCounter = 0;
                }
            }
            if (keys.IsKeyDown(Keys.Left) && startGame)
            {
                if (elapsedCounter > 0.05)
                {
                    screen.right();
                    elapsedCounter = 0;
                }
            }
        }
        public void UpdateController()
        {
            if (GamePad.GetState(PlayerIndex.One).IsConnected)
            {
                if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed && !startGame)
                {
                    startGame = true;
                    screen = new TimePilotScreen(this);
                }
                if (GamePad.GetState(PlayerIndex.One).Buttons.LeftShoulder == ButtonState.Pressed && startGame
                    || GamePad.GetState(PlayerIndex.One).Buttons.RightShoulder == ButtonState.Pressed && startGame
                    || GamePad.GetState(PlayerIndex.One).Triggers.Left > 0f && startGame
                    || GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed && startGame
                    || GamePad.GetState(PlayerIndex.One).Triggers.Right > 0f && startGame)
                {
                    screen.fire();
                }
                // D-pad turns are not checked against startGame, unlike firing, so they reach the
                // screen on the intro display as well.
                if (GamePad.GetState(PlayerIndex.One).DPad.Left == ButtonState.Pressed)
                {
                    if (elapsedCounter > 0.05)
                    {
                        screen.right();
                        elapsedCounter = 0;
                    }
                }
                if (GamePad.GetState(PlayerIndex.One).DPad.Right == ButtonState.Pressed)
                {
                    if (elapsedCounter > 0.05)
                    {
                        screen.left();
                        elapsedCounter = 0;
                    }
                }
            }
        }
    }
}
