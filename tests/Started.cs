using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FUS2RTTM.Tests
{
    /// <summary>
    /// The one Game1 of the test process, started with RunOneFrame; Step and Render reach its
    /// Update and Draw with a frame length the test chooses.
    /// </summary>
    public class TestGame : Game1
    {
        public void Step(int ms, int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Update(Started.Ms(ms));
            }
        }

        /// <summary>
        /// Draws one frame and reads back what it put on the 1200x600 screen.
        /// </summary>
        public Color[] Render()
        {
            Draw(Started.Ms(16));
            Color[] screen = new Color[1200 * 600];
            GraphicsDevice.GetBackBufferData(screen);
            return screen;
        }
    }

    static class Started
    {
        private static TestGame _game;
        public static Globals.GameState FirstState;

        public static TestGame Game
        {
            get
            {
                if (_game == null)
                {
                    _game = new TestGame();
                    _game.RunOneFrame();
                    FirstState = Globals._gameState;
                }
                return _game;
            }
        }

        public static GameTime Ms(int ms)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(ms));
        }

        /// <summary>
        /// A fresh run: empty play field, full clock, normal speed and a new player.
        /// </summary>
        public static CharacterPlayable NewRun()
        {
            TestGame game = Game;
            Globals._enemiesList.Clear();
            Globals._powerUpList.Clear();
            Globals._projectileList.Clear();
            Globals.Speed = Globals.SpeedNormal;
            Globals.TimeRemaining = 60000;
            Globals.DistanceCovered = 0;
            Globals._gameState = Globals.GameState.GAME;
            Globals._fatUnicornWearer = new CharacterPlayable(180, 180, 200, Globals._floorHeight);
            return Globals._fatUnicornWearer;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
