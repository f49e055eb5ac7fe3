/*
 * Tests one object's rectangle against each object in a set and returns the ones that overlap,
 * using an axis-aligned rectangle test.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FUS2RTTM
{
    class Collider
    {
        /*
         * Returns a list of all of the objects that are currently colliding
         */
        public static HashSet<CollidableObject> checkCollisions(CollidableObject thing, HashSet<CollidableObject> otherThings)
        {
            HashSet<CollidableObject> collisions = new HashSet<CollidableObject>();
            foreach (CollidableObject otherThing in otherThings)
            {
                bool areColliding = areRectanglesColliding(thing.getCollidableRectangle(), otherThing.getCollidableRectangle());
                if (areColliding)
                {
                    collisions.Add(otherThing);
                }
            }
            return collisions;
        }

        private static bool areRectanglesColliding(Rectangle a, Rectangle b)
        {
            // All comparisons are strict, so rectangles that only share an edge do not collide.
            // For a at X 0 with width 10 and b at X 10, the test 10 > 10 is false.
            return (a.X < b.X + b.Width && a.X + a.Width > b.X && a.Y < b.Y + b.Height && a.Y + a.Height > b.Y);
        }
    }
}
