/*
 * Menu entry that can show a texture, text or both, animates while selected, and raises its action
 * event when chosen. update advances a tick counter and applies the chosen selection behavior to
 * scale, angle or position, easing back when the entry is not selected. draw converts the
 * position, held as fractions of the screen size, into pixels by multiplying by the width and
 * height it is given. ActionArgs carries actionTitle to each handler, so a handler can tell where
 * to go.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ArcaneBrawlers.menuClasses
{
    public class menuItem
    {
        //different behaviors for the menu selection.
        public enum behavior {spin, grow, pulse, shake, none, growSmall};

        Texture2D texture;
        SpriteFont font;
        public string text, actionTitle;

        /// <summary>
        /// posOld keeps the starting position, which the shake behavior restores.
        /// </summary>
        public Vector2 position, posOld;

        public float scale;

        //rotation
        public float angle;

        /// <summary>
        /// Advances 0.1 per update and wraps to 0 past 2000; it drives the pulse wave.
        /// </summary>
        float ticks;

        behavior selectionBehavior;

        event EventHandler<ActionArgs> action;
        public bool selectable, selected, drawShadow;

        public menuItem(SpriteFont Font, string Text, Vector2 Position, bool Selectable, behavior Behavior)
        {
            texture = null;

            text = Text;
            font = Font;
            posOld = position = Position;
            selectable = Selectable;
            angle = 0.0f;
            scale = 1.0f;

            selectionBehavior = Behavior;
            actionTitle = "";
            drawShadow = true;
        }

        public menuItem(Texture2D Texture, SpriteFont Font, string Text, Vector2 Position, bool Selectable, behavior Behavior)
        {
            texture = Texture;
            font = Font;
            text = Text;
            posOld = position = Position;
            selectable = Selectable;
            angle = 0.0f;
            scale = 1.0f;

            selectionBehavior = Behavior;
            actionTitle = "";
            drawShadow = true;
        }

        /// <summary>
        /// Same as the texture constructor, but with a starting scale other than 1.
        /// </summary>
        public menuItem(Texture2D Texture, SpriteFont Font, string Text, Vector2 Position, bool Selectable, behavior Behavior, float scle)
        {
            texture = Texture;
            font = Font;
            text = Text;
            posOld = position = Position;
            selectable = Selectable;
            angle = 0.0f;
            scale = scle;

            selectionBehavior = Behavior;
            actionTitle = "";
            drawShadow = true;
        }

        //adds actions to the menu so it moves from one screen to another
        public void assignAction(EventHandler<ActionArgs> args) { this.action += args; }

        /// <summary>
        /// With no handlers assigned, selecting does nothing.
        /// </summary>
        public void selectEntry() { if (action != null) this.action(this, new ActionArgs(actionTitle)); }

        public void update(GameTime gameTime)
        {
            float stepScale = 0.1f;
            ticks += 0.1f;

            if (ticks > 2000) ticks = 0.0f;

            if (selected)
            {
                switch(selectionBehavior)
                {
                    // Steps of 0.1 from 1.0 stop once scale reaches 1.5. The check comes before
                    // the step, so floating-point rounding can leave scale a little above 1.5.
                    case behavior.grow:
                        if (scale < 1.5f)
                        {
                            scale += stepScale;
                        }
                        break;
                    case behavior.pulse:
                        // Swings between 1.0 and 2.0; the period is 6π ticks, about 188 updates at
                        // 0.1 tick each.
                        scale = 0.5f*(float)Math.Cos(ticks / 3.0f) + 1.5f;
                        break;
                    case behavior.shake:
                        position = posOld;
                            break;
                    case behavior.spin:
                        angle += stepScale;
                        break;
                    case behavior.growSmall:
                        // From 1.0 the steps go 1.1, 1.2, then 1.3, since 1.2 is still under 1.25.
                        if (scale < 1.25f)
                        {
                            scale += stepScale;
                        }
                        break;
                }
            }
            else
            {
                // Unselected entries ease back toward zero angle and unit scale by 1/15 of the
                // remaining gap each frame, e.g. scale 1.5 becomes about 1.467 and 0.5 about 0.533.
                angle -= Math.Abs(angle - 0.0f) / 15;
                if (selectable) scale -= (scale - 1.0f) / 15;
            }
        }

        public void draw(SpriteBatch sb, float transitionProgress, int width, int height, float yOffset)
        {
           if (texture != null)
           {
               // The shadow is the same sprite in translucent black, shifted 10 pixels right and
               // down. Both copies are centered on the texture's middle and drawn at three
               // quarters of scale.
               if (drawShadow)
                   sb.Draw(texture, position * new Vector2(width, height) + new Vector2(0, yOffset) + Vector2.One * 10, null, new Color(Color.Black, 120), angle, new Vector2(texture.Width, texture.Height) / 2, scale * 0.75f, SpriteEffects.None, 0);
               sb.Draw(texture, position * new Vector2(width, height) + new Vector2(0, yOffset), null, new Color(Color.White, 255), angle, new Vector2(texture.Width, texture.Height) / 2, scale * 0.75f, SpriteEffects.None, 0);
           }

           Vector2 centerOffset = Vector2.Zero;
           // The text origin is estimated as 20 pixels per character by 40 high, then halved; e.g.
           // 5 characters gives (50, 20). Text of 500 or more characters keeps a zero origin.
           if (text.Length < 500)
               centerOffset = new Vector2(text.Length * 20, 40) / 2;

           if (text.Length != 0)
           {
               if (selectable)
               {
                   Vector2 offset = Vector2.Zero;
                   // Eight faint copies at radius 8 and angles 0 to 7π/8 build a soft shadow; the
                   // selected state adds six darker copies at radius 4.
                   for (int i = 0; i < 8; i++)
                   {
                       float theta = (float)(i * Math.PI / 8);
                       offset.X = 8 * (float)(Math.Cos(theta));
                       offset.Y = 8 * (float)(Math.Sin(theta));
                       sb.DrawString(font, text, position * new Vector2(width, height) + new Vector2(5, yOffset) + offset, new Color(Color.Black, 25), angle, centerOffset, scale, SpriteEffects.None, 0);
                   }
                   if (selected)
                   {
                       for (int i = 0; i < 6; i++)
                       {
                           float theta = (float)(i * Math.PI / 6);
                           offset.X = 4 * (float)(Math.Cos(theta));
                           offset.Y = 4 * (float)(Math.Sin(theta));
                           sb.DrawString(font, text, position * new Vector2(width, height) + new Vector2(5, yOffset) + offset, new Color(Color.Black, 127), angle, centerOffset, scale, SpriteEffects.None, 0);
                       }
                   }
                   // Alpha follows the screen transition and expects a value from 0 to 1; e.g. 0.4
                   // gives 102.
                   sb.DrawString(font, text, position * new Vector2(width, height) + new Vector2(5, yOffset), new Color(Color.White, (byte)(255 * transitionProgress)), angle, centerOffset, scale, SpriteEffects.None, 0);
               }
               else
               {
                   Vector2 offset = Vector2.Zero;
                   for (int i = 0; i < 6; i++)
                   {
                       float theta = (float)(i * Math.PI / 6);
                       offset.X = 4 * (float)(Math.Cos(theta));
                       offset.Y = 4 * (float)(Math.Sin(theta));
                       if (drawShadow)
                           sb.DrawString(font, text, position * new Vector2(width, height) + new Vector2(0, yOffset) + offset, new Color(Color.Black, 127), angle, centerOffset, scale, SpriteEffects.None, 0);
                   }
                   // Without a shadow the text is drawn solid black; with one, it is drawn
                   // half-transparent white over the ring.
                   if (drawShadow)
                   {
                       sb.DrawString(font, text, position * new Vector2(width, height) + new Vector2(0, yOffset), new Color(Color.White, 127), angle, centerOffset, scale, SpriteEffects.None, 0);
                   }
                   else
                       sb.DrawString(font, text, position * new Vector2(width, height) + new Vector2(0, yOffset), Color.Black, angle, centerOffset, scale, SpriteEffects.None, 0);
               }
           }
        }
    }

    /// <summary>
    /// Passes the item's actionTitle to the action handlers.
    /// </summary>
    public class ActionArgs : EventArgs
    {
        string actionTitle;

        public ActionArgs(string actionTitle)
        {
            this.actionTitle = actionTitle;
        }

        public string ActionTitle { get { return actionTitle; } }
    }
}
