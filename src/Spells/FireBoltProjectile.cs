/*
 * A fire bolt spell projectile that flies straight along its rotation, leaves a particle trail,
 * and applies one Effect to the first Mage it touches other than its owner. The collision code
 * calls collide, which applies the effect, adds blood and a decal, and sets a flag. The next
 * Update then marks the projectile dead. Update also kills it when its lifetime in milliseconds
 * runs out or it leaves the 1280x720 area.
 */
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;


namespace ArcaneBrawlers.Spells
{
    public class FireBoltProjectile : Projectile
    {
        private float rotation;
        private Texture2D texture;
        /// <summary>
        /// Set by collide and read by the next Update, which then ends the projectile.
        /// </summary>
        private bool collided;
        private int initDmg;
        private EffectType type;
        private float amount;
        private int timeToApply;

        public bool Collided
        {
            get { return collided; }
        }

        public FireBoltProjectile(Mage o, Vector2 Position, Vector2 Velocity, float rotation, Texture2D texture, int lifeSpan, List<ElementType> e, int initDmg, EffectType t, float amount, int timeToApply)
        {
            owner = o;
            this.Position = Position;
            this.Velocity = Velocity;
            this.rotation = rotation;
            this.texture = texture;
            isAlive = true;
            // Integer half of the texture width, used as the circle size for the edge-of-screen
            // test.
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
                m.addEffect(new Effect(initDmg,type,amount,timeToApply),elements,owner);
                collided = true;
                Game1.particleMan.addBloodSpurt(m.Position, m.Velocity, getAngle(m.Position, Position));
                EntityManager.addDecal(TextureLoader.bloodPuddles[random.Next(0, 2)], Position, 0.5f);
            }
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            Vector2 temp = new Vector2(100, 100);
            Vector2 fwd = new Vector2(0, -1);
            Matrix m = Matrix.CreateRotationZ(rotation);
            // Rotates the up vector (0,-1) by rotation, then scales it per axis by Velocity.
            // Rotation 0 moves up by Velocity.Y, and rotation π/2 gives (1,0), moving right by
            // Velocity.X, each update with no elapsed-time scaling.
            temp = Vector2.Transform(fwd, m);
            temp *= Velocity;
            Position += temp;

            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;

            // A trail particle is added only when the remaining milliseconds are even: from an
            // even lifeSpan with 16 ms frames every update adds one, with 17 ms frames every other
            // update does.
            if (lifeTime % 2 == 0)
                Game1.particleMan.addTest(Position);

            if ((collided || lifeTime < 0 || Position.X + radius < 0 || Position.X - radius > 1280 || Position.Y + radius < 0 || Position.Y - radius > 720))
                isAlive = false;
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            sb.Draw(texture, Position, null, Color.White, rotation, new Vector2(texture.Width / 2, texture.Height/ 2), 1, SpriteEffects.None, 1);
        }
    }
}
