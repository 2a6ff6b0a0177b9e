/*
 * A projectile that flies in a straight line along its rotation, trailing ice particles, and stuns
 * the first non-owner mage it collides with. It dies on hitting such a mage, when its lifetime
 * runs out, or once it has fully left the 1280x720 screen.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class WaterBoltProjectile : Projectile
    {
        public bool Collided
        {
            get
            {
                return collided;
            }
        }

        float rotation;
        Texture2D texture;

        bool collided;
        int initDmg;
        EffectType type;
        float amount;
        int timeToApply;
        public int TimeToApply
        {
            get
            {
                return timeToApply;
            }
            set
            {
                timeToApply = value;
            }
        }

        public WaterBoltProjectile(Mage o, Vector2 Position, Vector2 Velocity, float rotation, Texture2D texture, int lifeSpan, List<ElementType> e, int initDmg, EffectType t, float amount, int timeToApply)
        {
            owner = o;
            this.Position = Position;
            this.Velocity = Velocity;
            this.rotation = rotation;
            this.texture = texture;
            isAlive = true;
            // Half the texture width serves as the collision radius and as the off-screen margin
            // in Update.
            radius = texture.Width / 2;
            lifeTime = lifeSpan;
            this.initDmg = initDmg;
            type = t;
            this.amount = amount;
            this.timeToApply = timeToApply;
            elements = e;
        }
        public override void collide(Mage m)
        {
            // The sound plays on every collide call, including one with the owner, which neither
            // stuns nor ends the bolt.
            soundFX.playCue("ice_break");
            if (m != owner)
            {
                m.addEffect(new Effect(initDmg, EffectType.Stun, amount, timeToApply), elements, owner);
                collided = true;
            }
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            Vector2 vel = new Vector2(100, 100);
            Vector2 dir = new Vector2(0, -1);
            Matrix rotMat = Matrix.CreateRotationZ(rotation);
            // Rotates the upward unit vector (0,-1) by rotation. At π/2 this gives (1,0), so the
            // bolt moves right.
            vel = Vector2.Transform(dir, rotMat);
            // Multiplies per component, so a Velocity of (5,5) at π/2 moves the bolt 5 pixels
            // right per update, whatever the frame time.
            vel *= Velocity;

            Position += vel;
            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;

            // Emits a particle only when the millisecond part of total game time is a multiple of
            // 5.
            if (gameTime.TotalGameTime.Milliseconds % 5 == 0) Game1.particleMan.addIceEffect(Position);

            if (collided || lifeTime < 0 || Position.X + radius < 0 ||
                Position.X - radius > 1280 || Position.Y + radius < 0 ||
                Position.Y - radius > 720)
            {
                isAlive = false;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            sb.Draw(texture, Position, null, Color.White, rotation, new Vector2(texture.Width / 2, texture.Height / 2), 1f, 0, 1);
        }
    }
}
