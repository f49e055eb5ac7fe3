/*
 * Base type for objects that move, draw and are tested for overlap. It holds a float position and
 * an integer size, exposes them as a rectangle for Collider, and carries an alive flag that
 * terminate clears and GameManager.cleanup reads through shouldDestroy.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FUS2RTTM {
    class CollidableObject {
        protected int _cHeight;
        protected int _cWidth;
        protected Vector2 _position;
        protected Boolean b_shouldBeAlive = true;

        public virtual void update(GameTime gameTime) { }
        public virtual void draw(SpriteBatch spriteBatch) { }

        public Rectangle getCollidableRectangle() {
            // The float position is truncated toward zero, so 12.9 becomes 12.
            return new Rectangle() {
                X = (int)_position.X,
                Y = (int)_position.Y,
                Width = _cWidth,
                Height = _cHeight
            };
        }

        public Vector2 getPosition() { return _position; }

        public void terminate() {
            b_shouldBeAlive = false;
        }

        public bool shouldBeAlive() {
            return b_shouldBeAlive;
        }
        public static bool shouldDestroy(CollidableObject o) {
            return !o.shouldBeAlive();
        }
    }
}
