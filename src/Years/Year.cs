using System.Collections;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Time_Pilot.FlyingObjects;

namespace Time_Pilot.Years
{
    /// <summary>
    /// One stage sets its colour, intro text, enemy spawning and final plane.
    /// </summary>
    abstract class Year
    {
        abstract public Color color();
        abstract public void setColor(Color c);
        abstract public int steps(); // The number of planes (once every 2 planes is killed) till player goes to next year
        abstract public void drawStartStrings();
        /// <summary>
        /// nbLeft caps how many planes may still be added in this call.
        /// </summary>
        abstract public void addPlane(ArrayList planes, int nbLeft); // Adds planes for the year
        abstract public FinalPlane addFinalPlane(); // Adds the final plane, once we are done with the planes
    }
}
