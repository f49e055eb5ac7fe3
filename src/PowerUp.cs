/*
 * A pickup that scrolls left with the world and plays a sound the first time the player touches
 * it. GameManager then passes its type to the player and flags it. The type chooses the texture
 * through getTextureKey, and the whole texture is stretched to the object's size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace FUS2RTTM
{
    class PowerUp : CollidableObject
    {
        public Globals.PowerUpType _type;
        protected Rectangle _sourceRect;
        bool _collided = false;

        public PowerUp(Globals.PowerUpType type, int width, int height, int posX, int posY)
        {
            Init(type, width, height, posX, posY);
        }

        public void Init(Globals.PowerUpType type, int width, int height, int x, int y)
        {
            _type = type;
            _position = new Vector2(x, y);
            _cWidth = width;
            _cHeight = height;
            Texture2D texture = Globals.Textures[getTextureKey(_type)];
            _sourceRect = new Rectangle(0, 0, texture.Width, texture.Height);

        }

        public override void update(GameTime gameTime)
        {
            // The move is not rounded. At Speed 0.3 and 16 ms per frame it moves 4.8 pixels, so a
            // 128-wide power-up starting at X 800 is fully off screen after about 194 frames.
            _position.X -= Globals.Speed * gameTime.ElapsedGameTime.Milliseconds;
        }

        public override void draw(SpriteBatch spriteBatch)
        {
            Rectangle dest = new Rectangle((int)_position.X, (int)_position.Y, _cWidth, _cHeight);
            spriteBatch.Draw(Globals.Textures[getTextureKey(_type)], dest, _sourceRect, Color.White);
        }

        public static string getTextureKey (Globals.PowerUpType type)
        {
           // HUD.draw uses this mapping too, so a texture must be loaded under each returned key
           // before a power-up or the HUD is drawn.
           switch (type)
            {
                case Globals.PowerUpType.BUNNY: return "bunny";
                case Globals.PowerUpType.COFFEE: return "coffee";
                case Globals.PowerUpType.DONUTS: return "donuts";
                case Globals.PowerUpType.JACKS: return "jacks";
                default:
                    break;
            }
            return "";
        }

        public Globals.PowerUpType getPowerUpType()
        {
            return _type;
        }

        /// <summary>
        /// The sound plays only on the first touch; checkCollisions then ends the power-up, so the
        /// player gains it once.
        /// </summary>
        public void collideWithPlayer()
        {
            if(!_collided)
            {
                _collided = true;
                Globals.Sounds["powerup"].Play();
            }
        }
    }
}
