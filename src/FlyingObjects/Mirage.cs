/*
 * Enemy plane that turns at random and drifts opposite the player's heading, so the view seems to
 * follow the player. Each frame it checks the player's bullets against itself. It can fire a
 * bullet or launch a missile, but only once its previous shot has left the screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Time_Pilot.FlyingObjects
{
    class Mirage : FlyingObject
    {
        private TimePilot tp;
        private TimePilotScreen screen;
        private EnnemyBullet bullet = null;
        private Missile missile = null;
        /// <summary>
        /// Counts calls to step; at 10 the plane turns and the count restarts, so a turn happens
        /// every 11th call.
        /// </summary>
        private int timeCounter = 0;

        private Rectangle[] spritesCoord = new Rectangle[12];

        public Mirage(int d, Point p, TimePilotScreen s): base(2, d, p) {
            this.tp = s.timepilot;
            this.screen = s;
            for (int i = 0; i < 12; i++)
                spritesCoord[i] = new Rectangle(i * 38, 456, 38, 38);
        }

        public override void Draw(SpriteBatch theSpriteBatch, Texture2D texture)
        {
            // Sprites are 30 degrees apart and shifted by three: heading 0 uses frame 3, and
            // heading 270 gives 9 + 3 = 12, which wraps to frame 0.
            theSpriteBatch.Draw(texture, new Rectangle(posX() - 38, posY() - 38, 38, 38),
                spritesCoord[(direction/30 + 3)%12], Color.White);
        }

        public override void step(){
            if (timeCounter == 10) {
                if (new Random().NextDouble() > 0.5) turnClockWise();
                else turnCounterClockWise();
                timeCounter = 0;
            }else timeCounter++;
            if (position.X < -100) position.X = 547;
            else if (position.X > 547) position.X = -100;
            // The else belongs only to the Y test, so the move and hit check are skipped on frames
            // where Y wraps but still run when only X wraps.
            if (position.Y < -100) position.Y = 448;
            else if (position.Y > 448) position.Y = -100;
            else {
                base.step();
                // Besides its own motion from base.step, the plane shifts 3 + speed = 5 pixels per
                // frame opposite the player's heading.
                position.X += (int)(Math.Cos(rad(tp.oppositeDirection()))*(3 + this.speed));
                position.Y += (int)(Math.Sin(rad(tp.oppositeDirection()))*(3 + this.speed));

                int valIsHit = isHitBy(tp.bullets);
                if (valIsHit <= 1) screen.planeIsHit(this, valIsHit);
            }
        }
        public override void fire()
        {
            // Only the latest bullet is tracked; earlier ones stay in screen.bullets, and a new
            // one is allowed once the tracked bullet leaves 0..527 by 0..428.
            if (this.bullet == null || (this.bullet.posX() < 0 || this.bullet.posX() > 527 ||
                (this.bullet.posY() < 0 || this.bullet.posY() > 428)))
            {
                this.bullet = new EnnemyBullet(this, tp, 6);
                screen.bullets.Add(bullet);
            }
        }
        public override void dropBomb()
        {
            // A new missile needs the old one off-screen on either axis, as the bullet does.
            if (missile == null || ((missile.posX() < 0 || missile.posX() > 527) ||
            (missile.posY() < 0 || missile.posY() > 428)))
            {
                this.missile = new Missile(new Point(this.position.X, this.position.Y), this.direction, this.screen);
                this.screen.bullets.Add(missile);
                SoundPlayer.Play("missile");
            }
        }


    }
}
