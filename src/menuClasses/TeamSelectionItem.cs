/*
 * One player's team-picker row. Each update it reads a gamepad and moves the choice one step left
 * or right when the left stick crosses ±0.5. It then places the controller image at 20%, 50% or
 * 80% of a 1280×720 width, at the height fraction yCoor. Draw centres a connected or not-connected
 * controller image on that spot, offset by pos.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ArcaneBrawlers.menuClasses
{
    public class TeamSelectionItem
    {
        public teamChoice selection;
        Texture2D conImage, conImageNC;
        Vector2 position, screenSize;
        float yCoor;

        bool left, right, wasLeft, wasRight, connected;

        public TeamSelectionItem(float yCoor)
        {
            selection = teamChoice.Nuetral;
            conImage = GameStateManager.controllerImage;
            conImageNC = GameStateManager.controllerImageNC;
            screenSize = new Vector2(1280, 720);
            this.yCoor = yCoor;
        }

        public void Update(GamePadState gs)
        {
            if (gs.IsConnected)
                connected = true;
            else
                connected = false;
            // The choice is handled as its integer value so it can be stepped and then clamped to
            // 0..2.
            int temp = (int) selection;

            // Edge detection: a step happens only on the update the stick first passes the
            // threshold, so holding the stick moves just one slot.
            left = (gs.ThumbSticks.Left.X < -0.5f);
            if (left && !wasLeft)
            {
                temp--;
            }
            right = (gs.ThumbSticks.Left.X > 0.5f);
            if (right && !wasRight)
            {
                temp++;
            }

            // Clamping means that pushing past either end leaves the choice there rather than
            // wrapping.
            if (temp < 0)
                temp = 0;
            if (temp > 2)
                temp = 2;
            selection = (teamChoice) temp;

            // position is set only here, so a Draw before the first Update centres the image on
            // pos itself.
            switch (selection)
            {
                case teamChoice.Red:
                    // For example, yCoor 0.5 gives (0.2 × 1280, 0.5 × 720) = (256, 360).
                    position = new Vector2(0.2f, yCoor) * screenSize;
                    break;
                case teamChoice.Nuetral:
                    position = new Vector2(0.5f, yCoor) * screenSize;
                    break;
                case teamChoice.Blue:
                    position = new Vector2(0.8f, yCoor) * screenSize;
                    break;
            }

            wasRight = right;
            wasLeft = left;

        }

        public void Draw(SpriteBatch sb, Vector2 pos)
        {
            // Subtracting half the texture's size centres the image on position.
            if(!connected)
                sb.Draw(conImageNC, position - new Vector2(conImageNC.Width, conImageNC.Height) / 2 + pos, Color.White);
            else
                sb.Draw(conImage, position - new Vector2(conImage.Width, conImage.Height) / 2 + pos, Color.White);
        }
    }
}
