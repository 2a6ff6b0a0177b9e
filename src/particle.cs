/*
 * Holds one pooled particle and advances it one step per update call. Velocity moves the position
 * and is then scaled by drag, spin turns the angle, and scale is interpolated from startScale to
 * endScale by the share of life already lived. Every resetParticle overload funnels into the
 * private reset, which fills in angle 0, path.linear, a null texture or sprite, or additive false
 * wherever the overload takes no such argument. draw then renders either the texture or the
 * animated sprite inside its own SpriteBatch Begin/End pair.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ArcaneBrawlers
{
    /// <summary>
    /// One slot of particleManager's pool. resetParticle brings it to life; it then moves, spins
    /// and scales once per update until lived reaches life, when the manager retires it.
    /// </summary>
    public class particle
    {
        public enum behavior { grow, shrink, none }
        public enum path { linear, random, colorFlicker }

        /// <summary>
        /// One generator shared by all particles, so the random path and the colour flicker draw
        /// from a single sequence.
        /// </summary>
        private static Random rand = new Random();

        private Texture2D texture;
        private animatedSprite sprite;
        private Vector2 position;
        private Vector2 velocity;
        private float spin;
        private float angle;
        private behavior scaling;
        private path motion;
        private float drag;
        private float startScale;
        private float endScale;
        private float scale;
        private bool fade;
        private bool additive;
        /// <summary>
        /// Set back to white on every reset; only the colorFlicker path changes it during update.
        /// </summary>
        private Color tint = Color.White;

        public bool isAlive;
        public int life;
        public int lived;

        public particle(Texture2D texture, Vector2 position, Vector2 velocity, float spin, behavior scaling, float drag, float startScale, float endScale, int life, bool fade)
        {
            resetParticle(texture, position, velocity, spin, scaling, drag, startScale, endScale, life, fade, false);
            // reset always marks the particle alive, so the constructor clears the flag
            // afterwards; a freshly built particle stays an idle slot until a later resetParticle
            // call.
            isAlive = false;
        }

        public void resetParticle(Texture2D texture, Vector2 position, Vector2 velocity, float spin, behavior scaling, float drag, float startScale, float endScale, int life, bool fade, bool additive)
        {
            resetParticle(texture, position, velocity, spin, 0, scaling, drag, startScale, endScale, life, fade, additive);
        }

        public void resetParticle(Texture2D texture, Vector2 position, Vector2 velocity, float spin, float angle, behavior scaling, float drag, float startScale, float endScale, int life, bool fade, bool additive)
        {
            reset(texture, null, position, velocity, spin, angle, scaling, path.linear, drag, startScale, endScale, life, fade, additive);
        }

        public void resetParticle(Texture2D texture, Vector2 position, Vector2 velocity, float spin, behavior scaling, path motion, float drag, float startScale, float endScale, int life, bool fade)
        {
            reset(texture, null, position, velocity, spin, 0, scaling, motion, drag, startScale, endScale, life, fade, false);
        }

        public void resetParticle(Texture2D texture, Vector2 position, Vector2 velocity, float spin, behavior scaling, path motion, float drag, float startScale, float endScale, int life, bool fade, bool additive)
        {
            reset(texture, null, position, velocity, spin, 0, scaling, motion, drag, startScale, endScale, life, fade, additive);
        }

        public void resetParticle(animatedSprite sprite, Vector2 position, Vector2 velocity, float spin, float angle, behavior scaling, path motion, float drag, float startScale, float endScale, int life, bool fade, bool additive)
        {
            reset(null, sprite, position, velocity, spin, angle, scaling, motion, drag, startScale, endScale, life, fade, additive);
        }

        /// <summary>
        /// Copies every argument and restarts scale at startScale and lived at 0, so a reused slot
        /// carries nothing over from its previous life.
        /// </summary>
        private void reset(Texture2D texture, animatedSprite sprite, Vector2 position, Vector2 velocity, float spin, float angle, behavior scaling, path motion, float drag, float startScale, float endScale, int life, bool fade, bool additive)
        {
            this.texture = texture;
            this.sprite = sprite;
            this.position = position;
            this.velocity = velocity;
            this.spin = spin;
            this.angle = angle;
            this.scaling = scaling;
            this.motion = motion;
            this.drag = drag;
            this.startScale = startScale;
            this.endScale = endScale;
            this.scale = startScale;
            this.life = life;
            this.fade = fade;
            this.additive = additive;
            tint = Color.White;
            lived = 0;
            isAlive = true;
        }

        public void update(GameTime gameTime)
        {
            lived++;
            // The random path nudges velocity by up to half a unit on each axis per update, so the
            // particle drifts rather than jumps; colorFlicker instead picks each tint channel anew
            // between 0.5 and 1 and leaves the motion linear.
            if (motion == path.random)
                velocity += new Vector2((float)rand.NextDouble() - 0.5f, (float)rand.NextDouble() - 0.5f);
            else if (motion == path.colorFlicker)
                tint = new Color(0.5f + (float)rand.NextDouble() / 2, 0.5f + (float)rand.NextDouble() / 2, 0.5f + (float)rand.NextDouble() / 2);
            // Position moves before drag applies: with velocity (2,0) and drag 0.5, the first
            // update moves 2 and the second moves 1.
            position += velocity;
            velocity *= drag;
            angle += spin;
            // grow and shrink take the same branch, and the direction comes from startScale and
            // endScale. Math.Min holds the scale at endScale once lived passes life, and life 0
            // skips the division and keeps startScale. Example: start 0, end 2, life 4, after 2
            // updates the scale is 1.
            if (scaling != behavior.none && life > 0)
                scale = MathHelper.Lerp(startScale, endScale, Math.Min(1f, (float)lived / life));
            // The animated sprite is handed the new position, angle and scale on each update so it
            // tracks the particle.
            if (sprite != null)
                sprite.update(gameTime, position, angle, scale);
        }

        public void draw(Vector2 offset, SpriteBatch sb)
        {
            // Retired slots draw nothing.
            if (!isAlive)
                return;
            Color color = tint;
            // Fading scales the whole colour, alpha included, by the share of life left: with life
            // 4, after one update the factor is 0.75.
            if (fade && life > 0)
                color *= 1f - (float)lived / life;
            // Each particle opens its own batch, so it can pick additive or alpha blending
            // independently of its neighbours.
            sb.Begin(SpriteSortMode.Deferred, additive ? BlendState.Additive : BlendState.AlphaBlend);
            if (sprite != null)
                sprite.draw(sb, position + offset, scale, angle);
            else
                sb.Draw(texture, position + offset, null, color, angle, new Vector2(texture.Width, texture.Height) / 2, scale, SpriteEffects.None, 0);
            sb.End();
        }
    }
}
