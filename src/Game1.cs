/*
 * Sets the window to 1280 by 720, builds the tutorial, the screen state manager, the particle
 * manager and the title-safe overlay, and registers them as components so the framework updates
 * and draws them each frame. The tutorial is built first because the state manager takes it as an
 * argument. Audio starts in LoadContent and is pumped at the start of every Update, before the
 * components run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ArcaneBrawlers
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        ArcaneBrawlers.menuClasses.GameStateManager screenMan;
        TitleSafe titleSafe;
        /// <summary>
        /// Static, so it is reached as Game1.particleMan; the fireball spawns its explosion and
        /// trail particles this way.
        /// </summary>
        public static particleManager particleMan;
        public ArcaneBrawlers.menuClasses.Tutorial tutorial;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.ApplyChanges();
        }

        protected override void Initialize()
        {
            tutorial = new ArcaneBrawlers.menuClasses.Tutorial(this);
            screenMan = new ArcaneBrawlers.menuClasses.GameStateManager(this, Content, graphics,tutorial);
            particleMan = new particleManager(this);
            titleSafe = new TitleSafe(this, 1280, 720);
            MenuInput.init();
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            Components.Add(screenMan);
            Components.Add(particleMan);
            Components.Add(tutorial);
            Components.Add(titleSafe);
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // soundFX.init must run before any cue is played or soundFX.update is called, because
            // both use the engine and banks it creates.
            soundFX.init(Content.RootDirectory);

           soundFX.playCue("loading_screen"); 
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            soundFX.update(); 
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Clears to black first, so each drawable component draws over a clean frame when
            // base.Draw runs.
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
}
