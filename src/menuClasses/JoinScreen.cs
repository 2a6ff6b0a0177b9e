/*
 * A join screen for up to four gamepads, each shown as a framed quadrant. While OnScreen, Update
 * polls every pad: A joins that slot once through join and marks it in the static players list.
 * Start moves to the game once at least two joins are counted, and B returns to the game mode
 * screen and clears all joins with reset. Holding Space on the keyboard also counts a join and
 * starts the game. Draw slides the background and all four frames vertically with the screen
 * transition.
 */
using ArcaneBrawlers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using System;
using System.Collections.Generic;

namespace ArcaneBrawlers.menuClasses
{
    public class JoinScreen : gameScreen
    {
        Texture2D background;
        int width, height;

        public List<Gamer> playersJoined;
        /// <summary>
        /// Static, so it is shared by every JoinScreen and rebuilt on each construction; slot i
        /// holds -1 while empty and 1 once pad i has joined.
        /// </summary>
        public static List<int> players;
        /// <summary>
        /// Counts joins from join() and from Space presses; Start needs it to be at least 2.
        /// </summary>
        public int players_joined = 0;
        joinFrame[] joinFrames;
        SpriteFont font;
        /// <summary>
        /// Per-slot latch, so holding A on a pad joins it only once until reset.
        /// </summary>
        bool[] joined;

        public JoinScreen(Texture2D Background, Texture2D corner, SpriteFont font, TransitionType t, int w, int h, string name)
            : base(t, w, h, name)
        {
            title = name;
            background = Background;
            // The background size is fixed at 1280x760; w and h only go to the base screen.
            width = 1280;
            height = 760;
            this.font = font;
            players_joined = 0;
            playersJoined = new List<Gamer>();
            players = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                players.Add(-1);
            }
            joinFrames = new joinFrame[4];
            joined = new bool[4];
            reset(corner, font);
        }

        private void reset(Texture2D corner, SpriteFont font)
        {
            joinFrames[0] = new joinFrame(PlayerIndex.One, corner, font);
            joinFrames[1] = new joinFrame(PlayerIndex.Two, corner, font);
            joinFrames[2] = new joinFrame(PlayerIndex.Three, corner, font);
            joinFrames[3] = new joinFrame(PlayerIndex.Four, corner, font);

            players.Clear();
            for (int i = 0; i < 4; i++)
            {
                players.Add(-1);
            }
        }

