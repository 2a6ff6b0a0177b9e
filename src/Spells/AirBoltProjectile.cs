/*
 * Moves a bolt along a fixed heading each update and hands an effect to any mage other than its
 * owner that it touches. collide only records the hit, and the following Update ends the bolt's
 * life. Update also ends it when its timer runs out or it leaves the 1280 by 720 area.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class AirBoltProjectile:Projectile
    {
        private float rotation;
        private Texture2D texture;
        public bool Collided { get { return collided; } }
        private bool collided;

        private int initDmg;
        private EffectType type;
        private float amount;
        private animatedSprite animation;

        private int timeToApply;

        public AirBoltProjectile(Mage o, Vector2 Position, Vector2 Velocity, float rotation, animatedSprite animation,
            int lifeSpan, List<ElementType> e, int initDmg, EffectType t, float amount, int timeToApply)
        {
            owner = o;
            this.Position = Position;
            this.Velocity = Velocity;
            this.rotation = rotation;
            this.animation = animation;
            isAlive = true;
            // The hit radius is half the width of the first animation frame, so a 64-pixel frame
            // gives a radius of 32.
            radius = animation.frames.First<Texture2D>().Width / 2;
            lifeTime = lifeSpan;
            this.initDmg = initDmg;
            this.type = t;
            this.amount = amount;
            this.timeToApply = timeToApply;
            this.elements = e;
        }

        public override void collide(Mage m)
        {
            if (m != owner)
            {
                // The effect's vector is the offset from the bolt to the mage divided by 10: a
                // bolt at (100,100) and a mage at (130,140) give (3,4).
                m.addEffect(new Effect(initDmg, type, new Vector2(-this.Position.X + m.Position.X, -this.Position.Y + m.Position.Y) / 10f, timeToApply), elements, owner);
                collided = true;
            }
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            Vector2 tempV = new Vector2(100,100);
            Vector2 tempPos = new Vector2(0, -1);
            Matrix rot = Matrix.CreateRotationZ(rotation);

            // The unit vector (0,-1) is rotated by the bolt's angle and then scaled per component
            // by Velocity. With rotation 0, the bolt moves straight up the screen by Velocity.Y
            // pixels each update.
            tempV = Vector2.Transform(tempPos, rot);
            tempV *= Velocity;

            Position += tempV;
            animation.update(gameTime, Position, 0, 1);
            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;

            // The radius margin lets the bolt get fully off screen before it dies.
            if (collided || lifeTime < 0 || (Position.X + radius < 0) || (Position.X - radius > 1280) 
                || (Position.Y + radius < 0) || (Position.Y - radius > 720))
                isAlive = false;
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            animation.draw(sb, Position, 2, rotation);
        }
    }
}
