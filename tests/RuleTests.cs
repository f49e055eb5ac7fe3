/*
 * Checks the lower-level rules that the job tests depend on: how Animation cuts clips from a
 * sheet, how Background wraps its tiles, where Collider draws the line between overlap and
 * touching, how power-up timers interact with coffee and hit speeds, and the spawner's timing and
 * positions. Each test builds its objects directly after reading Started.Game or calling NewRun,
 * so content is loaded and Globals are reset. Updates use fixed millisecond steps so every
 * expected number can be worked out by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace FUS2RTTM.Tests
{
    /// <summary>
    /// The rules the jobs rest on: clips, scrolling, hit boxes, run states and spawning.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void AnimationCutsClipsAcrossRowsAndLoopsBack()
        {
            // Started.Game is read only so the game and its content exist before an Animation is
            // built from a named sheet.
            Assert.NotNull(Started.Game);
            // Each 51 ms update passes the 50 ms frame time and advances one clip; the two updates
            // move the enemy clip from x 980 to x 840, one 140 pixel width.
            Animation enemy = new Animation("enemy_spritesheet", 140, 340, "enemy_walking", 2, 6, true, 50);
            enemy.update(51);
            Assert.Equal(new Rectangle(980, 0, 140, 340), enemy.active_clip);
            enemy.update(51);
            Assert.Equal(new Rectangle(840, 0, 140, 340), enemy.active_clip);

            // Two 150 wide clips a row: frames 1, 2 and 3 run onto the second row.
            Animation tiles = new Animation("test_background", 150, 300, "tiles", 3, 1, true, 50);
            // Records the clip after each of three 51 ms updates so the order across rows is
            // checked in a single comparison.
            Rectangle[] shown = new Rectangle[3];
            for (int i = 0; i < 3; i++)
            {
                tiles.update(51);
                shown[i] = tiles.active_clip;
            }
            Assert.Equal(new[] { new Rectangle(0, 300, 150, 300), new Rectangle(150, 300, 150, 300), new Rectangle(150, 0, 150, 300) }, shown);
        }

        [Fact]
        public void BackgroundTileThatLeavesComesBackAtTheEndWithNoGap()
        {
            Started.NewRun();
            // A separate Background is built at width 1200 with the normal speed NewRun set, so
            // the game's own background is left untouched.
            Background bg = new Background();
            bg.Init(1200, Globals.Speed);
            // 61 frames of 16 ms move each tile 5 pixels a frame, 305 pixels in all. The tile that
            // passes the left edge is placed after the last one, so the sorted positions stay 300
            // apart, from -5 to 1195.
            for (int i = 0; i < 61; i++)
            {
                bg.Update(Started.Ms(16));
            }
            float[] xs = Started.Field<Vector2[]>(bg, "_positions").Select(p => p.X).OrderBy(x => x).ToArray();
            Assert.Equal(new float[] { -5, 295, 595, 895, 1195 }, xs);
        }

        [Fact]
        public void CollidersOverlapButTouchingEdgesDoNot()
        {
            Assert.NotNull(Started.Game);
            // This box spans 0 to 128 on each axis, and the box at (127, 127) shares one pixel
            // with it. The other four boxes start or end exactly at an edge and only touch it.
            PowerUp box = new PowerUp(Globals.PowerUpType.JACKS, 128, 128, 0, 0);
            PowerUp overlapping = new PowerUp(Globals.PowerUpType.JACKS, 128, 128, 127, 127);
            HashSet<CollidableObject> others = new HashSet<CollidableObject>
            {
                overlapping,
                new PowerUp(Globals.PowerUpType.JACKS, 128, 128, 128, 0),
                new PowerUp(Globals.PowerUpType.JACKS, 128, 128, -128, 0),
                new PowerUp(Globals.PowerUpType.JACKS, 128, 128, 0, 128),
                new PowerUp(Globals.PowerUpType.JACKS, 128, 128, 0, -128),
            };
            // checkCollisions must return only the overlapping member of the set; the result is
            // compared as a sequence.
            Assert.Equal(new CollidableObject[] { overlapping }, Collider.checkCollisions(box, others));
        }

        [Fact]
        public void CoffeeOutrunsAHitAndFallsBackWhenItEnds()
        {
            CharacterPlayable player = Started.NewRun();
            player.gainPowerUp(Globals.PowerUpType.COFFEE);
            // 437 frames of 16 ms make 6992 ms, just under the 7000 ms that coffee lasts below, so
            // the hit lands while the speed is still fast.
            for (int i = 0; i < 437; i++)
            {
                player.update(Started.Ms(16));
            }
            // The hit leaves the speed fast until the next update, which also passes the end of
            // coffee at 7008 ms and sets it slow.
            player.hurtByEnemy();
            Assert.Equal(Globals.SpeedFast, Globals.Speed);
            player.update(Started.Ms(16));
            Assert.Equal(Globals.SpeedSlow, Globals.Speed);
            // 31 more frames bring the slow to 32 frames, 512 ms, after which the speed returns to
            // normal rather than to fast.
            for (int i = 0; i < 31; i++)
            {
                player.update(Started.Ms(16));
            }
            Assert.Equal(Globals.SpeedNormal, Globals.Speed);

            // A second coffee, run for 350 frames of 20 ms (exactly 7000 ms), has ended by the
            // last frame and leaves normal speed.
            player.gainPowerUp(Globals.PowerUpType.COFFEE);
            for (int i = 0; i < 350; i++)
            {
                player.update(Started.Ms(20));
            }
            Assert.Equal(Globals.SpeedNormal, Globals.Speed);
        }

        [Fact]
        public void PowerUpsEndWhenTheirTimeIsUp()
        {
            CharacterPlayable player = Started.NewRun();
            // Lists the lengths in ms of the spikes, jump, speed and throw power-ups in increasing
            // order, so one running clock can walk through all four.
            var ends = new (int end, Func<bool> has)[]
            {
                (5000, player.hasPowerUpSpikes),
                (6000, player.hasPowerUpJump),
                (7000, player.hasPowerUpSpeed),
                (8000, player.hasPowerUpThrow),
            };
            // Every type is granted at time 0 so all timers start together.
            foreach (Globals.PowerUpType type in Enum.GetValues(typeof(Globals.PowerUpType)))
            {
                player.gainPowerUp(type);
            }
            int time = 0;
            foreach (var power in ends)
            {
                // Steps 16 ms while another full step still fits before the end. For 5000 this
                // stops at 4992 with the power held, and two more steps reach 5024, past the end.
                for (; time + 16 < power.end; time += 16)
                {
                    player.update(Started.Ms(16));
                }
                Assert.True(power.has());
                player.update(Started.Ms(16));
                player.update(Started.Ms(16));
                time += 32;
                Assert.False(power.has());
            }
        }

        [Fact]
        public void SpawnerSendsEnemiesAndPowerUpsFromTheRightEdgeOnTheFloor()
        {
            Started.NewRun();
            // Allowed gaps in ms between successive spawns of each kind; the lower bound is
            // exclusive through min + 1.
            var kinds = new (HashSet<CollidableObject> list, int min, int max)[]
            {
                (Globals._enemiesList, 3000, 5008),
                (Globals._powerUpList, 6000, 8000),
            };
            // last holds when each kind last spawned, null before its first spawn, and seen makes
            // each object count only once however long it stays in its list.
            int?[] last = new int?[2];
            HashSet<CollidableObject> seen = new HashSet<CollidableObject>();
            // Only the spawner is ticked, in 16 ms steps for 25 seconds, so each newly seen object
            // is still where it was sent: at the right edge, on the floor.
            for (int time = 16; time <= 25000; time += 16)
            {
                Globals._spawnMaster.update(Started.Ms(16));
                for (int k = 0; k < 2; k++)
                {
                    foreach (CollidableObject sent in kinds[k].list.Where(seen.Add))
                    {
                        Assert.Equal(new Vector2(Globals._screenWidth, Globals._floorHeight), sent.getPosition());
                        if (last[k] != null)
                        {
                            Assert.InRange(time - last[k].Value, kinds[k].min + 1, kinds[k].max);
                        }
                        last[k] = time;
                    }
                }
            }
        }
    }
}
