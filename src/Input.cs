using Microsoft.Xna.Framework.Input;

namespace FUS2RTTM
{
    /// <summary>
    /// Reads the keyboard once a frame: Escape is Back, Up jumps, Down ducks and Right throws.
    /// </summary>
    class Input
    {
        private KeyboardState _keys;

        public void Update()
        {
            _keys = Keyboard.GetState();
        }

        public bool Back { get { return _keys.IsKeyDown(Keys.Escape); } }
        public bool Button1 { get { return _keys.IsKeyDown(Keys.Up); } }
        public bool Button2 { get { return _keys.IsKeyDown(Keys.Down); } }
        public bool Button3 { get { return _keys.IsKeyDown(Keys.Right); } }
        public bool AnyKey { get { return _keys.GetPressedKeys().Length > 0; } }
    }
}
