/*
 * Menu screen that draws a background and a list of items and moves a selection through them. Each
 * Update first lets the base advance the transition, then handles each item in turn. During a
 * shrink transition it scales the item. While the screen is on screen it marks the selected item,
 * steps past items that cannot be selected, and reads input: A or Enter activates the item, B goes
 * back to the owner menu, and the left stick or arrow keys move the selection with wraparound.
 * Draw slides the background and the items vertically with the transition progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers.menuClasses
{
    public class MenuScreen : gameScreen
    {
        Texture2D background;
        public List<menuItem> items = new List<menuItem>();
        /// <summary>
        /// Index into items. Update moves it off items that cannot be selected and wraps it so it
        /// stays from 0 to Count-1.
        /// </summary>
        int SelectedItem = 0;
        KeyboardState oldKs;
        public GamePadState oldGs;
        int width, height;
        string owner;

        /// <summary>
        /// w and h go to the base, but this screen draws at a fixed 1280 by 720. oldKs and oldGs
        /// start at the current state, so a key held while the screen opens does not count as a new
        /// press.
        /// </summary>
        public MenuScreen(Texture2D Background, TransitionType t, int w, int h, string name,string owner)
            : base(t, w, h, name)
        {
            oldKs = Keyboard.GetState();
            oldGs = GamePad.GetState(GameStateManager.controllingPlayer);
            title = name;
            background = Background;
            width = 1280;
            height = 720;
            this.owner = owner;
        }

        public void addItem(menuItem item)
        {
            items.Add(item);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            for(int i = 0; i<items.Count; i++)
            {
                switch (TransState)
                {
                    case TransitionState.In:
                        Transition(i);
                        break;
                    case TransitionState.OffScreen:
                        break;
                    case TransitionState.OnScreen:
                        // Every item is cleared first, so at most the one at SelectedItem ends up
                        // marked selected.
                        items[i].selected = false;
                        //sets next selected entry
                        if (items[i].selectable)
                        {
                            if (i == SelectedItem)
                            {
                                items[i].selected = true;
                            }
                        }
                        else
                        {
                            // Steps past a non-selectable item, wrapping to the first item past the
                            // last one.
                            if (SelectedItem == i)
                            {
                                SelectedItem++;
                                if (SelectedItem >= items.Count)
                                {
                                    SelectedItem = 0;
                                }
                            }
                        }


                        // Input is read inside the item loop, and oldKs and oldGs are updated at
                        // the end of each pass. So a stick or arrow press counts as new only in
                        // the first pass of a frame.
                        KeyboardState ks = Keyboard.GetState();
                        GamePadState thisGs = GamePad.GetState(GameStateManager.controllingPlayer);

                        // A and Enter act on the current item, so the selection index must point
                        // at a valid item here. Both count only on the frame they go down.
                        if (MenuInput.isPressed(Buttons.A,GameStateManager.controllingPlayer)||MenuInput.isKeyPressed(Keys.Enter))
                            items[SelectedItem].selectEntry();
                        for(int o=0; o<4; o++)
                        {
                            // B on any of the four controllers backs out, not just on the
                            // controlling player's, and it counts on every frame it is down. The
                            // main menu ignores it. The owner name goes to ActivateMenu and this
                            // screen's title goes to Close.
                            if(GamePad.GetState(((PlayerIndex)o)).Buttons.B.Equals(ButtonState.Pressed)&& title != "mainmenu")
                            {
                                GameStateManager.ActivateMenu(this, new ActionArgs(owner));
                                Close(this, new ActionArgs(title));
                            }
                            

                        }
                       

                        // Moves down when the stick crosses below -0.75 since the last read or
                        // Down is newly pressed. If the target item cannot be selected, the index
                        // steps back. For example, with three items at index 2 the index wraps to
                        // 0; if item 0 cannot be selected, it steps back to 2.
                        if (thisGs.ThumbSticks.Left.Y < -.75f && oldGs.ThumbSticks.Left.Y > -.75f || ks.IsKeyDown(Keys.Down) && !ks.IsKeyDown(Keys.Down).Equals(oldKs.IsKeyDown(Keys.Down)))
                        {
                            SelectedItem += 1;
                            if (SelectedItem >= items.Count)
                            {
                                SelectedItem = 0;
                            }
                            if (!items[SelectedItem].selectable)
                            {
                                SelectedItem -= 1;
                                if (SelectedItem < 0)
                                {
                                    SelectedItem = items.Count - 1;
                                }
                            }
                        }
                        // The mirror case for moving up: the stick crosses above 0.75 or Up is
                        // newly pressed, with the same step back when the target cannot be
                        // selected.
                        if (thisGs.ThumbSticks.Left.Y > .75f && oldGs.ThumbSticks.Left.Y < .75f || ks.IsKeyDown(Keys.Up) && !ks.IsKeyDown(Keys.Up).Equals(oldKs.IsKeyDown(Keys.Up)))
                        {
                            SelectedItem -= 1;
                            if (SelectedItem < 0)
                            {
                                SelectedItem = items.Count - 1;
                            }
                            if (!items[SelectedItem].selectable)
                            {
                                SelectedItem += 1;
                                if (SelectedItem >= items.Count)
                                {
                                    SelectedItem = 0;
                                }
                            }
                        }
                        oldKs = ks;
                        oldGs = thisGs;
                        break;
                    case TransitionState.Out:
                        Transition(i);
                        break;
                }
                // Items update in every transition state, after the screen has handled them.
                items[i].update(gameTime);

            }
        }

        #region Transitions

        private void Transition(int i)
        {
            switch (TransType)
            {
                case TransitionType.shrink:
                    // With shrink, each item's scale follows TransProgress while the screen goes
                    // in or out.
                    items[i].scale = TransProgress;
                    break;
                case TransitionType.wipe:
                    break;
            }
        }
        #endregion

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            base.Draw(gameTime, sb);
            sb.Begin();
            Vector2 screenPos = Vector2.Zero;
            switch (TransState)
            {
                case TransitionState.In:
                    // Entering, y runs from -height at progress 0 to 0 at progress 1. Leaving, the
                    // formula gives height at progress 0 and 0 at progress 1.
                    screenPos.Y = TransProgress * GameStateManager.height - GameStateManager.height;
                    break;
                case TransitionState.Out:
                    screenPos.Y = -(TransProgress) * GameStateManager.height + GameStateManager.height;
                    break;
            }
            // Alpha 255 draws the background fully opaque. The items get the same y offset, so
            // they move with it.
            sb.Draw(background, new Rectangle(0, (int)screenPos.Y, width, height), new Color(Color.White, 255));
            foreach (menuItem item in items)
            {
                item.draw(sb, TransProgress, width, height, screenPos.Y);
            }
            
            sb.End();
        }


    }
}
