/*
 * Shows a loading screen with a falling, spinning logo while a background thread loads textures
 * and sounds, then creates the title screen and closes itself. The thread and the screen share
 * static fields. The first Update starts the thread, which sets doneLoading when it finishes.
 * Update moves on only once that flag is set and either a gamepad A press is seen or more than
 * waitTime seconds have passed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Threading;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.menuClasses
{
    class gameLoadingScreen : gameScreen
    {
        private static Texture2D backGround;
        private static Texture2D spinner;
        /// <summary>
        /// The constructor replaces this thread with a new one before it can start.
        /// </summary>
        private Thread loadingThread = new Thread(loadTextures);
        private int i = 0;
        private int spinnerX, spinnerY;
        private float fall;
        private float g;

        private static float spinnerAngle = 0f;
        private static ContentManager content;
        private static GameStateManager gman;
        private static bool doneLoading;
        private static bool createdTitleScreen;

        private double elapsed = 0;

        //timeout number
        private int waitTime = 11;

        /// <summary>
        /// Holds the most recently built screen; Update transitions and closes that instance rather
        /// than this.
        /// </summary>
        private static gameLoadingScreen This;

        public gameLoadingScreen(ContentManager c, GameStateManager ganeStateManager)
            : base(TransitionType.fade, 1280, 720, "loading")
        {
            this.TransState = TransitionState.In;
            spinnerX = 600;
            spinnerY = 50;
            fall = 0;
            g = 0.1f;
            gman = ganeStateManager;

            content = c;
            doneLoading = false;

            loadingThread = new Thread(loadTextures);

            spinner = content.Load<Texture2D>("logoBase");
            backGround = content.Load<Texture2D>("creditsScreen");
            This = this;
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (IsAlive(loadingThread) == false && !doneLoading)
            {
                loadingThread.Start();
            }

            bool pressedA = false;
            for (int i = 0; i < 4; ++i)
            {
                GamePadState gps = GamePad.GetState((PlayerIndex)i);
                if (gps.Buttons.A == ButtonState.Pressed)
                    pressedA = true;
            }

            if((pressedA || elapsed > waitTime) && doneLoading)
            {
                //move on to title screen after waitTime seconds
                if (createdTitleScreen == false)
                {
                    // createdTitleScreen is static and stays set across instances, so the title is
                    // created at most once per run even if this branch runs again.
                    gman.CreateTitle();
                    createdTitleScreen = true;
                }
                This.TransState = TransitionState.Out;
                This.Close(This, new ActionArgs("loading"));
                This.IsActive = false;
            }

            // The logo drifts one pixel right per update. It falls under a gravity step of g while
            // it is above a height limit that drops as x passes set points. When no branch
            // applies, fall resets, so each drop starts from rest.
            spinnerX++;
            spinnerAngle += .028f;
            if (spinnerY < 225)
            {
                // Because fall is truncated to int, the logo moves 0 pixels per update until fall
                // reaches 1, about ten updates at g = 0.1.
                fall += g;
                spinnerY += (int)fall;
            }
            else if (spinnerY < 365 && spinnerX > 705)
            {
                fall += g;
                spinnerY += (int)fall;
            }
            else if (spinnerY < 470 && spinnerX > 787)
            {
                fall += g;
                spinnerY += (int)fall;
            }
            else if (spinnerY < 510 && spinnerX > 920)
            {
                fall += g;
                spinnerY += (int)fall;
            }
            else if (spinnerY < 590 && spinnerX > 970)
            {
                fall += g;
                spinnerY += (int)fall;
            }
            else if (spinnerY < 620 && spinnerX > 1180)
            {
                fall += g;
                spinnerY += (int)fall;
            }
            else
                fall = 0;
            // Past x 1380, the logo restarts above the screen at x 600 and falls again.
            if (spinnerX > 1380)
            {
                spinnerX = 600;
                spinnerY = -100;
            }

            elapsed += gameTime.ElapsedGameTime.TotalSeconds;
            base.Update(gameTime);
        }

        private bool IsAlive(Thread t)
        {
            // Returns false only on the first call and true afterwards, whatever the thread's
            // state, so Start runs once.
            if (i == 0)
            {
                i = 1;
                return false;
            }
            else
            {
                return true;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            sb.Begin();
            sb.Draw(backGround, new Rectangle(0, 0, width, height), Color.White);
            sb.Draw(spinner
            
                , new Vector2(spinnerX, spinnerY), null, Color.White, spinnerAngle
                , new Vector2(spinner.Width, spinner.Height) / 2f, 0.1f, 0, 0);

            sb.End();
            base.Draw(gameTime, sb);
        }

        /// <summary>
        /// Runs on the worker thread; setting doneLoading last lets Update proceed only after all
        /// content has loaded.
        /// </summary>
        private static void loadTextures()
        {
            TextureLoader.reset(content);
            TextureLoader.LoadContent();
            newSoundFX.LoadContent(content);
            doneLoading = true;
        }
    }


}
