/*
 * Base tutorial panel that word-wraps its message once at construction, draws it in a fixed box
 * with Next and Main Menu prompts, and reads the keyboard on each update. Subclasses set Completed
 * when their step is done, which changes how the Next prompt is drawn. They may also fill list
 * with screen points for icons. A debug mode toggled with D lets those points be nudged with the
 * arrow keys, cycled with Shift plus Left or Right, and printed with P. Draw shows nothing if the
 * box texture or main font was null when the box was built.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using ArcaneBrawlers.menuClasses;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers
{
    public class TutorialBox
    {
        public bool Completed;
        public bool debugging;
        Texture2D boxTexture;
        string text;
        public SpriteFont font, buttonFont;
        public string title;

        /// <summary>
        /// Points for icon placement that debug mode edits; active is the point the arrow keys
        /// move, and it stays null unless a subclass sets it, which keeps editing off.
        /// </summary>
        public LinkedList<Vector2> list;
        public LinkedListNode<Vector2> active;

        /// <summary>
        /// Current and previous Left/Right states, so Shift+arrow changes the active point only on
        /// the update the key goes down.
        /// </summary>
        bool left, right, wasLeft, wasRight;

        public TutorialBox(string text)
        {
            boxTexture = GameStateManager.boxTexture;
            font = GameStateManager.tutFont;
            buttonFont = GameStateManager.buttonFont;
            fixText(text);
            list = new LinkedList<Vector2>();
            left = false; right = false;
        }

        public void fixText(string text)
        {
            string finalText = text;

            // At every 50th index (50, 100, ...), this walks back to the nearest space and inserts
            // a newline before it, so the space begins the next line. Each insert lengthens the
            // string by one, so later indices count in the new string. If no space is found, the
            // newline goes at index 0.
            for (int i = 0; i < finalText.Length; i++)
            {
                if (i % 50 == 0 && i != 0)
                {
                    char current = finalText[i];
                    int breakIndex = i;

                    while (current != ' ' && breakIndex > 0)
                        current = finalText[--breakIndex];
                    finalText = insertNewline(finalText, breakIndex);
                }
            }

            this.text = finalText;
        }
        
        /// <summary>
        /// Builds the result character by character: the characters before i, then '\n', then the
        /// rest; an i equal to the length appends the newline at the end.
        /// </summary>
        private string insertNewline(string s, int i)
        {
            string head = "", tail = "";
            for (int j = 0; j < i; j++)
                head += s[j];
            for (int j = i; j < s.Length; j++)
                tail += s[j];
            s = "";
            for (int j = 0; j < head.Length; j++)
                s += head[j];
            s += "\n";
            for (int j = 0; j < tail.Length; j++)
                s += tail[j];

            return s;
        }

        /// <summary>
        /// The base behaviour only sets Completed, which Draw shows by turning the Next label from
        /// gray to black.
        /// </summary>
        public virtual void activateNext()
        {
            Completed = true;
        }

        public virtual void Draw(SpriteBatch sb)
        {
            sb.Begin();
            if (boxTexture != null && font != null)
            {
                sb.Draw(boxTexture, new Vector2(320, 50), Color.White);
                sb.DrawString(font, text, new Vector2(380, 70), Color.Black);

                // The title "end" replaces Next with Or; otherwise Next is drawn black once
                // Completed and gray before that.
                if (title == "end")
                {
                    sb.DrawString(buttonFont, "%", new Vector2(610, 220), Color.White, 0, Vector2.Zero, .75f, 0, 0);
                    sb.DrawString(font, "     Or", new Vector2(650, 280), Color.Black);
                    sb.DrawString(buttonFont, "#", new Vector2(730, 220), Color.White, 0, Vector2.Zero, .75f, 0, 0);
                    sb.DrawString(font, "                   Main Menu", new Vector2(680, 280), Color.Black);
                }
                else if (Completed)
                {
                    sb.DrawString(buttonFont, "%", new Vector2(610, 220), Color.White, 0, Vector2.Zero, .75f, 0, 0);
                    sb.DrawString(font, "   Next", new Vector2(650, 280), Color.Black);
                    sb.DrawString(buttonFont, "#", new Vector2(730, 220), Color.White, 0, Vector2.Zero, .75f, 0, 0);
                    sb.DrawString(font, "                   Main Menu", new Vector2(680, 280), Color.Black);
                }
                else
                {
                    sb.DrawString(buttonFont, "%", new Vector2(610, 220), Color.White, 0, Vector2.Zero, .75f, 0, 0);
                    sb.DrawString(font, "   Next", new Vector2(650, 280), Color.Gray);
                    sb.DrawString(buttonFont, "#", new Vector2(730, 220), Color.White, 0, Vector2.Zero, .75f, 0, 0);
                    sb.DrawString(font, "                   Main Menu", new Vector2(680, 280), Color.Black);
                }
            }
            sb.End();
        }

        public virtual void Update(GameTime gt)
        {
            checkKeyboard();
        }

        public void checkKeyboard()
        {
            KeyboardState ks = Keyboard.GetState();

            if (MenuInput.isKeyPressed(Keys.D))
            {
                // This flips once per press of the key, however long it is held.
                debugging = !debugging;
            }
            
            // Editing runs only while debugging and only if a subclass has set active.
            if (debugging && active != null)
            {
                left = ks.IsKeyDown(Keys.Left);
                right = ks.IsKeyDown(Keys.Right);

                // Without Shift, each held arrow moves the active point one unit per update; with
                // Shift, Left and Right select neighbouring points instead.
                if(ks.IsKeyDown(Keys.Right) && !ks.IsKeyDown(Keys.LeftShift))
                {
                    active.Value = active.Value + new Vector2(1, 0);
                }
                if(ks.IsKeyDown(Keys.Left) && !ks.IsKeyDown(Keys.LeftShift))
                {
                    active.Value = active.Value + new Vector2(-1, 0);
                }
                if(ks.IsKeyDown(Keys.Up) && !ks.IsKeyDown(Keys.LeftShift))
                {
                    active.Value = active.Value + new Vector2(0, -1);
                }
                if(ks.IsKeyDown(Keys.Down) && !ks.IsKeyDown(Keys.LeftShift))
                {
                    active.Value = active.Value + new Vector2(0, 1);
                }

                // Stepping stops at either end of the list rather than wrapping.
                if(ks.IsKeyDown(Keys.LeftShift) && left && !wasLeft)
                    if (active.Previous != null)
                        active = active.Previous;
                if (ks.IsKeyDown(Keys.LeftShift) && right && !wasRight)
                    if (active.Next != null)
                        active = active.Next;

                // Prints every point on each update that P is held, so holding the key repeats the
                // output.
                if (ks.IsKeyDown(Keys.P))
                {
                    foreach (Vector2 p in list)
                    {
                        Console.WriteLine("Coords: " + p.X + ", " + p.Y);
                    }
                }

                wasLeft = left;
                wasRight = right;
            }
            
        }
    }
}
