/*
 * Runs the title sequence. The first image shows, then after a delay the second fades in over it.
 * Once the second is fully opaque a start is accepted, which lays the third image on top, and a
 * second later isDone reports true so GameManager switches to the game. update must run each frame
 * for these timers to advance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace FUS2RTTM
{
    class TitleScreen
    {
        private Texture2D screen1;
        private Texture2D screen2;
        private Texture2D screen3;
        private Texture2D _currentScreen;
        private float _alphaChannel;
        private int _fadeLength;
        private float _fadeRate;
        private int _fadeDelay;
        private int _dtDelay;
        private float _alphaMultiplier;
        private bool b_startGame;
        private int _dtLetsDoThis;
        private float _letsDoThisDelay = 1000;

        

        public TitleScreen()
        {
            screen1 = Globals.Textures["title_1"];
            screen2 = Globals.Textures["title_2"];
            screen3 = Globals.Textures["title_3"];
            _currentScreen = screen1;

            this._alphaChannel = 0;
            this._fadeLength = 2000;
            this._fadeDelay = 1000;
            this._dtDelay = 0;
            // 255 / 2000 is 0.1275 alpha per millisecond, so after the 1000 ms delay the fade
            // takes about 2000 ms.
            this._fadeRate = 255.0f / this._fadeLength;
        }

        public void startGame()
        {
            b_startGame = true;
        }

        public bool isAcceptingInput()
        {
            return (_alphaChannel >= 255);
        }

        public bool isDone()
        {
            // With the 1000 ms delay, done comes on the first update after more than a second has
            // passed since startGame.
            return _dtLetsDoThis > _letsDoThisDelay;
        }

        public void update(GameTime gameTime)
        {
            int elapsedTime = gameTime.ElapsedGameTime.Milliseconds;
            _dtDelay += elapsedTime;

            if(_dtDelay > _fadeDelay)
            {
                if (_alphaChannel < 255)
                {
                    // The last step can carry alpha past 255, which satisfies isAcceptingInput at
                    // once. The next update clamps it to exactly 255.
                    _alphaChannel += _fadeRate * elapsedTime;
                    _alphaMultiplier = (_alphaChannel / 255);
                }
                else
                {
                    _alphaChannel = 255;
                    _alphaMultiplier = 1.0f;
                }
            }

            if(b_startGame)
            {
                _dtLetsDoThis += elapsedTime;            
            }
        }

        public void draw(SpriteBatch spriteBatch)
        {
            //Sets screen to the size of screen
            Rectangle screen = new Rectangle(0, 0, Globals._screenWidth, Globals._screenHeight);

            //Draws our first screen
            spriteBatch.Draw(screen1, screen, Color.White);

            //Draws our second screen, and slowly makes it more opaque
            spriteBatch.Draw(screen2, screen, Color.White * _alphaMultiplier);

            if(b_startGame)
            {
                spriteBatch.Draw(screen3, screen, Color.White);
            }
        }
    }
}
