/*
 * Information panel about shields that completes on its own once its update counter passes 100,
 * that is, from the 102nd Update, without player input.
 */
namespace ArcaneBrawlers.TutorialBoxes
{
    public class ShieldInfoBox : TutorialBox
    {
        int count = 0;

        public ShieldInfoBox() : base("This is useful because the generic shield, while blocking the most damage, still lets through status effects like \"stun\" or \"poison\". However, an elemental shield of that same type will prevent all damage, and status effects.")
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
