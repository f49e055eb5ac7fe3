/*
 * Draws the bar along the bottom of the screen: a black strip, four power-up icons that are bright
 * when held and dimmed otherwise, and text for time and distance left. The constructor computes
 * the layout once, and draw reads the player and the Globals counters on each call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace FUS2RTTM
{
    class HUD
    {
        private Texture2D _texture;
        private Rectangle _rect;
        private Rectangle _rectPowerJump;
        private Rectangle _rectPowerSpeed;
        private Rectangle _rectPowerSpike;
        private Rectangle _rectPowerThrow;
        private Rectangle _rectTimeRemaining;
        private Rectangle _rectDistRemaining;

        private Vector2 _posTimeRemaining;
        private Vector2 _posDistRemaining;
        public HUD(int screenWidth, int screenHeight, int hudHeight)
        {
            // For an 800x600 screen with hudHeight 100, the bar is (0, 500, 800, 100). Icons are
            // 50 wide (screenHeight / 12) and 90 tall, at X 80, 160, 240 and 320 and Y 505.
            _rect = new Rectangle(0, screenHeight - hudHeight, screenWidth, hudHeight);

            int marginWidth = screenWidth/10;
            int marginHeight = screenHeight - hudHeight + hudHeight/20;

            int minorMarginHeight = hudHeight/20;

            int spriteWidth = screenHeight/12;
            int spriteHeight = hudHeight - 2*minorMarginHeight;
            _rectPowerJump = new Rectangle(marginWidth, marginHeight, spriteWidth, spriteHeight);
            _rectPowerSpeed = new Rectangle(2*marginWidth, marginHeight, spriteWidth, spriteHeight);
            _rectPowerThrow = new Rectangle(3*marginWidth, marginHeight, spriteWidth, spriteHeight);
            _rectPowerSpike = new Rectangle(4*marginWidth, marginHeight, spriteWidth, spriteHeight);
            _rectTimeRemaining = new Rectangle(screenWidth - screenWidth/3, marginHeight, screenWidth/3, spriteHeight);
            _rectDistRemaining = new Rectangle(screenWidth - screenWidth/2, marginHeight, screenWidth/3, spriteHeight);
            _posTimeRemaining = new Vector2(screenWidth - screenWidth/3, marginHeight);
            // Both text lines start a third of the width from the right. With the sizes above that
            // is X 534, with Y 505 for time and 538 for distance.
            _posDistRemaining = new Vector2(screenWidth - screenWidth/3, marginHeight + hudHeight/3);
        }

        public void draw(SpriteBatch spriteBatch)
        {
            if(_texture == null)
            {
                // The 1x1 white pixel is made on the first draw because it needs the SpriteBatch's
                // GraphicsDevice. Tinted black, it gives the bar.
                _texture = new Texture2D(spriteBatch.GraphicsDevice, 1, 1);
                _texture.SetData(new [] {Color.White});
            }

            spriteBatch.Draw(_texture, _rect, Color.Black);

            bool jump = Globals._fatUnicornWearer.hasPowerUpJump();
            bool speed = Globals._fatUnicornWearer.hasPowerUpSpeed();
            bool throwing = Globals._fatUnicornWearer.hasPowerUpThrow();
            bool spikes = Globals._fatUnicornWearer.hasPowerUpSpikes();
            // Slots map jump to donuts, speed to coffee, throw to bunny and spikes to jacks. A
            // held power-up is drawn at full opacity and any other at 30%.
            spriteBatch.Draw(Globals.Textures[PowerUp.getTextureKey(Globals.PowerUpType.DONUTS)], _rectPowerJump, Color.White * (jump ? 1 : 0.3f));
            spriteBatch.Draw(Globals.Textures[PowerUp.getTextureKey(Globals.PowerUpType.COFFEE)], _rectPowerSpeed, Color.White * (speed ? 1 : 0.3f));
            spriteBatch.Draw(Globals.Textures[PowerUp.getTextureKey(Globals.PowerUpType.BUNNY)], _rectPowerThrow, Color.White * (throwing ? 1 : 0.3f));
            spriteBatch.Draw(Globals.Textures[PowerUp.getTextureKey(Globals.PowerUpType.JACKS)], _rectPowerSpike, Color.White * (spikes ? 1 : 0.3f));

            int timeRemainSec = Globals.TimeRemaining/1000;
            // Splits milliseconds into seconds and tenths: 12345 gives 12 and (12345 - 12000) /
            // 100 = 3, shown as "12.3".
            int timeRemainTenths = (Globals.TimeRemaining - (timeRemainSec*1000))/100;
            string outputTime = String.Format("Time Remaining: {0}.{1}", timeRemainSec, timeRemainTenths);
            spriteBatch.DrawString(Globals._font, outputTime, _posTimeRemaining, Color.White);

            // Distance is shown as game pixels divided by 10, so 20000 - 5000 = 15000 displays as
            // 1500.
            string outputDist = String.Format("Distance Left: {0}", (Globals.DistanceGoal - Globals.DistanceCovered)/10);
            spriteBatch.DrawString(Globals._font, outputDist, _posDistRemaining, Color.White);

        }

        public void update(GameTime gameTime)
        { 
        }
    }
}