        /// <summary>
        /// Rebuilds the four frames from the first frame's corner texture and font, so joinFrames
        /// must already be filled, which the constructor ensures. It also zeroes the count and
        /// empties the slots and latches.
        /// </summary>
        public void reset()
        {
            Texture2D corner = joinFrames[0].corner;
            SpriteFont font = joinFrames[0].font;

            players_joined = 0;
            joinFrames[0] = new joinFrame(PlayerIndex.One, corner, font);
            joinFrames[1] = new joinFrame(PlayerIndex.Two, corner, font);
            joinFrames[2] = new joinFrame(PlayerIndex.Three, corner, font);
            joinFrames[3] = new joinFrame(PlayerIndex.Four, corner, font);

            players.Clear();
            for (int i = 0; i < 4; i++)
            {
                players.Add(-1);
            }

            for (int i = 0; i < 4; i++)
            {
                joined[i] = false;
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            switch (TransState)
            {
                case TransitionState.In:
                    break;
                case TransitionState.OffScreen:
                    break;
                case TransitionState.OnScreen:

                    // Check for joining players

                    KeyboardState ks = Keyboard.GetState();

                    // Each update with Space held adds one to the count, and the next block starts
                    // the game without the two-player check.
                    if (ks.IsKeyDown(Keys.Space))
                        players_joined++;

                    if (ks.IsKeyDown(Keys.Space))
                    {
                        GameStateManager.ActivateMenu(this, new ActionArgs("game"));
                        Close(this, new ActionArgs("join"));
                        soundFX.menuMusicStop();
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        // Loop index i maps to PlayerIndex One to Four for i from 0 to 3.
                        GamePadState g = GamePad.GetState((PlayerIndex)i);

                        // Once a Close has moved the screen to Out or OffScreen, the remaining
                        // pads are not handled.
                        if (TransState == TransitionState.Out || TransState == TransitionState.OffScreen)
                            return;

                        if (g.IsButtonDown(Buttons.A) && !joined[i])
                        {
                            join((PlayerIndex)i);
                            joined[i] = true;

                            // lookUpGamer returns null for a pad with no signed-in gamer, so
                            // playersJoined can hold null; slot i in players is then replaced by 1
                            // at the same index.
                            playersJoined.Add(lookUpGamer((PlayerIndex)i));
                            players.RemoveAt(i);
                            players.Insert(i, 1);
                        }
                        if (g.IsButtonDown(Buttons.Start))
                        {
                            // join adds one per pad, so two pads pressing A meet this.
                            if (players_joined >= 2)
                            {
                                GameStateManager.ActivateMenu(this, new ActionArgs("game"));
                                Close(this, new ActionArgs("join"));
                                soundFX.menuMusicStop();
                            }
                        }
                        if (g.IsButtonDown(Buttons.B))
                        {
                            GameStateManager.ActivateMenu(this, new ActionArgs("gamemode"));
                            Close(this, new ActionArgs("join"));
                            // Clears all joins so that returning to this screen starts empty.
                            reset();
                        }
                    }

                    break;
            }
        }

        public void join(PlayerIndex p)
        {
            for (int i = 0; i < 4; i++)
            {
                if (joinFrames[i].thisPlayer == p)
                {
                    // The default tag uses the enum name, e.g. "Player Two"; a signed-in gamer on
                    // that index replaces it with their Gamertag.
                    string gamerTag = "Player " + p;
                    Texture2D gamerIcon = null;

                    foreach (SignedInGamer s in Gamer.SignedInGamers)
                    {
                        if (s.PlayerIndex == p)
                        {
                            gamerTag = s.Gamertag;
                        }
                    }

                    // The icon stays null, so draw skips it. Writing through joinFrames[i] changes
                    // the stored struct itself, not a copy.
                    joinFrames[i].GamerIcon = gamerIcon;
                    joinFrames[i].gamerTag = gamerTag;
                    players_joined++;
                }
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            base.Draw(gameTime, sb);
            sb.Begin();

            Vector2 pos = Vector2.Zero;
            switch (TransState)
            {
                case TransitionState.In:
                    // With height 720, In at progress 0.5 puts the background at -360 and at
                    // progress 1 at 0. OffScreen parks it 200 below the bottom, and OnScreen keeps
                    // it at 0.
                    pos.Y = TransProgress * GameStateManager.height - GameStateManager.height;
                    break;
                case TransitionState.OffScreen:
                    pos.Y = GameStateManager.height + 200;
                    break;
                case TransitionState.Out:
                    pos.Y = -(TransProgress * GameStateManager.height) + GameStateManager.height;
                    break;
            }

            sb.Draw(background, new Rectangle(0, (int)pos.Y, width, height), new Color(Color.White, 255));

            foreach (joinFrame j in joinFrames)
                j.draw(sb, TransProgress, TransState);

            sb.End();
        }

        /// <summary>
        /// Finds specific gamer handle from player index
        /// </summary>
        private Gamer lookUpGamer(PlayerIndex index)
        {
            // The first signed-in gamer on that index is returned, or null if there is none.
            foreach (SignedInGamer s in Gamer.SignedInGamers)
            {
                if (s.PlayerIndex == index)
                {
                    return s;
                }
            }
            return null;
        }

        /// <summary>
        /// A value type: join changes fields through the array element, and reset replaces whole
        /// elements.
        /// </summary>
        public struct joinFrame
        {
            public Texture2D corner;
            public Texture2D GamerIcon;
            public string gamerTag;
            public PlayerIndex thisPlayer;
            public SpriteFont font;

            public joinFrame(PlayerIndex player, Texture2D corner, SpriteFont font)
            {
                this.corner = corner;
                thisPlayer = player;
                this.font = font;
                GamerIcon = null;
                gamerTag = "Press 'A' to Join";
            }

            public void draw(SpriteBatch sb, float TransProgress, TransitionState state)
            {
                // Uses the same vertical slide as the screen background, so the frames move with
                // it.
                Vector2 pos = Vector2.Zero;
                switch (state)
                {
                    case TransitionState.In:
                        pos.Y = TransProgress * GameStateManager.height - GameStateManager.height;
                        break;
                    case TransitionState.OffScreen:
                        // Parked below the screen with the background.
                        pos.Y = GameStateManager.height + 200;
                        break;
                    case TransitionState.Out:
                        pos.Y = -(TransProgress * GameStateManager.height) + GameStateManager.height;
                        break;
                }

                Vector2 offsetFromCorner = Vector2.Zero;

                switch (thisPlayer)
                {
                    case PlayerIndex.One:
                        offsetFromCorner = new Vector2(0.25f, 0.25f);
                        break;
                    case PlayerIndex.Two:
                        offsetFromCorner = new Vector2(0.75f, 0.25f);
                        break;
                    case PlayerIndex.Three:
                        offsetFromCorner = new Vector2(0.25f, 0.75f);
                        break;
                    case PlayerIndex.Four:
                        offsetFromCorner = new Vector2(0.75f, 0.75f);
                        break;
                }

                // Centre of the player's quadrant: Player Two with width 1280 and height 720 lands
                // at (960, 180).
                offsetFromCorner *= new Vector2(GameStateManager.width, GameStateManager.height);

                //Corners
                Vector2[] rectAdder = new Vector2[4];
                rectAdder[0] = new Vector2(0, 0);
                rectAdder[1] = new Vector2(400, 0);
                rectAdder[2] = new Vector2(400, 300);
                rectAdder[3] = new Vector2(0, 300);

                for (int i = 0; i < 4; i++)
                {
                    // Puts the corners of a 400x300 box centred on that point, clockwise from its
                    // top-left (centre minus 200, 150). Each sprite turns a further quarter turn
                    // about its own top-left, so one corner image fits all four corners.
                    sb.Draw(corner, new Vector2(offsetFromCorner.X + rectAdder[i].X - rectAdder[2].X / 2, offsetFromCorner.Y + rectAdder[i].Y - rectAdder[2].Y / 2) + pos, null, Color.White, i * (float)Math.PI / 2, Vector2.Zero, 1, SpriteEffects.None, 0);
                }

                if (GamerIcon != null)
                    sb.Draw(GamerIcon, offsetFromCorner + pos, null, Color.White, 0, new Vector2(GamerIcon.Width, GamerIcon.Height) / 2, 1, SpriteEffects.None, 1);

                // Rough centring at 7 pixels per character, placed 50 below centre, plus 25 more
                // to the left: the 17-character default text starts 144 pixels left of centre.
                Vector2 offset2 = new Vector2(-gamerTag.Length * 7, 50);

                sb.DrawString(font, gamerTag, offsetFromCorner + offset2 + pos - new Vector2(25,0), Color.Black);
                // The Play and Back hints sit at fixed spots in 1280x720 space, so every frame
                // draws them at the same place; the button glyphs use buttonFont at 0.3 scale.
                sb.DrawString(font, "Play ", new Vector2(0.45f, 0.8f) * new Vector2(1280, 720) + pos, Color.Black);
                sb.DrawString(GameStateManager.buttonFont, "%", new Vector2(0.55f, 0.8f) * new Vector2(1280, 720) + pos, Color.White, 0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
                sb.DrawString(font, "Back ", new Vector2(0.45f, 0.9f) * new Vector2(1280, 720) + pos, Color.Black);
                sb.DrawString(GameStateManager.buttonFont, ")", new Vector2(0.55f, 0.9f) * new Vector2(1280, 720) + pos, Color.White, 0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
            }
        }
    }
}
