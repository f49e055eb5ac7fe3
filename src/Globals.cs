using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace FUS2RTTM
{
    class Globals
    {
        //Constants
        public enum Action
        {
            /// <summary>
            /// The Action values are how long each action lasts, in milliseconds.
            /// </summary>
            JUMP = 1300,
            POWER_JUMP = 2000,
            DUCK = 800,
            THROW = 300,
        }

        public enum GameState
        { 
            TITLE,
            GAME,
            END_GOOD,
            END_BAD
        }

        /// <summary>
        /// SLOW is how long a hit slows the run, in milliseconds.
        /// </summary>
        public enum Penalty
        {
            SLOW = 500,
        }
        


        //Default Height and Width
        public static int _screenWidth = 0;
        /// <summary>
        /// These stay 0 until startup code sets them; objects that read them before that get a
        /// zero-sized screen.
        /// </summary>
        public static int _screenHeight = 0;

        //Controls
        public static Input _input = null;

        //Font
        public static SpriteFont _font = null;

        
        //Assets
        public static Dictionary<string, Texture2D> Textures = new Dictionary<string, Texture2D>();
        public static Dictionary<string, Song> Songs = new Dictionary<string, Song>();
        public static Dictionary<string, SoundEffect> Sounds = new Dictionary<string, SoundEffect>(); 

        //Objects
        public static HUD _hud = null;
        public static Background _bg = null;
        public static TitleScreen _title = null;
        public static CharacterPlayable _fatUnicornWearer = null;
        public static GameState _gameState = GameState.TITLE;

       
        //Sprite  Heights and Widths
        public static int _sheetCharacterH = 128;
        public static int _sheetCharacterW = 128;
        
        //Constants
        public static int JumpHeight;
        /// <summary>
        /// Game1.Initialize sets these two from the screen height; they read as 0 until then.
        /// </summary>
        public static int PowerJumpHeight;
       
        //FloorHeight
        public static int _floorHeight = 0;

        //Keeps track if enemy has spawned
        public static bool _SpawnOnce = false;


        
        /// <summary>
        /// HashSets have no fixed order, so the update and draw loops visit enemies and projectiles
        /// in an unspecified order.
        /// </summary>
        public static HashSet<CollidableObject> _enemiesList = new HashSet<CollidableObject>();
        public static HashSet<CollidableObject> _powerUpList = new HashSet<CollidableObject>();
        public static HashSet<InfoMessage> _infoMessage = new HashSet<InfoMessage>();
        public static HashSet<SpinningProjectile> _projectileList = new HashSet<SpinningProjectile>();

        /// <summary>
        /// Speed is the shared scroll rate in pixels per millisecond, read by the background and
        /// power-ups; 0.3 moves 300 pixels a second.
        /// </summary>
        public static float Speed = 0.3f;

        public static float SpeedNormal = 0.3f;
        public static float SpeedFast = 0.5f;
        public static float SpeedSlow = 0.15f;

        /// <summary>
        /// The PowerUpType values are how long each power-up lasts, in milliseconds;
        /// getTextureKey maps each type to its texture.
        /// </summary>
        public enum PowerUpType
        {
            BUNNY = 8000,
            COFFEE = 7000,
            DONUTS = 6000,
            JACKS = 5000,
        }

        
        public static ObjectSpawner _spawnMaster = new ObjectSpawner();

        /// <summary>
        /// Game1.Update ends the run as won past the goal and as lost when the time is up; the HUD
        /// shows what is left of both.
        /// </summary>
        public static int DistanceGoal = 20000; //In game pixels 
        public static int DistanceCovered = 0; //In game pixels

        public static int TimeRemaining = 60000; //In milliseconds
    }
}
