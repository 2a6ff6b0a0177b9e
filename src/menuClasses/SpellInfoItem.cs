/*
 * A menu row describing a spell. It shows up to two controller-button glyphs, then the title, with
 * an arrow when the row is selected. Draw recomputes the glyph characters from the stored buttons
 * on every call, so the cached characters always match the list. With no buttons it shows "None".
 * With two, it adds a comma between the glyphs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.menuClasses
{
    public class SpellInfoItem
    {
        public String title;
        private List<Buttons> buttons;
        private char firstButton, secondButton;
        private bool selectable, selected;

        public SpellInfoItem(String title, List<Buttons> buttons, bool selectable)
        {
            this.title = title;
            // This copies the caller's list, so later changes to that list don't affect this item.
            this.buttons = new List<Buttons>();
            for (int i = 0; i < buttons.Count; i++)
                this.buttons.Add(buttons.ElementAt(i));
            this.selectable =  selectable;
            selected = false;
        }

        public void getButtonChars()
        {
            // A button other than A, B, X or Y keeps the previous character. It starts as ')', so
            // [Start] gives ')' and [A, Start] gives '\'' twice.
            char c = ')';
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons.ElementAt(i) == Buttons.A) c = '\'';
                if (buttons.ElementAt(i) == Buttons.B) c = ')';
                if (buttons.ElementAt(i) == Buttons.X) c = '&';
                if (buttons.ElementAt(i) == Buttons.Y) c = '(';
                if (i == 0) firstButton = c;
                else secondButton = c;
            }
        }

        public void select()
        {
            selected = true;
        }

        public void deselect()
        {
            selected = false;
        }

        public void Draw(SpriteBatch sb, Vector2 position)
        {
            getButtonChars();
            if (buttons.Count > 0)
                sb.DrawString(GameStateManager.buttonFont, "" + firstButton, position + new Vector2(0, -10), Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);
            else sb.DrawString(GameStateManager.tutFont, "None", position, Color.Black);
            if (buttons.Count > 1){
                sb.DrawString(GameStateManager.buttonFont, "" + secondButton, position + new Vector2(40, -10), Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);
                sb.DrawString(GameStateManager.tutFont, ",", position + new Vector2(25, 0), Color.Black);
            }
            // The title starts 80 to the right, which leaves room for both glyphs and the comma.
            if (!selected) sb.DrawString(GameStateManager.tutFont, title, position + new Vector2(80, 0), Color.Black);
            else sb.DrawString(GameStateManager.tutFont, title + "   <--", position + new Vector2(80, 0), Color.Black);
        }
    }
}
