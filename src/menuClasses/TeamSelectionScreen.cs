/*
 * A menu screen where up to four gamepads each choose red, blue or neutral, slid on and off by the
 * base wipe transition. Each update passes pad state to the four selection items, then scans pads
 * One to Four. B on any pad returns to the game mode menu. Start turns the choices into the teams
 * list (0 red, 1 blue, -1 neutral) and moves on to the game only when red and blue each have at
 * least one player. After that, Start is ignored until reset clears the list and sets every item
 * back to neutral.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.gameClasses;
#endregion

namespace ArcaneBrawlers.menuClasses
{
    public class TeamSelectionScreen : gameScreen
    {
        #region "Fields"
        Team redTeam, blueTeam;
        TeamSelectionItem one, two, three, four;
        int width, height;

        Texture2D background;
        SpriteFont font;
        SpriteFont buttonFont;

        /// <summary>
        /// Filled by setTeams with one entry per slot, in the order of pads One to Four.
        /// </summary>
        public List<int> teams;
        /// <summary>
        /// Filled through addItem and drawn in Draw with the transition offset.
        /// </summary>
        List<menuItem> items = new List<menuItem>();
        /// <summary>
        /// Set once a valid split is found; while true, Start no longer calls setTeams.
        /// </summary>
        Boolean teamsSet = false;

        #endregion
        #region "Constructor"

        /// <summary>
        /// Starts in the In state, so the screen wipes on as the base Update advances the progress;
        /// the four items are given the distinct values .4 to .7.
        /// </summary>
        public TeamSelectionScreen(Texture2D background, SpriteFont font)
            : base(TransitionType.wipe,1280,720,"teamSelection")
        {
            TransState = TransitionState.In;
            this.background = background;
            this.font = font;
            buttonFont = GameStateManager.buttonFont;
            teams = new List<int>();
            one = new TeamSelectionItem(.4f);
            two = new TeamSelectionItem(.5f);
            three = new TeamSelectionItem(.6f);
            four = new TeamSelectionItem(.7f);
        }

        #endregion
        /// <summary>
        /// Assigns a new list rather than clearing the old one, so any reference to the earlier
        /// teams list keeps its old values.
        /// </summary>
        public void reset()
        {
            teams = new List<int>();
            teamsSet = false;
            one.selection = teamChoice.Nuetral;
            two.selection = teamChoice.Nuetral;
            three.selection = teamChoice.Nuetral;
            four.selection = teamChoice.Nuetral;
        }

        public void addItem(menuItem item)
        {
            items.Add(item);
        }

        public override void Update(GameTime gameTime)
        {
            // The base update advances the transition before any input is read.
            base.Update(gameTime);

            GamePadState currentState0 = GamePad.GetState(PlayerIndex.One);
            one.Update(currentState0);
            GamePadState currentState1 = GamePad.GetState(PlayerIndex.Two);
            two.Update(currentState1);
            GamePadState currentState2 = GamePad.GetState(PlayerIndex.Three);
            three.Update(currentState2);
            GamePadState currentState3 = GamePad.GetState(PlayerIndex.Four);
            four.Update(currentState3);

        
            // The cast maps 0 to 3 onto PlayerIndex One to Four. B is tested before Start on each
            // pad and lower pads go first, so pad One holding B wins over pad Two pressing Start
            // in the same frame.
            for (int i = 0; i < 4; i++)
            {
                GamePadState current = GamePad.GetState((PlayerIndex)i);
                if (current.IsButtonDown(Buttons.B))
                {
                    // Activates the target menu and starts this screen's Out transition; the
                    // return stops any further pads being checked this frame.
                    GameStateManager.ActivateMenu(this, new ActionArgs("gamemode"));
                    this.Close(this, new ActionArgs("teamSelection"));
                    return;
                }
                else if (current.IsButtonDown(Buttons.Start) && !teamsSet)
                {
                    // If the split is invalid, teamsSet stays false and Start is tried again on
                    // any later frame it is held.
                    setTeams();
                    if(teamsSet)
                    {
                        GameStateManager.ActivateMenu(this, new ActionArgs("game"));
                        this.Close(this, new ActionArgs("teamSelection"));
                        return;
                    }

                }

            }
        }

        /// <summary>
        /// Called by update to determine valid team selections 
        /// after see what peeps hadp chosen.
        /// </summary>
        public void setTeams()
        {
            int redCount = 0;
            int blueCount = 0;

            // Each of the four items adds exactly one entry. For example, Red, Neutral, Blue, Red
            // gives [0, -1, 1, 0] with redCount 2 and blueCount 1, so teamsSet becomes true.
            teams.Clear();
            if (one.selection == teamChoice.Red)
            {
                teams.Add(0);
                redCount++;
            }
            else if (one.selection == teamChoice.Blue)
            {
                teams.Add(1);
                blueCount++;
            }
            else
            {
                teams.Add(-1);
            }

            if (two.selection == teamChoice.Red)
            {
                teams.Add(0);
                redCount++;
            }
            else if (two.selection == teamChoice.Blue)
            {

                teams.Add(1);
                blueCount++;
            }
            else
            {
                teams.Add(-1);
            }

            if (three.selection == teamChoice.Red)
            {
                teams.Add(0);
                redCount++;
            }
            else if (three.selection == teamChoice.Blue)
            {
                teams.Add(1);
                blueCount++;
            }
            else
            {
                teams.Add(-1);
            }

            if (four.selection == teamChoice.Red)
            {
                teams.Add(0);
                redCount++;
            }
            else if (four.selection == teamChoice.Blue)
            {
                teams.Add(1);
                blueCount++;
            }
            else
            {
                teams.Add(-1);
            }

            // Needs at least one red and one blue player; all neutral or a single colour leaves
            // teamsSet as it was.
            if (blueCount != 0 && redCount != 0)
                teamsSet = true;
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            base.Draw(gameTime, sb);
            Vector2 drawOffset = Vector2.Zero;
            // In moves the offset from -height at progress 0 to 0 at progress 1, sliding down from
            // above. Out moves it from 0 at progress 1 to +height at 0, sliding off the bottom.
            // With height 720 and progress .5 while In, the offset is -360.
            switch (TransState)
            {
                case TransitionState.In:
                    drawOffset.Y = TransProgress * GameStateManager.height - GameStateManager.height;
                    break;
                case TransitionState.Out:
                    drawOffset.Y = -(TransProgress * GameStateManager.height) + GameStateManager.height;
                    break;
            }
            sb.Begin();
            sb.Draw(background, Vector2.Zero + drawOffset, Color.White);

            foreach (menuItem m in items)
            {
                m.draw(sb, TransProgress, 1280,720, drawOffset.Y);
            }
            // Labels are placed at fractions of a fixed 1280x720 size; for example, (.8, .8) lands
            // at (1024, 576) before the offset is added.
            sb.DrawString(font, "Play ", new Vector2(.8f, .8f) * new Vector2(1280, 720) + drawOffset, Color.Black);
            sb.DrawString(buttonFont, "%", new Vector2(.9f, .8f) * new Vector2(1280, 720) + drawOffset, Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);


            sb.DrawString(font, "Back ", new Vector2(.8f, .9f) * new Vector2(1280, 720) + drawOffset, Color.Black);
            sb.DrawString(buttonFont, ")", new Vector2(.9f, .9f) * new Vector2(1280, 720) + drawOffset, Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);

            one.Draw(sb, drawOffset);
            two.Draw(sb, drawOffset);
            three.Draw(sb, drawOffset);
            four.Draw(sb, drawOffset);

            sb.End();
        }
    }

}
