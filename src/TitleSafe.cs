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
        ResolveTexture2D tex;

        /// <summary>
        /// w and h set the size of the resolve texture and must match the back buffer for
        /// ResolveBackBuffer to work.
        /// </summary>
        public TitleSafe(Game game, int w, int h)
            : base(game)
        {
            graphics = game.GraphicsDevice;
            // The safe area is read once here, so a later viewport change is not picked up.
            safeArea = game.GraphicsDevice.Viewport.TitleSafeArea;
            sb = new SpriteBatch(game.GraphicsDevice);
            rt = new RenderTarget2D(game.GraphicsDevice,
                w, h, 1, SurfaceFormat.Color);
            tex = new ResolveTexture2D(graphics, w, h, 1, SurfaceFormat.Color);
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
            // The render target must be cleared before the back buffer can be resolved.
            graphics.SetRenderTarget(0, null);

            graphics.ResolveBackBuffer(tex, 0);
            sb.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.None);
            // Clearing to black fills the border outside the safe area after the frame has been
            // copied into tex.
            graphics.Clear(Color.Black);
            // The whole frame is scaled down into the safe rectangle.
            sb.Draw(tex, safeArea, Color.White);
            sb.End();
            base.Draw(gameTime);
        }
    }
}
