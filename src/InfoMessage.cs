/*
 * Shows a line of text with a one-pixel shadow until its display time has passed. update adds each
 * frame's elapsed milliseconds, and GameManager.cleanup removes the message once isMessageDone
 * reports that its time is up.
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
    class InfoMessage
    {
        private SpriteFont _font;
        private Rectangle _start;
        private Rectangle _end;
        private long _displayTime;
        private string _text;
        private long _scaleTime;

        private bool _hasDrawn = false;
        private long _timeShown = 0;

        public InfoMessage(SpriteFont font, Rectangle start, Rectangle end, long scaleTime, long displayTime, string text)
        {
            _font = font;
            _start = start;
            _end = end;
            _displayTime = displayTime;
            _text = text;
            _scaleTime = scaleTime;
        }

        public void update(GameTime gameTime)
        {
            _timeShown += gameTime.ElapsedGameTime.Milliseconds;         
        }

        public void draw(SpriteBatch spriteBatch)
        {
            if(!_hasDrawn)
            {
                _hasDrawn = true;
            }

            // The text is drawn at the top-left corner of the start rectangle, at scale 1.
            Vector2 fontPos = new Vector2(_start.X, _start.Y);
            Vector2 fontShadow = new Vector2(_start.X - 1, _start.Y - 1);
            Vector2 origin = new Vector2(0, 0);
            Vector2 fontScale = new Vector2(1, 1);
            // The black copy is drawn first, under the white one, offset a pixel up and left.
            spriteBatch.DrawString(_font, _text, fontShadow, Color.Black, 0, origin, fontScale, SpriteEffects.None, 0);
            spriteBatch.DrawString(_font, _text, fontPos, Color.White, 0, origin, fontScale, SpriteEffects.None, 0);
        }

        public Boolean isTimeUp()
        {
            // The comparison is strict. With displayTime 2000 and 16 ms frames, the message
            // expires after 126 updates, at 2016 ms.
            return _timeShown > _displayTime;
        }

        /// <summary>
        /// This method is static so it can be passed as the predicate to HashSet.RemoveWhere.
        /// </summary>
        public static bool isMessageDone(InfoMessage message)
        {
            return message.isTimeUp();
        }
    }
}
