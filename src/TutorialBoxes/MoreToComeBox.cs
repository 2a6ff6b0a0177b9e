/*
 * Closing tutorial message that is already complete when built, so it needs no player input and
 * only shows the text it passes to the base box.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace ArcaneBrawlers.TutorialBoxes
{
    public class MoreToComeBox : TutorialBox
    {
        public MoreToComeBox() :
            base("As this game is still in development, this tutorial is not"
                 + " finished at this moment. If you have any questions please"
                 + " feel free to ask a member from SELVITIA.")
        {
            Completed = true;
        }
    }
}
