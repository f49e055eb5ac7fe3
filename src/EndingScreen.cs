/*
 * Declares an empty screen type whose constructor does nothing and which holds no state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace FUS2RTTM
{
    class EndingScreen
    {
        public EndingScreen()
        {
        }
    }
}
