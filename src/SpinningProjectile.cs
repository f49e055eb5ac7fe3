/*
 * A thrown object that flies right at a fixed speed while spinning about its centre. Its texture
 * is looked up by key in Globals.Textures, and its size comes from that texture, so the key must
 * already be loaded when it is constructed. collideWithEnemy plays the hit sound on its first call
 * only.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace FUS2RTTM
{
    class SpinningProjectile : CollidableObject
    {

        private float _spinRate;
        private string _textureKey;
        private float _currentRotation;
        private float _velocity;
        private bool _collided;

        public SpinningProjectile(int xstart, int ystart, string textureKey, float rotationsPerSecond)
        {
            _textureKey = textureKey;
            // Dividing by 1000 gives a per-millisecond amount. update adds it to _currentRotation
            // each frame, and Draw uses that total as the rotation angle in radians.
            _spinRate = rotationsPerSecond / 1000;
            _cWidth = Globals.Textures[_textureKey].Width;
            _cHeight = Globals.Textures[_textureKey].Height;
            _position.X = xstart;
            _position.Y = ystart;
            // Moves right at 70 units per second unless setVelocity changes it; for example, a 16
            // ms frame moves it 0.016 * 70 = 1.12.
            _velocity = 70;
        }

        public void setVelocity(float v)
        {
            _velocity = v;
        }

        public override void update(GameTime gameTime)
        {
            _currentRotation += gameTime.ElapsedGameTime.Milliseconds * _spinRate;

            //update position
            float movement = (gameTime.ElapsedGameTime.Milliseconds / 1000f) * _velocity;
            _position.X += movement;

        }

        public override void draw(SpriteBatch spriteBatch)
        {
            Vector2 scale = new Vector2(1, 1);
            // Putting the origin at the texture's centre makes it spin in place, with that centre
            // drawn at _position.
            spriteBatch.Draw(Globals.Textures[_textureKey], _position, null, Color.White, _currentRotation, new Vector2(_cWidth / 2, _cHeight / 2), scale, SpriteEffects.None, 0);
        }

        public void collideWithEnemy()
        {
            if (!_collided)
            {
                _collided = true;
                Globals.Sounds["hit"].Play();
            }
        }
    }
}
