/*
 * The end-of-match screen fades in, picks the result once it becomes active, draws the winner or a
 * no-winner message, and waits for any gamepad to choose a rematch (Start) or the main menu
 * (Back). One constructor serves matches with a list of mages, and the other serves a single
 * player against bots, stored in static fields. Update drives the fade through transition, then
 * resets particles and calls getStats on the first active frame. Draw renders only while the
 * screen is active.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace ArcaneBrawlers.gameClasses
{
    public class WinScreen : MenuScreen
    {
        private bool wasActive;
        private List<Mage> mages;
        private List<int> spellHits;
        private List<int> timesHit;
        private Texture2D bgTexture;
        private TextureLoader TextureLoader;
        private InputState input;
        public int NumOfMages;
        private SpriteFont font;
        private ContentManager content;
        private bool noSurvivors;
        /// <summary>
        /// Static, so it outlives this screen. Only the Back path resets it to null, and while it
        /// is set, getStats and the Start path treat the match as single-player, even on a screen
        /// made by the multiplayer constructor.
        /// </summary>
        public static Mage singlePlayer;
        public static int NumOfBots;
        private SpriteFont winnerFont;
        /// <summary>
        /// Stays null when nobody qualifies, which Draw turns into either the everyone-died or the
        /// game-over message.
        /// </summary>
        Mage winner;

        //define the necessary variables for the mage container to use
        public WinScreen(int numOfMages, List<Mage> mages, TextureLoader TextureLoader, InputState input, ContentManager content)
            : base(TextureLoader.WinBGTexture,
            TransitionType.fade, 1280, 720, "win", "game")
        {
            this.mages = mages;
            this.TextureLoader = TextureLoader;
            // At .025 per update, the fade needs about 40 updates to go from 0 to 1.
            TransRate = .025F;
            this.input = input;
            this.content = content;
            NumOfMages = numOfMages;
        }

        public WinScreen(Mage m, int numOfBots, TextureLoader TextureLoader, InputState input, ContentManager content)
            : base(TextureLoader.WinBGTexture,
            TransitionType.fade, 1280, 720, "win", "game")
        {
            singlePlayer = m;
            this.TextureLoader = TextureLoader;
            TransRate = .025F;
            this.input = input;
            this.content = content;
            NumOfBots = numOfBots;
        }

        //load overwrite
        public override void LoadContent()
        {
            //load in the resources stored in the TL class to use
            bgTexture = TextureLoader.WinBGTexture;
            winnerFont = content.Load<SpriteFont>("winnerFont");
            font = content.Load<SpriteFont>("arial");
        }

        public void getStats()
        {
            // In multiplayer, the last living mage in list order wins, and an empty or all-dead
            // list sets noSurvivors.
            if (singlePlayer == null)
            {
                foreach (Mage m in mages)
                {
                    if (m.isAlive)
                        winner = m;
                }
                if (winner == null)
                    noSurvivors = true;
            }
            else
            {
                // In single-player, only this mage can win, and a dead one leaves winner null,
                // shown as Game Over.
                if (singlePlayer.isAlive)
                    winner = singlePlayer;
            }
        }
        //simple transition using transrate for the transition out
        private void transition()
        {
            switch (TransState)
            {
                case TransitionState.In:
                    if (TransProgress >= 1F)
                    {
                        // Once fully faded in, the screen becomes active, and progress stops
                        // changing while the state stays In.
                        IsActive = true;
                    }
                    else
                    {
                        TransProgress += TransRate;
                    }
                    break;
                case TransitionState.Out:
                    if (TransProgress <= 0F)
                    {
                        IsActive = false;
                    }
                    else
                    {
                        TransProgress -= TransRate;
                    }
                    break;
            }
        }
        public override void Update(GameTime gameTime)
        {
            //display the win screen at 100% transition
            transition();

            if (TransProgress >= 1F)
            {
                IsActive = true;
            }
            //if the screen is active, look for input
            //pass the correct information to the game session menu state and be sure to destroy the active win screen
            if (IsActive == true)
            {
                // wasActive holds the previous update's IsActive, so this runs only on the update
                // where the screen first becomes active.
                if (wasActive == false)
                {
                    particleManager.reset();
                   
                    getStats();
                }

                input.Update();
                // Each pad slot is checked in index order, so any player can answer and the lowest
                // index wins ties. Within one pad, Start is checked before Back.
                for (int i = 0; i < input.CurrentGamePadStates.Length; i++)
                {
                    GamePadState gp = input.CurrentGamePadStates[i];
                    if (gp.Buttons.Start == ButtonState.Pressed)
                    {
                        IsActive = false;
                        if (singlePlayer == null)
                            GameStateManager.ActivateMenu(this, new ActionArgs(
                            "game"));
                        else
                        {
                            GameStateManager.ActivateMenu(this, new ActionArgs(
                            "spgame"));
                        }
                        soundFX.endMusicStop();
                        soundFX.menuMusicStop();
                        // Returning here skips updating wasActive and base.Update for this frame.
                        return;
                    }
                    if (gp.Buttons.Back == ButtonState.Pressed)
                    {
                        IsActive = false;
                        singlePlayer = null;
                        GameStateManager.ActivateMenu(this, new ActionArgs("mainmenu"));
                        // The pad that pressed Back becomes the controlling player for the menus,
                        // including the tutorial boxes' GamePad reads.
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
            if (IsActive == true)
            {
                base.Draw(gameTime, sb);
                
                // Headlines are centred on x 640 and y 180 by subtracting half their measured
                // size, so a string 300 pixels wide starts at x 490.
                sb.Begin();
                //draw the background texture
                sb.Draw(bgTexture, Vector2.Zero, Color.White);
                //display the winner in center screen on top of the overlay
                if (winner != null)
                    sb.DrawString(winnerFont, "Player " + winner.Index + " wins!!!",
                        new Vector2(1280 / 2 - winnerFont.MeasureString("Player " + winner.Index + " wins!!!").X / 2,
                        180 - winnerFont.MeasureString("Player " + winner.Index + " wins!!!").Y / 2), Color.Yellow);
                else
                {
                    // noSurvivors is only set in multiplayer, and the singlePlayer check keeps a
                    // single-player loss on Game Over.
                    if (noSurvivors && singlePlayer == null)
                        sb.DrawString(winnerFont, "Everyone died!",
                        new Vector2(1280 / 2 - winnerFont.MeasureString("Everyone died!").X / 2,
                        180 - winnerFont.MeasureString("Everyone died!").Y / 2), Color.Yellow);
                    else
                        sb.DrawString(winnerFont, "Game Over!",
                            new Vector2(1280 / 2 - winnerFont.MeasureString("Game Over!").X / 2,
                            180 - winnerFont.MeasureString("Game Over!").Y / 2), Color.Yellow);
                }

                // Labels are positioned from the size of longer prefixed strings, so "Rematch"
                // starts where "Start: Rematch" centred on x 960 would start. The button glyphs
                // are drawn separately.
                sb.DrawString(font, "Rematch",
                    new Vector2(960 - font.MeasureString("Start: Rematch").X / 2,
                    390 - font.MeasureString("Start: Rematch").Y / 2), Color.Yellow);
                sb.DrawString(font, "Main Menu",
                    new Vector2(960 - font.MeasureString("A: Main Menu").X / 2,
                    470 - font.MeasureString("A: Main Menu").Y / 2), Color.Yellow);

                // Button-font glyphs are drawn at fixed positions beside the two option labels, at
                // three-quarter scale.
                sb.DrawString(GameStateManager.buttonFont, "%", new Vector2(815, 310), Color.White, 0, Vector2.Zero, .75f, 0, 0);
                sb.DrawString(GameStateManager.buttonFont, "#", new Vector2(805, 390), Color.White, 0, Vector2.Zero, .75f, 0, 0);

                sb.End();
            }
        }

    }
}
