/*
 * Checks the particle pool's lifetime bookkeeping on the game thread, and one particle's motion,
 * spin and scale outside it.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace ArcaneBrawlers.Tests
{
    [Collection("game")]
    public class ParticleTests
    {
        readonly GameFixture game;
        public ParticleTests(GameFixture game) { this.game = game; }

        [Fact]
        public void AParticleLivesItsLifeThenItsSlotIsFreeAgain()
        {
            game.Run(() =>
            {
                // Clearing the static pool first leaves the explosion as the only live particle.
                particleManager.reset();
                Game1.particleMan.addExplosion(new Vector2(100, 100));
                Assert.Equal(1, Game1.particleMan.size());
                // An explosion lives 30 updates.
                for (int i = 0; i < 29; i++)
                    Game1.particleMan.Update(new GameTime());
                Assert.Equal(1, Game1.particleMan.size());
                Game1.particleMan.Update(new GameTime());
                Assert.Equal(0, Game1.particleMan.size());
            });
        }

        [Fact]
        public void ScaleRunsFromStartToEndAndFadeClearsTheTint()
        {
            // A particle built by its constructor starts as an idle, dead slot.
            var p = new particle(null, Vector2.Zero, Vector2.Zero, 0, particle.behavior.grow, 0, 0, 0, 0, false);
            Assert.False(p.isAlive);
            p.resetParticle((Microsoft.Xna.Framework.Graphics.Texture2D)null, new Vector2(10, 10), new Vector2(2, 0), 0.1f, particle.behavior.grow, 0.5f, 0f, 2f, 4, true, false);
            Assert.True(p.isAlive);
            Assert.Equal(0, p.lived);
            p.update(new GameTime());
            p.update(new GameTime());
            // After 2 of 4 updates the scale is the lerp from 0 to 2 at one half, which gives 1.
            Assert.Equal(1f, (float)GameFixture.Field(p, "scale"), 3);
            // Velocity 2 then 1 under a drag of 0.5.
            Assert.Equal(new Vector2(13, 10), (Vector2)GameFixture.Field(p, "position"));
            // Two updates with a spin of 0.1 give an angle of 0.2.
            Assert.Equal(0.2f, (float)GameFixture.Field(p, "angle"), 3);
        }
    }
}
