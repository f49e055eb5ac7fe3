/*
 * Drives each frame through static methods that read and write the shared state in Globals. Input
 * turns button state into player actions and starts the game from the title screen. update
 * advances the objects that belong to the current GameState, and checkCollisions flags hits with
 * terminate. cleanup then drops flagged or expired objects from the Globals sets, and drawAll
 * paints the current state. Because checkCollisions only flags objects and cleanup removes them,
 * the loops can walk the sets without changing them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FUS2RTTM
{
    class GameManager
    {
        public static void Input(Game game)
        {
            // Input is refreshed first so every check below sees the same frame's buttons.
            Globals._input.Update();

            if(Globals._input.Back)
            {
                game.Exit();
            }

            //Checks what key is pressed and performs an action based on that

            if (Globals._input.Button1)
            {
                // The action buttons are read in every GameState, not only GAME, and more than one
                // action can be requested in the same call.
                Globals._fatUnicornWearer.performAction(Globals.Action.JUMP);
            }

            if (Globals._input.Button2)
            {
                Globals._fatUnicornWearer.performAction(Globals.Action.DUCK);
            }

            if (Globals._input.Button3)
            {
                Globals._fatUnicornWearer.performAction(Globals.Action.THROW);
            }

            // The title accepts a start only after its second image has fully faded in, as
            // isAcceptingInput reports.
            if(Globals._gameState == Globals.GameState.TITLE && Globals._title.isAcceptingInput() && Globals._input.AnyKey)
            {
                Globals._title.startGame();
            }
        }

        public static void update(GameTime gameTime)
        {
            switch(Globals._gameState)
            {
                case Globals.GameState.TITLE:
                    Globals._title.update(gameTime);
                    // The state moves from TITLE to GAME only here; Game1.Update sets the ending
                    // states.
                    if(Globals._title.isDone())
                    {
                        Globals._gameState = Globals.GameState.GAME;
                    }                  
                    break;
                case Globals.GameState.GAME:

                    //Spawner
                    Globals._spawnMaster.update(gameTime);

                    //Update objects
                    Globals._bg.Update(gameTime);
                    Globals._hud.update(gameTime);
                    Globals._fatUnicornWearer.update(gameTime);
          
                    // The spawner runs before these loops, so new enemies and power-ups join the
                    // sets before the sets are walked. Adding to a HashSet during foreach would
                    // throw.
                    foreach(CollidableObject obj in Globals._enemiesList) { 
                        obj.update(gameTime);
                    }

                    foreach (CollidableObject powerUp in Globals._powerUpList)
                    {
                        powerUp.update(gameTime);
                    }

                    foreach (InfoMessage message in Globals._infoMessage)
                    {
                        message.update(gameTime);
                    }

                    foreach (SpinningProjectile projectile in Globals._projectileList)
                    {
                        projectile.update(gameTime);
                    }


                    break;
                // Nothing is updated in the ending states, so the world stays frozen while drawAll
                // shows an end image.
                case Globals.GameState.END_GOOD:
                case Globals.GameState.END_BAD:
                default:
                    break;
            }
        }

        public static void drawAll(SpriteBatch spriteBatch)
        {
            Rectangle screen = new Rectangle(0, 0, Globals._screenWidth, Globals._screenHeight);

            switch (Globals._gameState)
            {
                case Globals.GameState.TITLE:
                    Globals._title.draw(spriteBatch);
                    break;
                case Globals.GameState.END_GOOD:
                    spriteBatch.Draw(Globals.Textures["end_good"], screen, Color.White);
                    break;
                case Globals.GameState.END_BAD:
                    spriteBatch.Draw(Globals.Textures["end_bad"], screen, Color.White);
                    break;
                case Globals.GameState.GAME:
                    // Draw order sets the layering: background first, then the player,
                    // projectiles, messages, enemies and power-ups, with the HUD last on top.
                    Globals._bg.Draw(spriteBatch);
                    Globals._fatUnicornWearer.draw(spriteBatch);

                    //Draw Projectiles
                    foreach (SpinningProjectile projectile in Globals._projectileList)
                    {
                        projectile.draw(spriteBatch);
                    }

                    foreach (InfoMessage message in Globals._infoMessage)
                    {
                        message.draw(spriteBatch);
                    }

                    foreach (CollidableObject obj in Globals._enemiesList)
                    {
                        obj.draw(spriteBatch);
                    }

                    foreach (CollidableObject powerUp in Globals._powerUpList)
                    {
                        powerUp.draw(spriteBatch);
                    }

                    Globals._hud.draw(spriteBatch);
            
                    break;
                default:
                    break;
            
            }
        }

        /// <summary>
        /// Collected power-ups are removed here, but not those that only leave the screen.
        /// </summary>
        public static void cleanup()
        {
            Globals._infoMessage.RemoveWhere(InfoMessage.isMessageDone);
            Globals._projectileList.RemoveWhere(CollidableObject.shouldDestroy);
            Globals._powerUpList.RemoveWhere(CollidableObject.shouldDestroy);
            Globals._enemiesList.RemoveWhere(CollidableObject.shouldDestroy);
        }

        public static void spawnRandom(GameTime gameTime)
        {
        }

        /*
         * Checks collisions for: player v. enemies, player v. power ups, projectiles v. enemies
         */
        public static void checkCollisions()
        {
            //Player v. Enemies
            HashSet<CollidableObject> collisions = Collider.checkCollisions(Globals._fatUnicornWearer, Globals._enemiesList);
            // hurtByEnemy is called once for each overlapping enemy on each call, so an enemy that
            // stays in contact is reported again every frame it overlaps.
            foreach (CollidableObject collision in collisions)
            {
                Globals._fatUnicornWearer.hurtByEnemy();
                // GetType is compared exactly, so collideWithPlayer is called only when the
                // runtime type is CharacterNonPlayable itself, not a subclass.
                if(collision.GetType() == typeof(CharacterNonPlayable))
                {
                    CharacterNonPlayable cnp = (CharacterNonPlayable)collision;
                    cnp.collideWithPlayer();
                }
            }

            //Player v Power Up
            HashSet<CollidableObject> powerUpCollisions = Collider.checkCollisions(Globals._fatUnicornWearer, Globals._powerUpList);
            foreach(CollidableObject collision in powerUpCollisions)
            {
                if(collision.GetType() == typeof(PowerUp))
                {
                    PowerUp powerUp = (PowerUp)collision;
                    powerUp.collideWithPlayer();
                    Globals._fatUnicornWearer.gainPowerUp(powerUp.getPowerUpType());
                    // The power-up is only flagged here; cleanup removes it from _powerUpList
                    // later.
                    powerUp.terminate();
                }
            }

            //Projectiles v Enemies
            foreach (SpinningProjectile projectile in Globals._projectileList) {
                HashSet<CollidableObject> projectileCollisions = Collider.checkCollisions(projectile, Globals._enemiesList);
                // A projectile touching any enemy is flagged, and so is every enemy it overlaps.
                // One projectile can end several enemies in one frame and calls collideWithEnemy
                // once for each.
                if(projectileCollisions.Count > 0)
                {
                    projectile.terminate();
                }
                foreach (CollidableObject collision in projectileCollisions)
                {
                    projectile.collideWithEnemy();

                    collision.terminate();
                 
                }
            }
        }


        public static void spawnSpinningProjectile(int xstart, int ystart, float velocity)
        {
            // The projectile only has to be added to the set. update, drawAll and checkCollisions
            // then pick it up, and cleanup removes it once it is terminated.
            SpinningProjectile bunny = new SpinningProjectile(xstart, ystart, "bunny", 6f);
            bunny.setVelocity(velocity);
            Globals._projectileList.Add(bunny);
        }
    }
}
