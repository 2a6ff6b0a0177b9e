/*
 * A tutorial box with the two-element spell text that marks itself completed once its counter
 * passes 100, which is on the 102nd update, since the check runs before the increment.
 */
using Microsoft.Xna.Framework;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class BigGunsBox: TutorialBox
    {
        int count = 0;
        public BigGunsBox():base("Now you are ready for the big guns. "+
            "Powerful spells in Arcane Brawlers work by combining two elements together. "+
            "Order does matter, meaning       that there are a total of 16 spells that "+
            "require two elements!")
        {

        }
        public override void Update(GameTime gt)
        {
            base.Update(gt);
            if (count > 100)
                Completed = true;
            count++;
        }
    }
}
