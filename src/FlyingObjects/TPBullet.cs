using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Time_Pilot.FlyingObjects
{
    // This class is a bullet which is fired by the user and is sent to the direction the plane is facing
    class TPBullet : FlyingObject
    {
        /// <summary>
        /// Spawns 10 px from the player point (244, 195) along the plane's heading and moves at
        /// speed 8. The second constructor lets the caller choose that distance.
        /// </summary>
        public TPBullet(TimePilot tp) : base(8, tp.getDirection(), new Point((int)(244 + 10 * Math.Cos(tp.getDirection() * Math.PI / 180)), (int)(195 + 10 * Math.Sin(tp.getDirection() * Math.PI / 180))))
        { }

        public TPBullet(TimePilot tp, int dist) : base(8, tp.getDirection(), new Point((int)(244 + dist * Math.Cos(tp.getDirection() * Math.PI / 180)), (int)(195 + dist * Math.Sin(tp.getDirection() * Math.PI / 180))))
        {}
    }
}
