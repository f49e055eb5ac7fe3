/*
 * Adds keyed animations to a collidable object. One animation is chosen as current, and its frame
 * is drawn stretched over the object's collision rectangle.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FUS2RTTM {
    class Character : CollidableObject {
        protected Dictionary<string, Animation> _animations = new Dictionary<string, Animation>();
        protected Animation currentAnimation;

        public void addAnimation(string animation_key, Animation animation) {
            // Dictionary.Add throws on a duplicate key, so each key can be registered only once.
            _animations.Add(animation_key, animation);
        }
        
        protected Animation getAnimation(string animation_key) {
            return _animations[animation_key];
        }
        
        protected Animation getCurrentAnimation() {
            return currentAnimation;
        }
        
        protected void setCurrentAnimation(string animation_key) {
            // updateCurrentAnimation and draw both read currentAnimation, so one must be set
            // before either runs. An unknown key throws KeyNotFoundException.
            currentAnimation = _animations[animation_key];
        }
        
        protected void updateCurrentAnimation(GameTime gameTime) {
            getCurrentAnimation().update(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void draw(SpriteBatch spriteBatch) {
            // This rectangle is where the frame is drawn on screen; the animation supplies the
            // source clip.
            Rectangle destinationRect = new Rectangle((int) _position.X, (int) _position.Y, _cWidth, _cHeight);
            getCurrentAnimation().draw(destinationRect, spriteBatch);
        }
    }
}
