/*
 * Information panel about mana that completes on its own, without player input. The counter is
 * checked before it is incremented, so Completed is first set on the 102nd Update.
 */
using System.Linq;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class ManaInfoBox : TutorialBox
    {
        int count = 0;

        public ManaInfoBox() : base("Each time you stock an element, cast magic missle, or cast a single-element spell, an appropriate amount of mana will be drained from your pool. Don't worry, this mana regenerates quickly over time!")
        {

        }

        public override void Update(Microsoft.Xna.Framework.GameTime gt)
        {
            base.Update(gt);

            if (count > 100)
                Completed = true;
            count++;
        }
    }
}
