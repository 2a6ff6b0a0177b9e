using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class EarthBoltProjectile : ArcaneBrawlers.gameClasses.Projectile
    {
        //Track rotation and current texture + if the bolt has collided.
        float rotation;
        Texture2D texture;
        private bool collided = false;
        public bool Collided { get { return collided; } }

        //Used for particles as well as effect on hit.
        private int initDmg;
        private EffectType type;
        private float amount;
        int timeToApply;
        
        public EarthBoltProjectile(Mage o, Vector2 Position, Vector2 Velocity, float rotation,
            Texture2D texture, int lifeSpan, List<ElementType> e, int initDmg, 
            EffectType t, float amount, int timeToApply)
        {
            this.owner = o;
            this.Position = Position;
            this.Velocity = Velocity;
            this.rotation = rotation;
            this.texture = texture;
            this.isAlive = true;
            // Uses the collision radius from half the texture width.
            this.radius = texture.Width / 2;
            this.lifeTime = lifeSpan;
            this.initDmg = initDmg;
            this.type = t;
            this.amount = amount;
            this.timeToApply = timeToApply;
            elements = e;

            //Set up for Rotation of Bullet.
            Vector2 textDir = new Vector2(100, 100);
            Vector2 dir = new Vector2(0, -1);
            Matrix rotMatrix = Matrix.CreateRotationZ(rotation);
            textDir = Vector2.Transform(dir, rotMatrix);
            // Velocity is multiplied component-wise: the "up" vector rotated by rotation, times
            // the given velocity. A velocity of (5,5) at rotation 0 gives (0,-5).
            textDir *= this.Velocity;
            this.Velocity = textDir;
        }

        /// <summary>
        /// Hit a player if the bolt is not our own. If so, deactivate the bolt and apply the effect.
        /// </summary>
        /// <param name="m">Mage to which the bolt is trying to collide.</param>
        public override void collide(Mage m)
        {
            
            // The owner's own bolt never hits them. Any other mage takes the effect, including
            // teammates.
            if (m != this.owner)
            {
                m.addEffect(new Effect(initDmg, type, amount, timeToApply), this.elements, this.owner);
                // The bolt is not removed here; Update clears isAlive on its next run.
                this.collided = true;
                Game1.particleMan.addBloodSpurt(m.Position, m.Velocity, getAngle(m.Position, Position));

                EntityManager.addDecal(TextureLoader.bloodPuddles[random.Next(0, 2)], Position, .5f);
            }
            
        }

        /// <summary>
        /// Lowers the lifeTime until death, and setting the isAlive boolean to false at this point.
        /// Also deactivates the projectile once it has hit something or left the screen.
        /// </summary>
        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;

            Position += Velocity;

            //Every other frame, add a leaf onto the map.
            if (lifeTime % 2 == 0)
                Game1.particleMan.addLeaves(Position);

            // The bolt dies once fully outside a fixed 1280x720 area, using its radius so it fully
            // leaves the screen first.
            if (collided || lifeTime < 0 || Position.X + radius < 0 || 
                Position.X - radius > 1280 || Position.Y + radius < 0 || 
                Position.Y - radius > 720)
            {
                isAlive = false;
            }
        }

        /// <summary>
        /// Draws the earth bolt using the acquired rotation and texture.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            sb.Draw(texture, Position, null, Color.White, rotation, new Vector2(texture.Width / 2, texture.Height / 2), 1.0f, SpriteEffects.None, 1.0f);
        }
    }
}
