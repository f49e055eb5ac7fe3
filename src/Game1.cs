using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace FUS2RTTM
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager _graphics;
        GraphicsDevice _device;
        SpriteBatch _spriteBatch;


        public Game1()
        {
            _graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            
            
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // In XNA, base.Initialize calls LoadContent, so LoadContent runs before any assignment
            // below. The back-buffer size it reads into Globals is then replaced by the 1200 and
            // 600 set here.
            base.Initialize();

            Globals._screenWidth = 1200;
            Globals._screenHeight = 600;

            // With a 600 pixel screen a normal jump peaks at 200 pixels and a power jump at 300.
            Globals.JumpHeight = Globals._screenHeight/3;
            Globals.PowerJumpHeight = Globals._screenHeight / 2;
                       
            //create input device
            Globals._input = new Input();

            Globals._bg = new Background();
            Globals._bg.Init(Globals._screenWidth, Globals.Speed);

            // The last argument is the HUD height: 600 / 8 = 75 pixels.
            Globals._hud = new HUD(Globals._screenWidth, Globals._screenHeight, (Globals._screenHeight/8));

            Globals._title = new TitleScreen();

            // Spawn rates are in milliseconds: 2000 is two seconds between enemies, 5000 is five
            // seconds between power-ups.
            Globals._spawnMaster.setEnemySpawnRate((1000*2));//2 seconds
            Globals._spawnMaster.setPowerupSpawnRate((1000*5));//5 seconds
			Globals._spawnMaster.setStaticObjectSpawnRate (1000*2);

            // The preferred sizes only take effect once ApplyChanges is called.
            _graphics.PreferredBackBufferWidth = Globals._screenWidth;
			_graphics.PreferredBackBufferHeight = Globals._screenHeight;
			_graphics.ApplyChanges();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            _spriteBatch = new SpriteBatch(GraphicsDevice);

            //save loaded textures
            Globals._font = Content.Load<SpriteFont> ("font/SpriteFont2");

			// The first argument is the key that other code looks up. Some keys differ from their
			// file names, such as walking_spritesheet, which loads walking_spritesheet_test.
			Globals.Textures.Add ("bench", Content.Load<Texture2D>("img/bench"));
			Globals.Textures.Add ("bunny", Content.Load <Texture2D>("img/bunny"));
			Globals.Textures.Add ("coffee", Content.Load <Texture2D>("img/coffee"));
			Globals.Textures.Add ("donuts", Content.Load <Texture2D>("img/donuts"));
			Globals.Textures.Add ("jacks", Content.Load <Texture2D>("img/jacks"));
			Globals.Textures.Add ("test_background", Content.Load <Texture2D>("img/test_background"));
			Globals.Textures.Add ("test_character", Content.Load <Texture2D>("img/test_character"));
			Globals.Textures.Add ("trashcan", Content.Load <Texture2D>("img/trashcan"));
			Globals.Textures.Add ("walking_spritesheet", Content.Load <Texture2D>("img/walking_spritesheet_test"));
            Globals.Textures.Add("running_spritesheet", Content.Load<Texture2D>("img/running_spritesheet"));
            Globals.Textures.Add("jumping_spritesheet", Content.Load<Texture2D>("img/jump_spritesheet"));
            Globals.Textures.Add("enemy_spritesheet", Content.Load<Texture2D>("img/enemy_spritesheet"));
            Globals.Textures.Add("end_good", Content.Load<Texture2D>("img/end_win"));
            Globals.Textures.Add("end_bad", Content.Load<Texture2D>("img/end_lose"));
            Globals.Textures.Add("title_1", Content.Load<Texture2D>("img/Title_1"));
            Globals.Textures.Add("title_2", Content.Load<Texture2D>("img/Title_2"));
            Globals.Textures.Add("title_3", Content.Load<Texture2D>("img/Title_3"));

            Globals.Sounds.Add("game",Content.Load<SoundEffect>("sounds/game"));
            Globals.Sounds.Add("hit", Content.Load<SoundEffect>("sounds/hitenemy"));
            Globals.Sounds.Add("powerup", Content.Load<SoundEffect>("sounds/getpowerup"));
            Globals.Sounds.Add("jump", Content.Load<SoundEffect>("sounds/jump"));
            Globals.Sounds.Add("throw", Content.Load<SoundEffect>("sounds/throw"));

            // The player is 180 by 180 and starts at x 200, with its top edge on the floor line at
            // y 300.
            Globals._floorHeight = 300;
            Globals._fatUnicornWearer = new CharacterPlayable(180, 180, 200, Globals._floorHeight);

            _device = _graphics.GraphicsDevice;

            // These read the size the device actually created, not the values requested.
            Globals._screenWidth = _device.PresentationParameters.BackBufferWidth;
            Globals._screenHeight = _device.PresentationParameters.BackBufferHeight;

            Globals._gameState = Globals.GameState.TITLE;

            // If the music fails to start, the exception is swallowed and the game runs on without
            // it.
            try
            {
                SoundEffectInstance s = Globals.Sounds["game"].CreateInstance();
                s.IsLooped = true;
                s.Play();
            }
            catch{}

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // This runs only while the run is on. ElapsedGameTime.Milliseconds is
            // only the millisecond part (0 to 999) of the frame time.
            if (Globals._gameState == Globals.GameState.GAME)
            {
                Globals.TimeRemaining -= gameTime.ElapsedGameTime.Milliseconds;
                // The cast drops the fraction on each frame, so a per-frame product of 0.8 adds
                // nothing to the distance.
                Globals.DistanceCovered += (int)(Globals.Speed * gameTime.ElapsedGameTime.Milliseconds);

                if (Globals.DistanceCovered > Globals.DistanceGoal) {
                    Globals._gameState = Globals.GameState.END_GOOD;
                }

                // This check comes after the win check, so if both hold in the same frame the game
                // ends as lost.
                if (Globals.TimeRemaining <= 0) {
                    Globals._gameState = Globals.GameState.END_BAD;
                }
            }
			// Collisions are tested against positions already moved in this same frame.
			GameManager.Input (this);
            GameManager.update(gameTime);
            GameManager.spawnRandom(gameTime);
            GameManager.checkCollisions();
            GameManager.cleanup();
            
            

            base.Update(gameTime);


        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            // A single default Begin/End draws sprites in call order, so drawAll's order decides
            // what is on top.
            _spriteBatch.Begin();
            GameManager.drawAll(_spriteBatch);
            _spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
