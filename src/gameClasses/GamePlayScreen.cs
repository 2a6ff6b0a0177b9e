/*
 * Runs one brawl: a constructor fixes the mode (slot-based versus, single player against bots,
 * team battle royale or tutorial), LoadContent spawns mages in the screen corners and registers
 * them in the EntityManager lists, and Update drives each frame. Update advances the screen
 * transition, toggles pause from any pad's Start button, checks the mode's end condition with a
 * three-second grace period, and, once the Ready, Set, Brawl countdown has run out, updates every
 * entity and removes the dead ones. Draw paints the background, decals, entities, living mages'
 * HUDs and the countdown text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

using ArcaneBrawlers.menuClasses;


namespace ArcaneBrawlers.gameClasses
{
    public class GamePlayScreen : gameScreen
    {
        //timer for the Ready...Set...Brawl
        public static int countDownTimer = 150;
        #region declarations
        private ContentManager content;
        /// <summary>
        /// Count of filled slots, or 1 in the tutorial; the single-player constructor leaves it at
        /// 0.
        /// </summary>
        private int numOfPlayers;                                   //How many mages are playing
        //competitve mode stuff
        public List<Mage> mages;//stores mages for grading and stuff
        /// <summary>
        /// First mage spawned by the latest LoadContent; it is left unchanged when no mage spawns.
        /// </summary>
        public static Mage staticMage;
        public InputState input = new InputState();                 //Processes user input into useahble form
        /// <summary>
        /// Created anew by each LoadContent and assigned to every spawned mage and bot.
        /// </summary>
        private static EntityManager entityManager;                 //Takes care of all of the Entities
        public static TextureLoader textureLoader;                  //Loads and stores all the textures

        private Texture2D bgTexture;                                //Background image

        //pause stuff
        public bool paused;
        /// <summary>
        /// paused as it stood after the previous entity update; the pause step acts only on the
        /// frame where paused turns true.
        /// </summary>
        public bool wasPaused;

        //once a winning condition is met (game over) they will be set to true
        //gameOver means that the game has been completed and the winner is determined
        public bool gameOver;
        /// <summary>
        /// Same edge detection for gameOver, so the win screen opens only once.
        /// </summary>
        public bool wasGameOver;

        /// <summary>
        /// Milliseconds gathered while the end condition holds; gameOver is set once this passes
        /// 3000.
        /// </summary>
        private int delay;

        //tutorial
        public bool tutorial;
        public bool singlePlayer;
        /// <summary>
        /// Static mirror of singlePlayer, assigned true in the single-player constructor.
        /// </summary>
        public static bool SinglePlayer;
        /// <summary>
        /// Recreated by each LoadContent.
        /// </summary>
        public static Random rand;
        /// <summary>
        /// Switched off when the game pauses and back on when it resumes; the non-tutorial
        /// constructors leave it null.
        /// </summary>
        public Tutorial tut;

        /// <summary>
        /// Battle royale only: one entry per controller slot holding a team number, or -1 for an
        /// empty slot; null in the other modes, which is how LoadContent and Update choose their
        /// branches.
        /// </summary>
        private List<int> teams;
        /// <summary>
        /// Per-slot entries in which -1 marks an empty slot; null in single-player mode.
        /// </summary>
        private List<int> players;
        /// <summary>
        /// Counts entity updates after the countdown; pause input is ignored until it passes 25.
        /// </summary>
        public int updateCount = 0;
        private SinglePlayerDifficulty difficulty;
        /// <summary>
        /// How many MageBots LoadContent may create in the slots other than the controlling
        /// player's.
        /// </summary>
        private int numOfBots;

        public bool start = true;

        #endregion

        #region ScreenMethods

        //used for when you start a two player game
        public GamePlayScreen(List<int> players, int numOfPlayers) : base(TransitionType.wipe, 1280, 720, "game") {
            this.TransState = TransitionState.In;
            this.players = players;

            // numOfPlayers becomes the number of slots not marked -1; for example entries 0, -1,
            // 1, -1 give 2.
            int count = 0;
            for( int i = 0; i < players.Count(); i++ )
            {
                if( players.ElementAt( i ) != -1 ) count++;
            }

            this.numOfPlayers = count;
            // Capacity for four mages, one per controller slot.
            mages = new List<Mage>(4);
        }

        //used for when you start a single player game
        public GamePlayScreen(SinglePlayerDifficulty diff, int numOfBots) : base(TransitionType.wipe, 1280, 720, "game")
        {
            this.TransState = TransitionState.In;
            difficulty = diff;
            // players and teams stay null in this mode.
            singlePlayer = true;
            SinglePlayer = true;
            this.numOfBots = numOfBots;
            mages = new List<Mage>(4);
        }
        //battle royale mode
        public GamePlayScreen(List<int> teams)
            : base(TransitionType.wipe, 1280, 720, "game")
        {
            this.TransState = TransitionState.In;
            this.teams = teams;

            int count = 0;
            for (int i = 0; i < teams.Count(); i++)
            {
                if (teams.ElementAt(i) != -1) count++;
            }

            this.numOfPlayers = count;
            mages = new List<Mage>(4);
        }

        public GamePlayScreen(Tutorial tut) : base(TransitionType.wipe, 1280, 720, "game")
        {
            TransState = TransitionState.In;
            numOfPlayers = 1;
            tutorial = true;
            this.tut = tut;
            mages = new List<Mage>(numOfPlayers);
            // All four slots are marked empty, so in LoadContent only the controlling player's
            // slot gets a mage.
            players = new List<int>();
            for( int i = 0; i < 4; i++ )
            {
                players.Add( -1 );
            }
        }

        //load the textures and other stuff
        public void LoadContent()
        {
            // The static countdown is reset so each loaded match starts again from 150.
            countDownTimer = 150;
            rand = new Random(); 
            soundFX.menuMusicStop();
            soundFX.playRandomBattleMusic();
            int botCount = 0;
            // Falls back to the game-wide ContentManager when none has been set.
            if (content == null)
                content = GameStateManager.content;
            entityManager = new EntityManager();
            bgTexture = TextureLoader.BgTexture;
            //this is to get the locations of the players on the screen
            Vector2 location = Vector2.Zero;
            if (teams == null)
            {
                for (int i = 0; i < 4; i++ )
                {
                    // Slots map to corners of the screen: 0 top left (200,200), 1 top right
                    // (1130,200), 2 bottom left (200,570), 3 bottom right (1130,570); in the
                    // tutorial the mage goes top left whatever its slot.
                    if (i == 0 || tutorial) location = new Vector2(200, 200); 
                    else if (i == 1) location = new Vector2(1130, 200);
                    else if (i == 2) location = new Vector2(200, 570);
                    else if (i == 3) location = new Vector2(1130, 570);

                    Mage temp = null;
                    // In single player every slot except the controlling player's becomes a bot
                    // until numOfBots is reached; for example, with 2 bots and the player in slot
                    // 0, slots 1 and 2 get bots and slot 3 stays empty. Bots go straight into the
                    // entity lists and are not kept in mages, so this class draws no HUD for them.
                    if (singlePlayer && i != (int)GameStateManager.controllingPlayer)
                    {
                        if (botCount < numOfBots)
                        {
                            MageBot m = new MageBot(location, (PlayerIndex)i, difficulty);
                            m.LoadContent();
                            m.EntityManager = entityManager;
                            EntityManager.Entities.Add(m);
                            EntityManager.Mages.Add(m);
                            botCount++;
                        }
                    }
                    else if (singlePlayer || players.ElementAt(i) != -1 || i == (int)GameStateManager.controllingPlayer)
                    {
                        // Reached for the controlling player's slot and for filled slots in
                        // versus; singlePlayer is tested first, so the null players list is never
                        // read in single-player mode.
                        temp = new Mage(location, (PlayerIndex)i);
                    }
                    if (temp != null)
                    {
                        mages.Add(temp);
                        if (tutorial)
                        {
                            // Flags the controlling player's mage for the tutorial; with every
                            // slot empty, that is the only mage.
                            foreach(Mage m in mages )
                            {
                                if (m.Index == GameStateManager.controllingPlayer) m.tutorial = true;
                            }
                        }
                        // Each mage is loaded, added to the entity and mage lists and given the
                        // manager before the first Update.
                        mages.Last().LoadContent();
                        EntityManager.Entities.Add(mages.Last());
                        EntityManager.Mages.Add(mages.Last());
                        mages.Last().EntityManager = entityManager;
                    }
                }
            }
            //Battle Royale Mode
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    if (i == 0) location = new Vector2(200, 200);
                    if (i == 1) location = new Vector2(1130, 200);
                    if (i == 2) location = new Vector2(200, 570);
                    if (i == 3) location = new Vector2(1130, 570);
                    Mage temp = null;
                    // The mage receives its team number and slot index; slots holding -1 get no
                    // mage.
                    if (teams.ElementAt(i) != -1)
                        temp = new Mage(location, (PlayerIndex)i, teams.ElementAt(i),i);
                    if (temp != null)
                    {
                        mages.Add(temp);
                        mages.Last().LoadContent();
                        EntityManager.Entities.Add(mages.Last());
                        EntityManager.Mages.Add(mages.Last());
                        mages.Last().EntityManager = entityManager;                        
                    }
                }
            }
            // staticMage is set only when at least one mage spawned.
            if(mages.Count>0)
            staticMage = mages.First();
        }

        public override void Update(GameTime gameTime)
        {
            transition();
            // Once the wipe has finished, an unpaused screen becomes active again on every frame.
            if (TransProgress >= 1f && !paused) IsActive = true;

            input.Update();

            // Start is ignored until updateCount reaches 26, and that count rises only after the
            // countdown ends.
            if (updateCount > 25)
            {
                bool notAlreadyPlaying = false;
                // The first pad found holding Start becomes the controlling player; in the
                // tutorial Start never pauses here.
                for (int i = 0; i < 4; i++)
                {
                    GamePadState temp = GamePad.GetState((PlayerIndex)i);
                    if (temp.IsButtonDown(Buttons.Start) && !tutorial)
                    {
                        notAlreadyPlaying = true;
                        GameStateManager.controllingPlayer = (PlayerIndex)i;
                        break;
                    }
                }

                // Toggling needs an active screen; pausing also deactivates the tutorial boxes and
                // unpausing reactivates them, and vibration is cleared on every pad either way.
                if (notAlreadyPlaying && IsActive)
                {
                    soundFX.pauseBattleMusic();
                    for (int i = 0; i < 4; i++)
                    {
                        GamePad.SetVibration((PlayerIndex)i, 0, 0);
                    }
                    if (!paused)
                    {
                        paused = true;
                        if (tut != null) tut.isActive = false;
                    }
                    else
                    {
                        paused = false;
                        if (tut != null) tut.isActive = true;
                    }
                }
            }

            if (teams == null)
            {
                if (!tutorial)
                {
                    // Without a tracked single player, the match ends when at most one mage is
                    // left; with one, it also ends when that mage dies.
                    if (WinScreen.singlePlayer == null)
                    {
                        if (EntityManager.Mages.Count() <= 1)
                        {
                            // delay adds each frame's elapsed milliseconds until it passes 3000,
                            // and the next check then sets gameOver; at 16 ms per frame that takes
                            // 188 additions (3008 ms), so the ending comes about three seconds
                            // after the deciding kill.
                            if (delay > 3000)
                            {
                                gameOver = true;
                            }
                            else
                            {
                                delay += gameTime.ElapsedGameTime.Milliseconds;
                            }
                        }
                    }
                    else
                    {
                        if (!(WinScreen.singlePlayer.isAlive && EntityManager.Mages.Count() > 1))
                        {
                            if (delay > 3000)
                            {
                                gameOver = true;
                            }
                            else
                            {
                                delay += gameTime.ElapsedGameTime.Milliseconds;
                            }
                        }
                    }
                }
            }
            else
            {
                // Finds the first two different team numbers among the mages still in the list; if
                // no second team appears, one team or nobody is left. For example, teams 1, 1, 2
                // stop the scan with team2 = 2.
                int team1 = -1, team2 = -1;
                foreach(Mage m in EntityManager.Mages )
                {
                    if (team1 == -1) team1 = m.teamNum;
                    else if (team1 != m.teamNum)
                    {
                        team2 = m.teamNum;
                        break;
                    }
                }
                if (team2 == -1)
                {
                    if (delay > 3000)
                    {
                        gameOver = true;
                    }
                    else
                    {
                        delay += gameTime.ElapsedGameTime.Milliseconds;
                    }
                }
            }
            

            if (IsActive)
            {
                // Acts only on the frame where paused turns true: the screen deactivates, sounds
                // pause, each mage's pause value is zeroed and its hit count logged, and the pause
                // menu opens before any entity updates.
                if (paused && !wasPaused)
                {
                    IsActive = false;
                    GameStateManager.pauseAllSounds();
                    foreach (Entity e in EntityManager.Entities)
                    {
                        if (e.Type == EntityType.Mage)
                        {
                            ((Mage)e).pause = 0;
                            Console.WriteLine("Mage: " + ((Mage)e).Index + " made: " + ((Mage)e).spellHits + " hits");
                        }
                    }
                    GameStateManager.ActivateMenu(this, new ActionArgs("pause"));
                    return;
                }

                // Fires once per match: the screen wipes out, the win or team-win menu opens,
                // sounds pause, the end music starts and all vibration stops.
                if (gameOver && !wasGameOver)
                {
                    IsActive = false;
                    wasGameOver = true;
                    TransState = TransitionState.Out;
                    if(teams == null)
                        GameStateManager.ActivateMenu(this, new ActionArgs("win"));
                    else
                        GameStateManager.ActivateMenu(this, new ActionArgs("teamWin"));
                    GameStateManager.pauseAllSounds();
                    soundFX.endMusicPlay();
                    for (int i = 0; i < 4; i++)
                    {
                        GamePad.SetVibration((PlayerIndex)i, 0, 0);
                    }
                    return;
                }

                bool over = false;
                int e2 = 0;
                // Entities stay frozen until the countdown reaches 0; starting from 150 and
                // dropping once per Update, it first reads 0 on the 151st Update.
                if( countDownTimer <= 0 )
                {
                    // The loop walks the list by index because dead entities are removed during
                    // it. The removal shifts the list, so the index steps back to reach the
                    // entity after a removed one.
                    while (!over && EntityManager.Entities.Count != 0)
                    {
                        // MageBots are skipped for HandleInput and only receive Update.
                        if (!(EntityManager.Entities.ElementAt(e2) is MageBot)) EntityManager.Entities.ElementAt(e2).HandleInput(input, gameTime);
                        EntityManager.Entities.ElementAt(e2).Update(gameTime, EntityManager.Entities);
                        if (!EntityManager.Entities.ElementAt(e2).isAlive)
                        {
                            // A dead mage has its vibration stopped and is removed from every
                            // other mage's shockedMages and from the mage list before it leaves
                            // the entity list.
                            if (EntityManager.Entities.ElementAt(e2).Type == EntityType.Mage)
                            {
                                Mage m1 = (Mage)EntityManager.Entities.ElementAt(e2);
                                GamePad.SetVibration(m1.Index, 0, 0);
                                foreach(Mage m in EntityManager.Mages )
                                {
                                    if (m.shockedMages.Contains(m1)) m.shockedMages.Remove(m1);
                                }
                                EntityManager.Mages.Remove(m1);
                                
                            }
                            EntityManager.Entities.Remove(EntityManager.Entities.ElementAt(e2));
                            // The next entity has moved into slot e2, so it is updated next.
                            e2--;
                        }

                        // Trace: with three entities and the one at index 1 dying, e2 goes 0, then
                        // 1, drops to 0, rises to 1 to update the former third entity, and stops
                        // at 2, which equals Count.
                        e2++;
                        if (e2 >= EntityManager.Entities.Count)
                        {
                            over = true;
                        }
                    }//End entity update loop

                    // These edge flags and updateCount change only after the countdown and only
                    // while the screen is active.
                    wasPaused = paused;
                    wasGameOver = gameOver;
                    updateCount++;
                }//End count down timer

            }//End of "if (isActive)" 
            // Decremented on every Update, even while the screen is inactive, so it keeps falling
            // below 0; only the early returns above skip it.
            countDownTimer--;
        }

        private void transition()
        {
            // Moves TransProgress by TransRate per call: when fading in, it rises to 1 and then
            // activates the screen unless the game is paused or over; when fading out, it falls to
            // 0 and then deactivates the screen.
            switch (TransState)
            {
                case TransitionState.In:
                    if (TransProgress >= 1f && !paused && !gameOver)
                    {
                        IsActive = true;
                    }
                    else
                        TransProgress += TransRate;
                    break;
                case TransitionState.Out:
                    if (TransProgress <= 0f)
                    {
                        IsActive = false;
                    }
                    else
                        TransProgress -= TransRate;
                    break;
            }//End of switch statement
        }
        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            // Drawing needs IsActive, which transition sets only once the wipe in has finished.
            if (IsActive)
            {
                sb.Begin();
                sb.Draw(bgTexture, Vector2.Zero, Color.White);
                // Layering follows call order: background, decals, entities, then the HUDs of
                // mages still alive in this screen's own list.
                foreach(decal d in EntityManager.decals)
                {
                    d.Draw(gameTime, sb);
                }
                foreach (Entity e in EntityManager.Entities)
                {
                    e.Draw(gameTime, sb);
                }
                foreach (Mage m in mages)
                {
                    if (m.isAlive)
                    {
                        m.drawHUD(gameTime, sb);
                    }
                }
                // The bounds are exclusive: 149 to 101 shows Ready, 99 to 51 Set and 49 to 1
                // Brawl, while 150, 100, 50 and values of 0 or below show nothing.
                if (countDownTimer < 150 && countDownTimer > 100)
                {
                    // Each word is drawn twice, first as a 75% black shadow 3 px down and to the
                    // right, then in crimson; X is 42.5% of the width minus the character count,
                    // so a width of 1280 gives 1280 × 0.425 − 8 = 536 for Ready....
                    sb.DrawString(GameStateManager.brawlFont, "Ready...", new Vector2(GameStateManager.width * 0.425f - "Ready...".Length + 3, GameStateManager.height * 0.15f + 3), new Color(0, 0, 0, 0.75f));//black shadow
                    sb.DrawString(GameStateManager.brawlFont, "Ready...", new Vector2(GameStateManager.width * 0.425f - "Ready...".Length, GameStateManager.height * 0.15f), Color.Crimson);
                }
                else if (countDownTimer < 100 && countDownTimer > 50)
                {
                    sb.DrawString(GameStateManager.brawlFont, "Set...", new Vector2(GameStateManager.width * 0.425f - "Set...".Length + 3, GameStateManager.height * 0.15f + 3), new Color(0, 0, 0, 0.75f));//black shadow
                    sb.DrawString(GameStateManager.brawlFont, "Set...", new Vector2(GameStateManager.width * 0.425f - "Set...".Length, GameStateManager.height * 0.15f), Color.Crimson);
                }
                else if (countDownTimer < 50 && countDownTimer > 0)
                {
                    sb.DrawString(GameStateManager.brawlFont, "Brawl!!!", new Vector2(GameStateManager.width * 0.425f - "Brawl!!!".Length + 3, GameStateManager.height * 0.15f + 3), new Color(0, 0, 0, 0.75f));//black shadow
                    sb.DrawString(GameStateManager.brawlFont, "Brawl!!!", new Vector2(GameStateManager.width * 0.425f - "Brawl!!!".Length, GameStateManager.height * 0.15f), Color.Crimson);
                }
                sb.End();
            }
        }
        #endregion
    }

    /// <summary>
    /// Image entity that does not move; its Update only defers to the base class.
    /// </summary>
    class decal:Entity
    {
        private Texture2D texture;
        private float scale;
        private float angle;
        public decal(Texture2D texture, Vector2 position, float scale):base( EntityType.Decal )
        {
            this.Position = position;
            this.texture = texture;
            this.scale = scale;
            // NextDouble lies in [0, 1), so the angle falls in [0, 2π) radians.
            this.angle = (float)(rand.NextDouble() * Math.PI * 2);
        }

        public decal( Texture2D texture, Vector2 position, float scale, float angle )
            : base( EntityType.Decal )
        {
            this.Position = position;
            this.texture = texture;
            this.scale = scale;
            this.angle = angle;
        }

        public override void Update( GameTime gameTime, List<Entity> entities )
        {

            base.Update( gameTime, entities );
        }

        public override void Draw( GameTime gameTime, SpriteBatch sb )
        {
            // The origin is the texture centre, so Position marks the centre of the decal.
            sb.Draw( texture, Position, null, Color.White, angle, new Vector2( texture.Width, texture.Height ) / 2f, scale, SpriteEffects.None, 0 );
        }
    }//EndClass decal
}//End namespace ArcaneBrawlers.gameClasses
