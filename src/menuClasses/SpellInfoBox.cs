/*
 * Modal box that shows a spell's description over the shared info-box texture at fixed screen
 * positions, with the text wrapped by inserting newlines near every 65th character.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers.menuClasses
{
    public class SpellInfoBox
    {
        public string title;
        public bool shown;

        string info;

        public SpellInfoBox(string title)
        {
            this.title = title;
            shown = false;
        }

        public void setInfoText(string info)
        {
            this.info = info;
            fixText(info);
        }

        public void fixText(string text)
        {
            string oldString = text;
            for (int j = 0; j < oldString.Length; j++)
            {
                // At each nonzero multiple of 65 it walks back to the nearest space and puts a
                // newline before it; with no space before that point, i reaches 0 and the break
                // lands at the start. The loop bound reads the grown length, so each insertion
                // shifts later text by one.
                if (j % 65 == 0 && j != 0)
                {
                    char str = oldString[j];
                    int i = j;
                    while (str != ' ' && i > 0)
                    {
                        i--;
                        str = oldString[i];
                    }
                    oldString = insertNewline(oldString, i);

                }
            }

            this.info = oldString;
        }

        /// <summary>
        /// Returns s with a newline inserted at index i: the characters before i, then the newline,
        /// then the rest.
        /// </summary>
        string insertNewline(string s, int i)
        {
            var start = "";
            var last = "";

            for (int v = 0; v < i; v++)
                start += s[v];
            for (int v = i; v < s.Length; v++)
                last += s[v];

            s = "";

            for (int v = 0; v < start.Length; v++)
                s += start[v];

            s += '\n';

            for (int v = 0; v < last.Length; v++)
                s += last[v];

            return s;
        }

        public void Draw(SpriteBatch sb)
        {
            sb.Draw(GameStateManager.infoBoxTexture, new Vector2(200, 200), Color.White);

            sb.DrawString(GameStateManager.tutFont, info ,new Vector2(255, 230), Color.Black);

            // A single buttonFont glyph at 0.3 scale beside the Ok label.
            sb.DrawString(GameStateManager.buttonFont, "\'", new Vector2(905, 520), Color.White, 0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
            sb.DrawString(GameStateManager.tutFont, "Ok", new Vector2(930, 530), Color.Black);
        }
    }
}
