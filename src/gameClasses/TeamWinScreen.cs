/*
 * End-of-match screen for team games that fades in, names the winning team from the mages still
 * alive, and sends players to a rematch or the main menu. Update advances the fade first. On an
 * update where the screen has just become active, it resets particles and works out the winner,
 * then polls all four pads through the shared InputState. Start returns to the game and Back goes
 * to the main menu with that pad in control; both stop the end music before leaving.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.gameClasses
{
    public class TeamWinScreen : MenuScreen
    {
        bool wasActive;
        List<Mage> mages;
        List<int> spellHits;
        List<int> timesHit;
        Texture2D bgTexture;
        TextureLoader TextureLoader;
        InputState input;
        public int NumOfMages;
        SpriteFont font;
        ContentManager content;

        bool noSurvivors = false;

        SpriteFont winnerFont;
        string winner;
        List<int> teams;

        public TeamWinScreen(List<int> teams, List<Mage> mages, InputState input, ContentManager content)
            : base(TextureLoader.WinBGTexture, (TransitionType.fade), 1280, 720, "teamWin", "game")
        {
            this.mages = mages;
            this.TextureLoader = TextureLoader;

            // At 0.025 per update, a full fade from 0 to 1 takes 40 updates.
            this.TransRate = 0.025f;
            this.input = input;
            
            this.content = content;

            this.teams = teams;
        }

        public override void LoadContent()
        {
            bgTexture = TextureLoader.WinBGTexture;
            winnerFont = content.Load<SpriteFont>("winnerFont");

            font = content.Load<SpriteFont>("arial");
        }

        /// <summary>
        /// Each living mage overwrites winner, so with survivors on both teams the last living one
        /// in the list decides. Team 0 is Red and any other number is Blue.
        /// </summary>
        public void getStats()
        {
            foreach (Mage m in mages)
            {
                if (m.isAlive)
                {
                    if (m.teamNum == 0)
                        winner = "Team Red";
                    else
                        winner = "Team Blue";
                }
            }

            // If no mage set winner, noSurvivors makes Draw show that everyone died.
            if (winner == null)
                noSurvivors = true;

        }


        private void transition()
        {
            switch (TransState)
            {
                case (TransitionState.In):
                    // In moves up by TransRate until it reaches 1, then marks the screen active;
                    // Out moves down until it reaches 0, then marks it inactive.
                    if (TransProgress >= 1)
                    {
                        IsActive = true;
                    }
                    else
                        TransProgress += TransRate;
                    break;
                case (TransitionState.Out):
                    if (TransProgress <= 0)
                    {
                        IsActive = false;
                    }
                    else
                        TransProgress -= TransRate;
                    break;
            }

        }

        public override void Update(GameTime gameTime)
        {
            transition();

            if (TransProgress >= 1)
            {
                IsActive = true;

            }

            if (IsActive)
            {
                // wasActive holds IsActive as stored at the end of the previous update, so this
                // runs when the screen has just become active.
                if (!wasActive)
                {
                    particleManager.reset();
                    getStats();
                }

                input.Update();

                for (int i = 0; i < input.CurrentGamePadStates.Length; i++)
                {
                    GamePadState cgps = input.CurrentGamePadStates[i];

                    // Buttons are checked as held, not as new presses. The first pad in index
                    // order holding Start or Back decides, and return skips the rest of the
                    // update.
                    if (cgps.Buttons.Start == ButtonState.Pressed)
                    {
                        IsActive = false;
                        GameStateManager.ActivateMenu(this, new ActionArgs("game")); //back to the game
                        soundFX.endMusicStop();
                        soundFX.menuMusicStop();
                        return;
                    }
                    if (cgps.Buttons.Back == ButtonState.Pressed)
                    {
                        IsActive = false;
                        GameStateManager.ActivateMenu(this, new ActionArgs("mainmenu"));
                        // The pad that pressed Back takes control of the main menu.
                        GameStateManager.controllingPlayer = (PlayerIndex)i;
                        soundFX.endMusicStop();
                        soundFX.menuMusicPlay();
                        return;
                    }

                }
            }

            wasActive = IsActive;

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            if (IsActive)
            {
                base.Draw(gameTime, sb);
                sb.Begin();

                sb.Draw(bgTexture, Vector2.Zero, Color.White);

                // Centered on (640, 180), measured as drawn.
                if (winner != null)
                    sb.DrawString(winnerFont, winner + " wins!!!", new Vector2(640 - winnerFont.MeasureString(winner + " wins!!!").X / 2, 180 - winnerFont.MeasureString(winner + " wins!!!").Y / 2), Color.Yellow);
                else if (noSurvivors)
                {
                    sb.DrawString(winnerFont, "Everyone died!", new Vector2(640 - winnerFont.MeasureString("Everyone died!").X / 2, 180 - winnerFont.MeasureString("Everyone died!").Y / 2), Color.Yellow);
                }

                // These text labels sit beside the button-font glyphs drawn below at fixed
                // positions and 0.75 scale.
                sb.DrawString(font, "Rematch", new Vector2(960 - font.MeasureString("Start: Rematch").X/2, 390 - font.MeasureString("Start: Rematch").Y/ 2), Color.Yellow);
                sb.DrawString(font, "Main Menu", new Vector2(960 - font.MeasureString("A: Main Menu").X/2, 470 - font.MeasureString("A: Main Menu").Y/ 2), Color.Yellow);
                sb.DrawString(GameStateManager.buttonFont, "%", new Vector2(815, 310), Color.White, 0, Vector2.Zero, 0.75f, SpriteEffects.None, 0);
                sb.DrawString(GameStateManager.buttonFont, "#", new Vector2(805, 390), Color.White, 0, Vector2.Zero, 0.75f, SpriteEffects.None, 0);

                sb.End();

            }
        }
    }
}
