/*
 * A magic missile projectile with the same flight, hit and expiry rules as the fire bolt, but with
 * no trail and with damage passed to its Effect as a float.
 */
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;


namespace ArcaneBrawlers.Spells
{
    public class MagicMissleProjectile : Projectile
    {
        public float rotation;
        private Texture2D texture;
        private bool collided;
        private float initDmg;
        private EffectType type;
        private float amount;
        private int timeToApply;

        public bool Collided
        {
            get { return collided; }
        }

        public MagicMissleProjectile(Mage o, Vector2 Position, Vector2 Velocity, float rotation, Texture2D texture, int lifeSpan, List<ElementType> e, float initDmg, EffectType t, float amount, int timeToApply)
        {
            owner = o;
            this.Position = Position;
            this.Velocity = Velocity;
            this.rotation = rotation;
            this.texture = texture;
            isAlive = true;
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
            if(m != owner)
            {
                // The owner is skipped, so a mage cannot hit itself. Any other mage gets the
                // effect with this projectile's elements and the owner as source. The blood spurt
                // is then aimed from the hit point, and one of the first two puddle textures is
                // dropped as a decal.
                m.addEffect(new Effect(initDmg,type,amount,timeToApply),elements,owner);
                collided = true;
                Game1.particleMan.addBloodSpurt(m.Position, m.Velocity, getAngle(m.Position, Position));
                EntityManager.addDecal(TextureLoader.bloodPuddles[random.Next(0,2)], Position, 0.5f);
            }
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            Vector2 temp = new Vector2(100, 100);
            Vector2 fwd = new Vector2(0, -1);
            Matrix m = Matrix.CreateRotationZ(rotation);
            temp = Vector2.Transform(fwd, m);
            temp *= Velocity;
            // Direction comes from rotation, and Velocity only scales the rotated (0,-1) per axis:
            // Velocity (5,5) at rotation 0 moves 5 pixels up per update.
            Position += temp;

            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;

            // Dies after collide has run, once lifeTime goes negative, or once the whole circle is
            // past an edge, e.g. when X + radius < 0.
            if ((collided || lifeTime < 0 || Position.X + radius < 0 || Position.X - radius > 1280 || Position.Y + radius < 0 || Position.Y - radius > 720))
                isAlive = false;
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            // The origin is at the texture centre, so the sprite is centred on Position and
            // rotates about it.
            sb.Draw(texture, Position, null, Color.White, rotation, new Vector2(texture.Width / 2, texture.Height/ 2), 1, SpriteEffects.None, 1);
        }
    }
}
