/*
 * Spawns enemies and power-ups on timers. update adds each frame's elapsed milliseconds to a
 * counter for each type. When a counter passes its base rate plus a random delay, the spawner
 * creates the object, adds it to the matching Globals set, sets the counter to zero and draws a
 * new delay.
 */
using System;
using Microsoft.Xna.Framework;

namespace FUS2RTTM
{
    class ObjectSpawner
    {
        private float _enemySpawnRate;
        private float _powerupSpawnRate;
        private float _staticObjectSpawnRate;

        //Time since last object type was spawned
        private float _dtEnemy;
        private float _dtPowerup;
        private float _dtStaticObject;

        //Random part of the wait for the next spawn, drawn again at each spawn
        private static Random rndGen = new Random();
        /// <summary>
        /// These field initializers use the shared static generator, so the first waits are random
        /// just like the later ones.
        /// </summary>
        private int _enemyDelay = rndGen.Next(1000, 3000);
        private int _powerupDelay = rndGen.Next(1000, 3000);

        public ObjectSpawner()
        {
            // Each rate is a base delay in milliseconds; a random 1000 to 2999 ms is added, so
            // with the default an enemy appears every 2 to 4 seconds.
            _enemySpawnRate = 1000; //1000 milliseconds
            _powerupSpawnRate = 1000;
            _staticObjectSpawnRate = 1000;
        }

        public void setEnemySpawnRate ( float spawnRate) {
            _enemySpawnRate = spawnRate;
        }

        public void setPowerupSpawnRate ( float spawnRate) {
            _powerupSpawnRate = spawnRate;
        }

        public void setStaticObjectSpawnRate ( float spawnRate) {
            _staticObjectSpawnRate = spawnRate;
        }


        public void update(GameTime gameTime)
        {
            long time = gameTime.ElapsedGameTime.Milliseconds;
            _dtEnemy += time;
            _dtPowerup += time;
            _dtStaticObject += time;

            // The comparison is strict. With rate 1000 and delay 1500, the enemy spawns on the
            // first update after more than 2500 ms have gathered. Setting the counter to 0 drops
            // any overshoot.
            if(_dtEnemy > _enemySpawnRate + _enemyDelay)
            {
                CharacterNonPlayable bullgang = new CharacterNonPlayable(340, 140, Globals._screenWidth, Globals._floorHeight);
                bullgang.setVelocityScale(0.8f);
                Globals._enemiesList.Add(bullgang);
                _dtEnemy = 0;
                _enemyDelay = rndGen.Next(1000, 3000);
            }

            if (_dtPowerup > _powerupSpawnRate + _powerupDelay)
            {
                Globals.PowerUpType typePowerup = Globals.PowerUpType.BUNNY;
                // Next(0, 4) returns 0 to 3, so each of the four power-up types has a one-in-four
                // chance.
                switch (rndGen.Next(0, 4)) {
                    case 0:
                        typePowerup = Globals.PowerUpType.BUNNY;
                        break;
                    case 1:
                        typePowerup = Globals.PowerUpType.COFFEE;
                        break;
                    case 2:
                        typePowerup = Globals.PowerUpType.DONUTS;
                        break;
                    case 3:
                        typePowerup = Globals.PowerUpType.JACKS;
                        break;
                    default:
                        break;
                }
                // Power-ups are 128 by 128 and start at X screenWidth, the right edge of the
                // screen, at the floor height.
                PowerUp powerup = new PowerUp(typePowerup, 128, 128, Globals._screenWidth, Globals._floorHeight);
                Globals._powerUpList.Add(powerup);
                _dtPowerup = 0;
                _powerupDelay = rndGen.Next(1000, 3000);
            }
        }
    }
}
