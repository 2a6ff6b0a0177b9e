/*
 * A projectile spike segment that builds a wall step by step. The constructor turns the given
 * velocity into a step along the rotation and moves the segment one step ahead at once. It then
 * plays the spike sound and adds dirt, smoke and spike particles there. Later, Update spawns
 * exactly one successor once the lifetime falls below 950, unless finish was called. Each
 * successor faces the owner's current rotation, so the wall follows where the caster is facing. A
 * mage that touches a segment gets a damage-over-time effect and a slow effect, once per segment.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class SpikyWallEntity : Projectile
    {
        /// <summary>
        /// This is the rotation passed in at construction. Later segments take the owner's Rotation
        /// instead.
        /// </summary>
        private float rotation;

        private Texture2D texture;

        private bool collided;

        public bool Collided
        {
            get { return collided; }
        }

        private int initDmg;

        private EffectType type;

        private float amount;

        private int timeToApply;

        public bool shot = false;

        public float distance = 0;

        bool applied = false;

        private bool madeNext = false;

        private bool done = false;

        private EntityManager e;

        private List<SpikyWallEntity> list;
        public SpikyWallEntity(Mage o, Vector2 Position, Vector2 Velocity, float rotation, Texture2D texture, int lifeSpan, List<ElementType> e, EntityManager ent, List<SpikyWallEntity> list)
        {
            owner = o;
            this.Position = Position;
            this.Velocity = Velocity;
            this.rotation = rotation;

            this.texture = texture;
            isAlive = true;

            this.e = ent;
            // The collision radius is half the texture width. The texture is also passed on to
            // successors, although Draw renders nothing.
            radius = texture.Width / 2;
            lifeTime = lifeSpan;
            elements = e;
            //The new position of the spells before movement
            Vector2 screenPos = new Vector2(100, 100);
            //The origin position that we want to translate
            Vector2 origin = new Vector2(0, -1);

            //Transformation based on rotation amount
            Matrix rotation_Matrix = Matrix.CreateRotationZ(rotation);

            //New position using vector2 and the transformation
            screenPos = Vector2.Transform(origin, rotation_Matrix);

            //multiplied by the users velocity to get a bit of the flavor of old
            screenPos *= Velocity;

            this.Velocity = screenPos;

            // The segment is placed one full step ahead before its first update.
            this.Position += this.Velocity;

            this.list = list;

            distance = 30;

            soundFX.playCue("SpikesRealWdirt2");

            for (int i = 0; i != 7; i++)
            {
                Game1.particleMan.addDirt(this.Position);
            }

            Game1.particleMan.addSmoke(this.Position);
            Game1.particleMan.addSpike(this.Position);
        }

        /// <summary>
        /// This only stops the spawning of a successor. The segment still lives out its lifetime.
        /// </summary>
        public void finish()
        {
            done = true;
        }

        public override void collide(Mage m)
        {
            // The owner is never hit. The collided flag limits each segment to one hit.
            if (!(m == owner || collided))
            {
                m.addEffect(new Effect(5, EffectType.DoT, 9, 3000), elements, owner);
                m.addEffect(new Effect(0, EffectType.Slow, 75, 3000), elements, owner);
                collided = true;
                Game1.particleMan.addBloodSpurt(m.Position, m.Velocity, getAngle(m.Position, Position));
                // Next(0, 2) returns 0 or 1, because the upper bound is exclusive, so one of the
                // first two puddle textures is used.
                EntityManager.addDecal(TextureLoader.bloodPuddles[random.Next(0, 2)], Position, 0.5f);
            }
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            // A successor gets 1000 as its lifespan, so each segment spawns its next segment once
            // its lifetime falls below 950, after roughly the first 50 ms.
            if (lifeTime < 950 && !madeNext && !done)
            {
                SpikyWallEntity newse = new SpikyWallEntity(owner, Position, new Vector2(32, 32), owner.Rotation, texture,1000, Elements, e, list);
                EntityManager.Entities.Add(newse);
                list.Add(newse);
                madeNext = true;
            }
            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
            // The bounds are a fixed 1280×720 area. A segment created fully outside it is marked
            // dead on its first update, before it can spawn.
            if (lifeTime < 0 || Position.X + radius < 0 || Position.X - radius > 1280 || Position.Y + radius < 0 || Position.Y - radius > 720)
                isAlive = false;
        }

        /// <summary>
        /// Left empty, and it does not call base, so the segment draws nothing itself. What is seen
        /// comes from the particles added in the constructor.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
        }
    }
}
