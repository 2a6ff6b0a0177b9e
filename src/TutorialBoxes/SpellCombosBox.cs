/*
 * A tutorial box asking why two-element spells cannot be chained; since the increment comes before
 * the check, it completes on the 201st update.
 */
using Microsoft.Xna.Framework;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class SpellCombosBox : TutorialBox
    {
        int i = 0;
        public SpellCombosBox():base("You should already know how to cast spells, and you might be asking yourself..."+
            " \"Why can't I cast multiple two-element spells in a row?\"")
        {

        }
        public override void Update(GameTime gt)
        {
            base.Update(gt);
            i++;
            if (i > 200)
            {

                Completed = true;
            }
        }
    }
}
