/*
 * An enemy that walks left across the screen using one of four walking animations, picked at
 * random. The constructor picks the animation and makes it current. Each update then advances the
 * animation and moves the enemy left by the elapsed milliseconds times the global speed times its
 * own scale. That scale is 0, so the enemy stands still, until setVelocityScale is called.
 * collideWithPlayer plays the hit sound only on its first call.
 */
using System;
using Microsoft.Xna.Framework;

namespace FUS2RTTM
{
    class CharacterNonPlayable : Character
    {
        private float _speedScale;
        /// <summary>
        /// Set by the first collideWithPlayer call and never cleared in this class, so each enemy
        /// plays the hit sound at most once.
        /// </summary>
        private bool _collided;

        private enum State 
        { 
            WALKING, 
            COLLIDING
        };

        public Animation getEnemyAnimation()
        {
            Random rand = new Random();
       
            // Next excludes its upper bound, so this gives 1 to 4 and one of the four cases always
            // runs. The cases differ only in one Animation argument (0, 2, 4 or 6).
            int character = rand.Next(1, 5);
            Animation animation = null;
               
            switch (character)
            {
                case 1:
                   animation = new Animation("enemy_spritesheet", 140, 340, "enemy_walking", 2, 0, true, 50);
                   break;

                case 2:
                   animation = new Animation("enemy_spritesheet", 140, 340, "enemy_walking", 2, 2, true, 50);
                   break;

                case 3:
                    animation = new Animation("enemy_spritesheet", 140, 340, "enemy_walking", 2, 4, true, 50);
                    break;

                case 4:
                    animation = new Animation("enemy_spritesheet", 140, 340, "enemy_walking", 2, 6, true, 50);
                    break;
            }

            return animation;
        }

        public CharacterNonPlayable(int character_height, int character_width, int xstart, int ystart)
        {
            _cHeight = character_height;
            _cWidth = character_width;

            _position = new Vector2(xstart, ystart);
            _speedScale = 0;
            
            //initialize all animations here
            _animations.Add("enemy_walking", getEnemyAnimation());
            
            setCurrentAnimation("enemy_walking");
		}

        public void setVelocityScale(float scale)
        {
            _speedScale = scale;
        }

        private void updatePosition(GameTime gameTime)
        {
            // Example: a 16 ms frame with Globals.Speed 0.5 and a scale of 2 moves the enemy 16
            // units to the left.
            float distanceMoved = (gameTime.ElapsedGameTime.Milliseconds * (Globals.Speed * _speedScale));
            _position.X -= distanceMoved;
            

        }

        public override void update(GameTime gameTime)
        {
            updateCurrentAnimation(gameTime);
            updatePosition(gameTime);
        }

        public void collideWithPlayer()
        {
            if (!_collided)
            {
                _collided = true;
                Globals.Sounds["hit"].Play();
            }
        }
    }
}
