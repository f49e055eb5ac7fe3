/*
 * Drives the shared TestGame from Started through whole jobs of play: the title screen, running,
 * jumping, ducking, throwing, enemy contact, power-up pickup and the two run endings. A last test
 * launches the built program and closes it with a real Escape key press. Each test first resets
 * the shared Globals through Started.NewRun or by setting fields directly. It then advances time
 * with Step at a chosen frame length, reads private fields by reflection with Started.Field, and
 * samples pixels from Render through At. All tests share one game and the static Globals, so each
 * one must set up the state it reads rather than rely on the order tests run in.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Xunit;

namespace FUS2RTTM.Tests
{
    /// <summary>
    /// One test a job, through the started Game1 and the handlers its keys reach.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Indexes the row-major buffer that Render returns, so the row width of 1200 must match
        /// the buffer size there; for example, point (600, 300) is index 300 * 1200 + 600 = 360600.
        /// </summary>
        private static Color At(Color[] screen, int x, int y)
        {
            return screen[y * 1200 + x];
        }

        [Fact]
        public void StartLoadsTheContentAndShowsTheTitle()
        {
            // The first read of Started.Game builds the game and runs one frame, so FirstState
            // holds the state after that frame, before any test has changed it.
            TestGame game = Started.Game;
            Assert.Equal(Globals.GameState.TITLE, Started.FirstState);
            Assert.NotNull(Globals._font);
            // Counts of loaded textures and sounds and the 1200x600 back buffer are the fixed
            // assets and size the other tests rely on, such as the row width in At.
            Assert.Equal(17, Globals.Textures.Count);
            Assert.Equal(5, Globals.Sounds.Count);
            Assert.Equal(1200, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(600, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.NotNull(Globals._fatUnicornWearer);
        }

        [Fact]
        public void TitleFadesInTakesAKeyAndStartsTheRun()
        {
            // NewRun leaves the state at GAME, so the title state and a new TitleScreen are set by
            // hand to restart the title from its beginning.
            Started.NewRun();
            TestGame game = Started.Game;
            Globals._gameState = Globals.GameState.TITLE;
            Globals._title = new TitleScreen();

            // 62 frames of 16 ms make 992 ms, where one center color is expected; 138 more bring
            // the total to 3200 ms, where input is accepted and the center color has changed.
            game.Step(16, 62);
            Assert.Equal(new Color(0x19, 0x19, 0x70), At(game.Render(), 600, 300));
            game.Step(16, 138);
            Assert.True(Globals._title.isAcceptingInput());
            Assert.Equal(new Color(0xda, 0xa5, 0x20), At(game.Render(), 600, 300));
            // The clock and the distance wait for the run.
            Assert.Equal(60000, Globals.TimeRemaining);
            Assert.Equal(0, Globals.DistanceCovered);

            // startGame is called directly instead of through a key. The center color changes at
            // once, but the state stays TITLE through 62 frames of 16 ms (992 ms) and becomes GAME
            // only after two more, by 1024 ms.
            Globals._title.startGame();
            Assert.Equal(new Color(0x20, 0xb2, 0xaa), At(game.Render(), 600, 300));
            game.Step(16, 62);
            Assert.Equal(Globals.GameState.TITLE, Globals._gameState);
            game.Step(16, 2);
            Assert.Equal(Globals.GameState.GAME, Globals._gameState);
        }

        [Fact]
        public void RunScrollsAnimatesAndShowsTheHud()
        {
            CharacterPlayable player = Started.NewRun();
            TestGame game = Started.Game;
            // Tile 1's position is read before the first frame so the scroll can be measured: one
            // 16 ms frame at normal speed moves it 5 pixels left.
            float tileX = Started.Field<Vector2[]>(Globals._bg, "_positions")[1].X;
            Animation running = Started.Field<Animation>(player, "currentAnimation");

            game.Step(16);
            Assert.Equal(tileX - 5, Started.Field<Vector2[]>(Globals._bg, "_positions")[1].X);
            // After 50 ms more the running clip has moved one 120 wide frame to x 120, and after
            // another 60 ms it shows the clip at x 0 again.
            game.Step(50);
            Assert.Equal(new Rectangle(120, 0, 120, 164), running.active_clip);
            game.Step(60);
            Assert.Equal(new Rectangle(0, 0, 120, 164), running.active_clip);

            // Coffee is granted directly so the drawn frame shows its HUD icon; the checks sample
            // fixed points of the 1200x600 screen.
            player.gainPowerUp(Globals.PowerUpType.COFFEE);
            Color[] screen = game.Render();
            Assert.Equal(new Color(0x87, 0xce, 0xeb), At(screen, 600, 100));
            Assert.Equal(new Color(0xff, 0x69, 0xb4), At(screen, 290, 390));
            // Coffee lights its icon; the donuts beside it stay dim.
            Assert.Equal(new Color(0x6f, 0x4e, 0x37), At(screen, 265, 560));
            Assert.InRange(At(screen, 145, 560).R, 60, 90);
            // Counts pixels whose blue channel is above 200 in the 400x72 lower right corner and
            // expects more than 100, so HUD text is detected without matching exact glyphs.
            int textPixels = 0;
            for (int y = 528; y < 600; y++)
            {
                for (int x = 800; x < 1200; x++)
                {
                    textPixels += At(screen, x, y).B > 200 ? 1 : 0;
                }
            }
            Assert.True(textPixels > 100);
        }

        [Fact]
        public void JumpRisesToItsPeakAndLands()
        {
            CharacterPlayable player = Started.NewRun();
            TestGame game = Started.Game;

            // Thirteen 50 ms frames (650 ms) take a plain jump to its 200 pixel peak, and thirteen
            // more bring it back to the ground in the NORMAL state.
            player.performAction(Globals.Action.JUMP);
            game.Step(50, 13);
            Assert.Equal(200, Started.Field<int>(player, "_jumpOffset"));
            game.Step(50, 13);
            Assert.Equal(0, Started.Field<int>(player, "_jumpOffset"));
            Assert.Equal(ActionState.NORMAL, Started.Field<ActionState>(player, "_currentState"));

            // With donuts the peak is 300 pixels after twenty 50 ms frames (1000 ms), and the
            // landing takes the same time again.
            player.gainPowerUp(Globals.PowerUpType.DONUTS);
            player.performAction(Globals.Action.JUMP);
            game.Step(50, 20);
            Assert.Equal(300, Started.Field<int>(player, "_jumpOffset"));
            game.Step(50, 20);
            Assert.Equal(0, Started.Field<int>(player, "_jumpOffset"));

            // Donuts that run out 100 ms into a power jump leave it its arc.
            for (int i = 0; i < 4; i++)
            {
                // The two power jumps used 2000 ms of donut time, and these four updates add 3900
                // ms, making 5900 ms. That is 100 ms short of the 6000 ms donuts last in the rule
                // tests, so the 60 pixel offset after 200 ms is the power jump's height at that
                // point.
                player.update(Started.Ms(975));
            }
            player.performAction(Globals.Action.JUMP);
            player.update(Started.Ms(200));
            Assert.Equal(60, Started.Field<int>(player, "_jumpOffset"));
        }

        [Fact]
        public void DuckHoldsTheCrouchAndIgnoresOtherActions()
        {
            CharacterPlayable player = Started.NewRun();
            TestGame game = Started.Game;

            // The JUMP sent while crouched is ignored: after 49 frames of 16 ms (784 ms) the
            // player is still crouched with no jump offset. One more frame (800 ms) ends the
            // crouch, so the next JUMP is taken.
            player.performAction(Globals.Action.DUCK);
            player.performAction(Globals.Action.JUMP);
            game.Step(16, 49);
            Assert.Equal(ActionState.CROUCH, Started.Field<ActionState>(player, "_currentState"));
            Assert.Equal(0, Started.Field<int>(player, "_jumpOffset"));
            game.Step(16);
            player.performAction(Globals.Action.JUMP);
            Assert.Equal(ActionState.JUMP, Started.Field<ActionState>(player, "_currentState"));
        }

        [Fact]
        public void ThrowNeedsTheBunnyAndItsProjectileTakesAnEnemy()
        {
            CharacterPlayable player = Started.NewRun();
            TestGame game = Started.Game;

            // Without the bunny power-up a throw adds nothing to the projectile list.
            player.performAction(Globals.Action.THROW);
            Assert.Empty(Globals._projectileList);

            player.gainPowerUp(Globals.PowerUpType.BUNNY);
            player.performAction(Globals.Action.THROW);
            SpinningProjectile bunny = Assert.Single(Globals._projectileList);
            // After two 100 ms frames the projectile is at x 510, checked to one decimal place.
            // The enemy is then placed at x 600 so that the next frame carries the projectile into
            // it.
            game.Step(100, 2);
            Assert.Equal(380 + 130, bunny.getPosition().X, 1);

            CharacterNonPlayable enemy = new CharacterNonPlayable(340, 140, 600, Globals._floorHeight);
            Globals._enemiesList.Add(enemy);
            game.Step(100);
            // The hit removes both the projectile and the enemy from their lists and marks the
            // projectile collided.
            Assert.Empty(Globals._projectileList);
            Assert.DoesNotContain(enemy, Globals._enemiesList);
            Assert.True(Started.Field<bool>(bunny, "_collided"));
        }

        [Fact]
        public void EnemyWalksInAndATouchSlowsTheRunForHalfASecond()
        {
            Started.NewRun();
            TestGame game = Started.Game;
            // Only the spawner is ticked, in 16 ms steps, until it sends its first enemy, so the
            // game itself does not advance while waiting.
            while (Globals._enemiesList.Count == 0)
            {
                Globals._spawnMaster.update(Started.Ms(16));
            }
            CollidableObject walker = Assert.Single(Globals._enemiesList);
            game.Step(100);
            // After one 100 ms frame the walker has moved 24 pixels left of the right edge,
            // checked to two decimal places.
            Assert.Equal(Globals._screenWidth - 24, walker.getPosition().X, 2);

            // An enemy at x 300 overlaps the player's 180 wide box placed at x 200 by NewRun, so
            // three 16 ms frames are enough to register the touch and slow the run.
            CharacterNonPlayable enemy = new CharacterNonPlayable(340, 140, 300, Globals._floorHeight);
            Globals._enemiesList.Add(enemy);
            game.Step(16, 3);
            Assert.Equal(Globals.SpeedSlow, Globals.Speed);
            Assert.True(Started.Field<bool>(enemy, "_collided"));

            // The enemy is removed so that no new touch restarts the slow. Three 16 ms frames plus
            // 24 of 20 ms make 528 ms and the speed is still slow; one more frame (548 ms)
            // restores normal speed.
            Globals._enemiesList.Remove(enemy);
            game.Step(20, 24);
            Assert.Equal(Globals.SpeedSlow, Globals.Speed);
            game.Step(20);
            Assert.Equal(Globals.SpeedNormal, Globals.Speed);
        }

        [Fact]
        public void TouchingAPowerUpGrantsIt()
        {
            // Pairs each power-up type with the query that reports it; each case starts a new run
            // so grants do not carry over between types.
            var grants = new (Globals.PowerUpType type, Func<CharacterPlayable, bool> has)[]
            {
                (Globals.PowerUpType.BUNNY, p => p.hasPowerUpThrow()),
                (Globals.PowerUpType.COFFEE, p => p.hasPowerUpSpeed()),
                (Globals.PowerUpType.DONUTS, p => p.hasPowerUpJump()),
                (Globals.PowerUpType.JACKS, p => p.hasPowerUpSpikes()),
            };
            foreach (var grant in grants)
            {
                CharacterPlayable player = Started.NewRun();
                // Placed at x 250 on the floor, it overlaps the new player at x 200. One frame
                // therefore picks it up, marks it collided and removes it from the list.
                PowerUp powerUp = new PowerUp(grant.type, 128, 128, 250, Globals._floorHeight);
                Globals._powerUpList.Add(powerUp);
                Started.Game.Step(16);
                Assert.True(grant.has(player));
                Assert.True(Started.Field<bool>(powerUp, "_collided"));
                Assert.DoesNotContain(powerUp, Globals._powerUpList);
            }
        }

        [Fact]
        public void TheRunEndsWonPastTheGoalAndLostOnTime()
        {
            Started.NewRun();
            TestGame game = Started.Game;
            // Setting the distance straight to the goal makes the next frame end the run as a win.
            Globals.DistanceCovered = Globals.DistanceGoal;
            game.Step(16);
            Assert.Equal(Globals.GameState.END_GOOD, Globals._gameState);
            // Once won, the clock no longer runs down to a loss.
            Globals.TimeRemaining = 10;
            game.Step(16);
            Assert.Equal(Globals.GameState.END_GOOD, Globals._gameState);
            Assert.Equal(new Color(0x22, 0x8b, 0x22), At(game.Render(), 600, 300));

            Started.NewRun();
            // A fresh run with 10 ms left runs out within one 16 ms frame and ends as a loss,
            // drawn with a different center color from the win.
            Globals.TimeRemaining = 10;
            game.Step(16);
            Assert.Equal(Globals.GameState.END_BAD, Globals._gameState);
            Assert.Equal(new Color(0x8b, 0x00, 0x00), At(game.Render(), 600, 300));
        }

        /// <summary>
        /// Runs the xdotool command-line tool and waits up to 30 seconds, killing it if it has not
        /// exited. It requires exit code 0 and returns the tool's standard output.
        /// </summary>
        private static string Xdotool(string arguments)
        {
            using (Process tool = Process.Start(new ProcessStartInfo("xdotool", arguments) { RedirectStandardOutput = true }))
            {
                if (!tool.WaitForExit(30000))
                {
                    tool.Kill();
                }
                Assert.Equal(0, tool.ExitCode);
                return tool.StandardOutput.ReadToEnd();
            }
        }

        [Fact]
        public void EscapeClosesTheWindowAndEndsTheProgram()
        {
            // Starts the built program as its own process from the test output folder, since
            // Escape must end a real process, not the in-process TestGame.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "FUS2RTTM.dll") { WorkingDirectory = AppContext.BaseDirectory };
            using (Process program = Process.Start(start))
            {
                try
                {
                    // Waits until the process has a visible window and takes the first window id
                    // printed. It then focuses that window and holds Escape down for half a
                    // second.
                    string window = Xdotool("search --sync --onlyvisible --pid " + program.Id).Split('\n')[0];
                    Xdotool("windowfocus --sync " + window + " keydown Escape sleep 0.5 keyup Escape");
                    Assert.True(program.WaitForExit(30000));
                    Assert.Equal(0, program.ExitCode);
                }
                finally
                {
                    // If an assertion failed before the program exited, the process is killed so
                    // no window is left running.
                    if (!program.HasExited)
                    {
                        program.Kill();
                    }
                }
            }
        }
    }
}
