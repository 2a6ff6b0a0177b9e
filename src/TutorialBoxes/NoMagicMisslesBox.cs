/*
 * Shows the spell chain message and marks itself completed once it has been updated more than 200
 * times.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class NoMagicMisslesBox : TutorialBox
    {
        int i = 0;
        public NoMagicMisslesBox() : base("Notice you cannot cast magic missles while you have spells in the chain. If you have no elements stocked, you will cast the first spell out of the chain instead. This allows you to fire off multiple spells quickly, and combo their effects."){}

        public override void Update(GameTime gt)
        {
            base.Update(gt);
            // i is raised before the test, so the 201st update sets Completed.
            i++;
            if (i > 200)
            {
                Completed = true;
            }
        }
    }
}
