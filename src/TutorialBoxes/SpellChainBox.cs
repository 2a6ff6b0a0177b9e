/*
 * A tutorial step that completes as soon as the tutorial mage has at least one entry in
 * loadedRotations. Its Draw puts a buttonFont glyph and the text "LB" over the two runs of spaces
 * in the message.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class SpellChainBox : TutorialBox
    {
        private bool stocked = false;
        private bool shot = false;
        private int i = 0;

        public SpellChainBox() : base("You can! Do this with the spell chain. To put a spell into the chain, stock both elements and" +
            " then press            . You should now see that spell floating around you.")
        {
            list.AddLast(new Vector2(451, 121)); list.AddLast(new Vector2(471, 132));
            // Unlike FireBallBox, the debug marker starts at the second position, the "LB" spot.
            active = list.Last;
        }

        public override void Update(GameTime gt)
        {
            base.Update(gt);
            // Count() is the LINQ extension here. Any loaded rotation counts, whichever spell it
            // holds.
            if (GamePlayScreen.staticMage.loadedRotations.Count() > 0)
            {
                Completed = true;
            }
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);

            sb.Begin();

            if(debugging) sb.DrawString(buttonFont, ",", active.Value, Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);
            sb.DrawString(buttonFont, "*", list.ElementAt(0), Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);
            // This one is ordinary text in the regular font, drawn black at normal size, not a
            // glyph at 0.3 scale.
            sb.DrawString(font, "LB", list.ElementAt(1), Color.Black);

            sb.End();
        }
    }
}
