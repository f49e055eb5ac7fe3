/*
 * The player character keeps two states and several countdowns, all in milliseconds. Its run state
 * (normal, fast, slow) also sets the shared Globals.Speed, so it changes how fast the whole game
 * scrolls. Its action state (normal, jump, crouch, throw) has its own countdown, and each power-up
 * and the slow penalty has a separate timer. performAction starts an action only from the normal
 * state, while gainPowerUp and hurtByEnemy set timers and may change the run state. update counts
 * every timer down by the frame's milliseconds, ends expired actions and effects and computes the
 * jump height, which draw then uses to lift the sprite.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FUS2RTTM
{
    class CharacterPlayable : Character
    {
        private ActionState _currentState;
        private RunState _currentRunState;
        /// <summary>
        /// Height in pixels above _position.Y at which the sprite is drawn; it is nonzero only
        /// while a jump is under way.
        /// </summary>
        private int _jumpOffset;
        /// <summary>
        /// Chooses which length and height update uses to compute the jump arc.
        /// </summary>
        private bool _isPowerJump;

        /// <summary>
        /// Milliseconds left in the current action; each action's length is its Globals.Action
        /// value cast to int.
        /// </summary>
        private int _actionTimeRemaining;

        private int _powerJumpTimeRemaining;
        private int _powerThrowTimeRemaining;
        private int _powerRunTimeRemaining;
        private int _powerSpikeTimeRemaining;
        /// <summary>
        /// Counts down the slow penalty. While this and the coffee timer both run, FAST_RUN wins,
        /// and SLOW_RUN takes over only if the coffee ends first.
        /// </summary>
        private int _slowRunTimeRemaining;

        public CharacterPlayable(int character_height, int character_width, int xstart, int ystart)
        {
            _cHeight = character_height;
            _cWidth = character_width;

            _position = new Vector2(xstart, ystart);
            _currentState = ActionState.NORMAL;
            _currentRunState = RunState.NORMAL_RUN;

            //initialize all animations here
            String walking_animation_name = "player_walking";
            Animation walking = new Animation("walking_spritesheet", 128, 128, walking_animation_name, 7, 0, true, 50);
            Animation jumping = new Animation("jumping_spritesheet", 120, 164, "player_jumping", 2, 0, true, 50);
            Animation running = new Animation("running_spritesheet", 120, 164, "player_running", 2, 0, true, 50);
            

            //hook up animations
            _animations.Add(walking_animation_name, walking);
            _animations.Add("player_running", running);
            _animations.Add("player_jumping", jumping);

            //draw unicorn
            setCurrentAnimation("player_running");
        }

        /// <summary>
        /// Actions are accepted only from NORMAL. While jumping, crouching or throwing, input is
        /// ignored until update returns the state to NORMAL.
        /// </summary>
        public void performAction(Globals.Action action)
        {
            switch (_currentState)
            {
                case ActionState.NORMAL:
                    //if jump
                    if (action == Globals.Action.JUMP)
                    {
                        if (_currentState != ActionState.JUMP)
                        {
                            Globals.Sounds["jump"].Play();
                        }
                        // The kind of jump is kept for the whole jump, whatever happens to the
                        // power-up meanwhile.
                        _isPowerJump = _powerJumpTimeRemaining > 0;
                        if (_isPowerJump)
                        {
                            _actionTimeRemaining = (int)Globals.Action.POWER_JUMP;
                        }
                        else
                        {
                            _actionTimeRemaining = (int)Globals.Action.JUMP;
                        }
                        _currentState = ActionState.JUMP;
                    }
                    //if duck
                    if (action == Globals.Action.DUCK)
                    {
                        _currentState = ActionState.CROUCH;
                        _actionTimeRemaining = (int)Globals.Action.DUCK;
                    }
                    //if throw
                    if (action == Globals.Action.THROW)
                    {
                        // Without an active throw power-up, a THROW action does nothing and the
                        // state stays NORMAL.
                        if (_powerThrowTimeRemaining > 0)
                        {
                            if (_currentState != ActionState.THROW)
                            {
                                Globals.Sounds["throw"].Play();
                            }
                            // The projectile starts at the player's right edge, at the player's
                            // current Y.
                            GameManager.spawnSpinningProjectile((int)_position.X + _cWidth, (int)_position.Y, 650);
                            _currentState = ActionState.THROW;
                            _actionTimeRemaining = (int)Globals.Action.THROW;
                        }
                    }
                    break;
            }
        }

        public void gainPowerUp(Globals.PowerUpType powerUp)
        {
            // Each pickup resets its timer to the full length rather than adding to the time left.
            // Only COFFEE changes the run state and the speed right away.
            switch (powerUp)
            {
				case Globals.PowerUpType.BUNNY:
					_powerThrowTimeRemaining = (int)Globals.PowerUpType.BUNNY; // 8 seconds
                    break;
				case Globals.PowerUpType.COFFEE:
					_powerRunTimeRemaining = (int)Globals.PowerUpType.COFFEE; // 7 seconds
					_currentRunState = RunState.FAST_RUN;
					Globals.Speed = Globals.SpeedFast;
                    break;
				case Globals.PowerUpType.DONUTS:
					_powerJumpTimeRemaining = (int)Globals.PowerUpType.DONUTS; // 6 seconds
                        
                    break;
				case Globals.PowerUpType.JACKS:
					_powerSpikeTimeRemaining = (int)Globals.PowerUpType.JACKS; // 5 seconds
                    break;
            }
        }

        public void hurtByEnemy()
        {
            _slowRunTimeRemaining = (int)Globals.Penalty.SLOW; // .5 sec
            // During a coffee boost the penalty timer still starts, but the speed stays fast. If
            // the coffee ends while this timer is still running, update switches to slow.
            if (_currentRunState != RunState.FAST_RUN)
            {
                _currentRunState = RunState.SLOW_RUN;
                Globals.Speed = Globals.SpeedSlow;
            }
        }

        public override void update(GameTime gameTime)
        {
            

			//check if currently acting
			if (_currentState != ActionState.NORMAL)
			{
				// Example: a jump 1000 ms long with 16 ms frames ends on the 63rd frame (63 * 16 =
				// 1008). The state and offset are reset before the jump arc below is computed, so
				// the landing frame is drawn on the floor.
				_actionTimeRemaining -= gameTime.ElapsedGameTime.Milliseconds;
				if (_actionTimeRemaining <= 0)
				{
					_jumpOffset = 0;
					_currentState = ActionState.NORMAL;
					
					//reset animation to default
					
                    //don't change running animation if running slow since we are likely to be back to normal quite soon
					if (_currentRunState != RunState.SLOW_RUN && _currentRunState != RunState.FAST_RUN )
					{
						
						setCurrentAnimation("player_running");
					}

					// In a fast or slow run the check above leaves the animation alone, so this is
					// what switches a landed jump back to the running animation.
					if (_jumpOffset == 0 && currentAnimation.animationName == "player_jumping")
					{
						setCurrentAnimation("player_running");
					}
				}
			}

            //check to see if we're still slow
            if (_slowRunTimeRemaining > 0)
            {
                _slowRunTimeRemaining -= gameTime.ElapsedGameTime.Milliseconds;
                // Once this reaches zero or below it stops counting, because the block only runs
                // while the timer is positive.
                if (_slowRunTimeRemaining <= 0)
                {
                    if (_currentRunState == RunState.FAST_RUN)
                    {
                        //do nothing - we have a coffee
                    }
                    else
                    {
                        _currentRunState = RunState.NORMAL_RUN;
                        Globals.Speed = Globals.SpeedNormal;
                        //running
                        setCurrentAnimation("player_running");
                    }
                }
            }

            //subtract time from power timers
            if (_powerJumpTimeRemaining > 0)
            {
                // The power timers stop counting once they reach zero or below. They are read only
                // by the hasPowerUp methods and by performAction.
                _powerJumpTimeRemaining -= gameTime.ElapsedGameTime.Milliseconds;
            }
            if (_powerThrowTimeRemaining > 0)
            {
                _powerThrowTimeRemaining -= gameTime.ElapsedGameTime.Milliseconds;
            }
            
            if (_powerSpikeTimeRemaining > 0)
            {
                _powerSpikeTimeRemaining -= gameTime.ElapsedGameTime.Milliseconds;
            }

            if (_powerRunTimeRemaining > 0)
            {
                _powerRunTimeRemaining -= gameTime.ElapsedGameTime.Milliseconds;
                if (_powerRunTimeRemaining <= 0)
                {
                    // If the coffee ends while the penalty still runs, the player drops straight
                    // to slow speed; otherwise speed and animation return to normal.
                    if (_slowRunTimeRemaining > 0)
                    {
                        _currentRunState = RunState.SLOW_RUN;
                        Globals.Speed = Globals.SpeedSlow;
                    }
                    else
                    {
                        _currentRunState = RunState.NORMAL_RUN;
                        setCurrentAnimation("player_running");
                        Globals.Speed = Globals.SpeedNormal;
                    }
                    
                }
            }

            //if jumping, calculate jump offset
            if (_currentState == ActionState.JUMP)
            {
                setCurrentAnimation("player_jumping");
                int jumpHeightBeingUsed = Globals.JumpHeight;
                int totalJumpLength = (int)Globals.Action.JUMP;
                if (_isPowerJump)
                {
                    totalJumpLength = (int)Globals.Action.POWER_JUMP;
                    jumpHeightBeingUsed = Globals.PowerJumpHeight;
                }
                // The arc is a triangle: the offset rises linearly to full height at half the
                // length, then falls linearly back. Example with length 1000 and height 200: 250
                // ms in gives (200*250/1000)*2 = 100, 500 ms gives 200 - 200*0/1000 = 200, and 750
                // ms gives 200 - 200*500/1000 = 100.
                int timeIntoJump = totalJumpLength - _actionTimeRemaining;
                //going up
                if (timeIntoJump < totalJumpLength/2)
                {
                    // Integer division happens before doubling, so the rising offset is always
                    // even. For example, height 200 and length 1000 at 7 ms in gives (1400/1000)*2
                    // = 2.
                    _jumpOffset = ((jumpHeightBeingUsed * timeIntoJump)/totalJumpLength)*2;
                }
                else
                {
                    //going down
                    _jumpOffset = (jumpHeightBeingUsed - ((jumpHeightBeingUsed * ((2 * timeIntoJump) - totalJumpLength)) / totalJumpLength));
                }
            }

            updateCurrentAnimation(gameTime);
        }

        private void printDebug()
        {
            switch(_currentRunState){
                case RunState.NORMAL_RUN:
                    break;
                case RunState.FAST_RUN:
                    break;
                case RunState.SLOW_RUN:
                    break;
            }

            switch (_currentState)
            {
                case ActionState.NORMAL:
                    break;
                case ActionState.JUMP:
                     break;
                case ActionState.THROW:
                     break;
                case ActionState.CROUCH:
                    break;
                case ActionState.COLLIDE:
                    break;
            }

            if (_powerJumpTimeRemaining > 0)
            {
            }
            if (_powerRunTimeRemaining > 0)
            {
            }
            if (_powerSpikeTimeRemaining > 0)
            {
            }
            if (_powerThrowTimeRemaining > 0)
            {
            }
            if (_slowRunTimeRemaining > 0)
            {
            }
            
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            // Subtracting the offset raises the sprite, since screen Y grows downward. The
            // rectangle scales the frame to the character's width and height.
            Rectangle animationRect = new Rectangle((int)_position.X, (int)_position.Y - _jumpOffset, _cWidth, _cHeight);
            getCurrentAnimation().draw(animationRect, spriteBatch);
        }

        /// <summary>
        /// Each query reads its timer directly, so it stays true until update counts that timer
        /// down to zero or below.
        /// </summary>
        public bool hasPowerUpJump()
        {
            return _powerJumpTimeRemaining > 0;
        }
        public bool hasPowerUpSpeed()
        {
            return _powerRunTimeRemaining > 0;
        }
        public bool hasPowerUpThrow()
        {
            return _powerThrowTimeRemaining > 0;
        }
        public bool hasPowerUpSpikes()
        {
            return _powerSpikeTimeRemaining > 0;
        }
    }

    enum ActionState 
    { 
        NORMAL, 
        JUMP, 
        THROW, 
        CROUCH, 
        COLLIDE 
    }

    /// <summary>
    /// FAST_RUN takes priority: hurtByEnemy never replaces it with SLOW_RUN.
    /// </summary>
    enum RunState 
    { 
        NORMAL_RUN, 
        FAST_RUN, 
        SLOW_RUN 
    }
}
