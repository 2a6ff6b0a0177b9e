/*
 * Tutorial step that shows the HUD text with an arrow at (132, 132). The arrow pulses between
 * scale 0.5 and 0.75 by 0.005 per update, so each half of the pulse takes 50 updates. The step
 * marks itself completed on its 51st update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.TutorialBoxes
{
    public class HudBox : TutorialBox
    {
        Texture2D arrow;
        float scale = .75f;
        bool growing = false;
        int i = 0;

        public HudBox() : base("Notice your HUD, at the top left. In the middle is your health. As you get hurt, the red will deplete, and if it ever empties, you're out of the game!")
        {
            arrow = ArcaneBrawlers.menuClasses.GameStateManager.arrowTexture;
            // The arrow position is the single node of the inherited list, and active points at
            // it; Draw reads active.
            list.AddLast(new Vector2(132, 132));
            active = list.First;
        }

        public override void Update(GameTime gt)
        {
            base.Update(gt);
            if(growing)
            {
                scale += .005f;
                if(scale >= .75f)
                    growing = false;
            }
            else
            {
                scale -= .005f;
                if (scale <= .5f)
                    growing = true;
            }
            i++;
            if (i > 50)
                Completed = true;
        }

        public override void Draw(SpriteBatch sb)
        {
            base.Draw(sb);
            // This method opens and closes its own sprite batch, so no batch may be open when it
            // runs.
            sb.Begin();
            sb.Draw(arrow, active.Value, null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            sb.End();
        }
    }
}
