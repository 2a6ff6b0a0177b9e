/*
 * Runs a title menu whose logo slides with the screen transition and whose items shrink or grow
 * with it. addItem fills the item list. Update highlights the item at SelectedItem, skips
 * unselectable ones and calls selectEntry on Enter or on a pad's Start. Draw paints a black band,
 * the logo and the items from the current transition progress. The pad that presses Start becomes
 * the controlling player, while Enter makes it player one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers.menuClasses
{
    /*Title screen is a specific example of  a menu that has selectable items x
     * that link to other screens using transitions/
     */
    public class titleScreen : gameScreen
    {
        private Texture2D texture;
        private Texture2D blank;
        private Vector2 position;
        /// <summary>
        /// Index into items, starting at 0; in this class it changes only when Update skips an
        /// unselectable entry.
        /// </summary>
        private int SelectedItem = 0;
        
        private List<menuItem> items = new List<menuItem>();

        public titleScreen(Texture2D texture, Texture2D blank, Vector2 position,
                           TransitionType t, int w, int h, string name) : 
            base(t,w,h, name) 
        {
            this.blank = blank;
            this.texture = texture;
            this.position = position;
            title = name;
            TransRate = 0.01f;
        }

        public void addItem(menuItem item)
        {
            items.Add(item);
        }

        private void Transition(int i)
        {
            // Only shrink changes anything, setting each item's scale to TransProgress; wipe and
            // other types leave the items as they are.
            switch(TransType)
            {
                case TransitionType.shrink:
                    items[i].scale = TransProgress;
                    break;
                case TransitionType.wipe:break;

            }
        }

        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < items.Count; i++)
            {
                switch (TransState)
                {
                    case TransitionState.In:
                        Transition(i);
                        break;
                    case TransitionState.OffScreen:
                        break;
                    case TransitionState.OnScreen:
                        items[i].selected = false;
                        if (items[i].selectable)
                        {
                            if (i == SelectedItem)
                            {

                                items[i].selected = true;
                            }

                        }
                        else if (SelectedItem == i)
                        {
                            SelectedItem++;
                            if (SelectedItem >= items.Count)
                            {
                                SelectedItem = 0;
                            }
                        }
                        // The Enter and pad checks sit inside the item loop, so they run once per
                        // item in each Update.
                        if (MenuInput.isKeyPressed(Keys.Enter))
                        {
                            GameStateManager.controllingPlayer = PlayerIndex.One;
                            items[SelectedItem].selectEntry();
                        }

                        // Polls all four pad slots, PlayerIndex.One through Four, until an entry
                        // has been chosen and the screen has started to close.
                        for (int j = 0; j < 4 && TransState == TransitionState.OnScreen; j++)
                        {
                            GamePadState gpstate = GamePad.GetState((PlayerIndex)j);
                            if (gpstate.IsButtonDown(Buttons.Start))
                            {
                                GameStateManager.controllingPlayer = (PlayerIndex)j;
                                items[SelectedItem].selectEntry();
                                soundFX.menuMusicPlay();
                            }
                        }
                        break;
                    case TransitionState.Out:
                        Transition(i);
                        break;

                }
            }
            // The base update runs after the items have been handled for the current transition
            // state.
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            if (TransState != TransitionState.OffScreen)
                if (texture != null)
                {
                    base.Draw(gameTime, sb);
                    sb.Begin();
                    Vector2 logo = Vector2.Zero;
                    logo.X = GameStateManager.width/2;
                    switch (TransState)
                    {

                        case TransitionState.In:
                            // During In, the logo's y falls from the screen height toward 0 as
                            // TransProgress rises, e.g. 0.5 on a 720-high screen gives 360. During
                            // Out it is progress×height − height, e.g. −540 at 0.25. While on
                            // screen no case sets it, so it stays 0.
                            logo.Y = -(TransProgress*GameStateManager.height) +
                                     GameStateManager.height;
                            
                            break;
                        case TransitionState.OffScreen:
                            logo.Y = GameStateManager.height + 200;
                             break;
                        case TransitionState.Out:
                            logo.Y = (TransProgress*GameStateManager.height) -
                                     GameStateManager.height;
                            break;

                    }
                    // The black band runs from the top down to the logo's centre at logo.Y +
                    // height/2, so it covers the upper half of the screen while the logo is
                    // centred.
                    sb.Draw(blank,new Rectangle(0, 0,width, (int)logo.Y + height/2 ),Color.Black );
                    sb.Draw(texture, logo + new Vector2(0,height/2), null, Color.White, 0f,
                                new Vector2(texture.Width, texture.Height)/2f,
                        1f, SpriteEffects.None, 0f);

                    foreach (menuItem item in items)
                    {
                        // Items get the same progress and logo offset, so they move together with
                        // the logo.
                        item.draw(sb, TransProgress,width,height, logo.Y);
                    }
                    sb.End();
                }
        }
    }
}
