/*
 * A drawable component that shrinks the finished frame into the viewport's title-safe area. In
 * Draw it copies the back buffer into a texture, clears the screen to black, and redraws that
 * texture stretched into the safe rectangle, which leaves a black border.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers
{
    public class TitleSafe : Microsoft.Xna.Framework.DrawableGameComponent
    {
        Rectangle safeArea = new Rectangle();
        RenderTarget2D rt;
        GraphicsDevice graphics;
        SpriteBatch sb;
        Texture2D tex;
        Color[] frame;

        /// <summary>
        /// w and h set the size of the resolve texture and must match the back buffer for
        /// GetBackBufferData to work.
        /// </summary>
        public TitleSafe(Game game, int w, int h)
            : base(game)
        {
            graphics = game.GraphicsDevice;
            // Captured once here, so later viewport changes do not move the rectangle.
            safeArea = game.GraphicsDevice.Viewport.TitleSafeArea;
            sb = new SpriteBatch(game.GraphicsDevice);
            rt = new RenderTarget2D(game.GraphicsDevice,
                w, h, false, SurfaceFormat.Color, DepthFormat.None);
            tex = new Texture2D(graphics, w, h, false, SurfaceFormat.Color);
            frame = new Color[w * h];
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            graphics.SetRenderTarget(null);

            // Must come before Clear, which would otherwise wipe the frame being copied.
            graphics.GetBackBufferData(frame);
            tex.SetData(frame);
            // Opaque blending keeps the copied pixels exactly as read, ignoring alpha.
            sb.Begin(SpriteSortMode.Deferred, BlendState.Opaque);
            graphics.Clear(Color.Black);
            sb.Draw(tex, safeArea, Color.White);
            sb.End();
            base.Draw(gameTime);
        }
    }
}
