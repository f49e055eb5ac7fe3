/*
 * Scrolls a row of "test_background" tiles left in an endless loop. Init lays out enough tiles to
 * cover the screen plus one spare, Update moves them by Globals.Speed and wraps each tile that is
 * fully off screen, and Draw paints them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FUS2RTTM
{
    class Background
    {
        private Vector2[] _positions;

        public void Init(int screenWidth, float speed)
        {
            // An 800-wide screen with a 300-wide texture gives ceil(2.67) + 1 = 4 tiles.
            _positions = new Vector2[((int)Math.Ceiling((double)screenWidth / Globals.Textures["test_background"].Width)) + 1];


            for (int i = 0; i < _positions.Length; i++)
            {
                _positions[i] = new Vector2(i * Globals.Textures["test_background"].Width, 0);
            }
        }

        public void Update(GameTime gameTime)
        {
            int elapsedTime = gameTime.ElapsedGameTime.Milliseconds;
            int dist = (int)Math.Ceiling((elapsedTime * Globals.Speed));

            for (int i = 0; i < _positions.Length; i++)
            {
                _positions[i].X -= dist;
                if (_positions[i].X < -1 * Globals.Textures["test_background"].Width)
                {
                    // Overshoot is kept so the row has no gap. A tile at -302 with width 300 and 4
                    // tiles moves to 900 - 2 = 898.
                    int pixelDifference = -1 * (int)_positions[i].X - Globals.Textures["test_background"].Width;
                    _positions[i].X = (Globals.Textures["test_background"].Width) * (_positions.Length - 1) - pixelDifference;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)    
        {
            for (int i = 0; i < _positions.Length; i++)
            {
                spriteBatch.Draw(Globals.Textures["test_background"], _positions[i], Color.White);
            }
        }
    }
}
