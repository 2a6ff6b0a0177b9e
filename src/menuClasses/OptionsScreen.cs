/*
 * Options menu built on MenuScreen, where the left stick changes the selected setting. Sound
 * effect and music volume step by 10 within 0 to 100, and vibration toggles on or off. A new push
 * changes a value at once, and holding the stick repeats the volume step about every 21 updates.
 * Values are written back into the item text, and vibration on the first three controllers is
 * stopped every 21 updates, so the buzz from turning vibration on is short.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers.menuClasses
{
    public class OptionsScreen : MenuScreen
    {
        /// <summary>
        /// left and right are this update's stick reading past 0.75. wasLeft and wasRight hold the
        /// previous reading, which tells a new push from a hold.
        /// </summary>
        bool left, right, wasLeft, wasRight, first;
        /// <summary>
        /// count times held repeats and is shared by both volume items and both directions.
        /// </summary>
        int count;

        int vibCount;
        public OptionsScreen(Texture2D bg, TransitionType t, int w, int h, string title, string owner) : base(bg, t, w, h, title,owner)
        {
        }

        public override void Update(GameTime gameTime)
        {
            // The base runs first, so items[i].selected reflects this update's selection before
            // any value changes.
            base.Update(gameTime);
            GamePadState gs = GamePad.GetState(GameStateManager.controllingPlayer);

            right = gs.ThumbSticks.Left.X > .75f;
            left = gs.ThumbSticks.Left.X < -.75f;

            for (int i = 0; i < items.Count; i++){
                
                if(items[i].actionTitle == "SoundFX")
                {
                    if (items[i].selected)
                    {
                        // While right is held, the volume steps once count exceeds 20, and count
                        // restarts. A new push steps at once and zeroes count. At sfxVol 90 one
                        // push gives 100; later pushes do nothing, since a step needs a value
                        // below 100.
                        if (right && wasRight)
                        {
                            if (count > 20)
                            {
                                if (GameStateManager.sfxVol < 100)
                                {
                                    GameStateManager.sfxVol += 10;
                                    // The new volume reaches the audio engine before the EarthFix
                                    // cue plays, so the sample is heard at the new level.
                                    soundFX.update();
                                    soundFX.playCue("EarthFix");
                                }
                                count = 0;
                            }
                            count++;
                        }
                        else if (right && !wasRight)
                        {
                            if (GameStateManager.sfxVol < 100)
                            {
                                GameStateManager.sfxVol += 10;
                                soundFX.update();
                                soundFX.playCue("EarthFix");
                            }
                            count = 0;
                        }

                        if (left && wasLeft)
                        {
                            if (count > 20)
                            {
                                if (GameStateManager.sfxVol > 0)
                                {
                                    GameStateManager.sfxVol -= 10;
                                    soundFX.update();
                                    soundFX.playCue("EarthFix");
                                }
                                count = 0;
                            }
                            count++;
                        }
                        else if (left && !wasLeft)
                        {
                            if (GameStateManager.sfxVol > 0)
                            {
                                GameStateManager.sfxVol -= 10;
                                soundFX.update();
                                soundFX.playCue("EarthFix");
                            }
                            count = 0;
                        }

                    }
                    
                    // The text is refreshed whether or not the item is selected, so it always
                    // shows the current volume.
                    items[i].text = "" + GameStateManager.sfxVol;
                }

                else if(items[i].actionTitle == "MusicVol")
                {
                    // Uses the same stepping as the sound effects item, but with no test cue;
                    // Game1's per-frame soundFX.update applies the music volume.
                    if (items[i].selected)
                    {
                        if (right && wasRight)
                        {
                            if (count > 20)
                            {
                                if (GameStateManager.mVol < 100)
                                {
                                    GameStateManager.mVol += 10;
                                }
                                count = 0;
                            }
                            count++;
                        }
                        else if (right && !wasRight)
                        {
                            if (GameStateManager.mVol < 100)
                            {
                                GameStateManager.mVol += 10;
                            }
                            count = 0;
                        }

                        if (left && wasLeft)
                        {
                            if (count > 20)
                            {
                                if (GameStateManager.mVol > 0)
                                {
                                    GameStateManager.mVol -= 10;
                                }
                                count = 0;
                            }
                            count++;
                        }
                        else if (left && !wasLeft)
                        {
                            if (GameStateManager.mVol > 0)
                            {
                                GameStateManager.mVol -= 10;
                            }
                            count = 0;
                        }

                    }
                    
                    items[i].text = "" + GameStateManager.mVol;
                }
                else if (items[i].actionTitle == "ChangeVib")
                {
                    if (items[i].selected)
                    {
                        // Either direction toggles vibration, once per new push; holding the stick
                        // does not repeat the toggle.
                        if ((right && !wasRight) || (left && !wasLeft))
                        {
                            switchVib();
                        }
                        // Unlike the volume text, this text updates only while the item is
                        // selected.
                        if (GameStateManager.vibration)
                            items[i].text = "On";
                        else
                            items[i].text = "Off";
                    }
                }
            }
            wasRight = right;
            wasLeft = left;

            if (vibCount > 20)
            {
                // This runs on a fixed 21-update cycle, not from the moment of the toggle, so a
                // buzz can last anywhere up to that long.
                for(int i = 0; i < 3; i++)
                    GamePad.SetVibration((PlayerIndex)i, 0, 0);
                vibCount = 0;
            }
            vibCount++;
           
        }

        /// <summary>
        /// Turning vibration on also buzzes controllers one to three at full strength until Update
        /// stops them. Turning it off only clears the flag.
        /// </summary>
        public void switchVib()
        {
            
                if (!GameStateManager.vibration)
                {
                    GameStateManager.vibration = true;
                    for (int i = 0; i < 3; i++)
                        GamePad.SetVibration((PlayerIndex)i, 1, 1);
                }
                else

                    GameStateManager.vibration = false;


        }
    }
}
