/*
 * Builds a ring of twelve fireballs that circle the casting mage while the spell button is held
 * and fly outward when it is released. RingOfFire.onPress creates the projectiles, keeps them in
 * its own list and adds each to the shared entity list; onRelease calls shoot on each listed one.
 * Each RingOfFireProj then drives itself from Update. Before shoot it orbits the owner and only
 * lightly affects enemies it touches. After shoot it spirals inward briefly, flies straight,
 * applies its full effect and is marked dead on a hit, a timeout or leaving the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ArcaneBrawlers.Spells
{
    public class RingOfFireProj : Projectile
    {
        private float rotation;
        private Texture2D texture;
        /// <summary>
        /// Set only by a hit after shooting; Update marks the projectile dead when it is true.
        /// </summary>
        private bool collided;
        private int initDmg;
        EffectType type;
        float amount;
        /// <summary>
        /// Passed to the Effect on a shot hit; contact before shooting uses half of it.
        /// </summary>
        int timeToApply;
        /// <summary>
        /// Once true it is never reset; it switches Update from orbiting to flight and starts the
        /// lifetime countdown.
        /// </summary>
        public bool shot;
        /// <summary>
        /// Orbit offset applied to both axes before rotating, so the real radius is distance times
        /// √2, e.g. 30 gives about 42.4 px.
        /// </summary>
        public float distance;
        public bool Collided
        {
            get
            {
                return collided;
            }
        }

        public RingOfFireProj(
            Mage o, Vector2 Position, Vector2 Velocity, float rotation,
            Texture2D texture, int lifeSpan,
            List<ElementType> e, int initDmg, EffectType t, float amount,
            int timeToApply)
            : base()
        {
            owner = o;
            this.Position = Position;
            this.Velocity = Velocity;
            this.rotation = rotation;
            this.texture = texture;
            isAlive = true;
            // Half the texture width; used in the off-screen test in Update.
            radius = texture.Width/2;
            lifeTime = lifeSpan;
            this.initDmg = initDmg;
            type = t;
            this.amount = amount;
            this.timeToApply = timeToApply;
            elements = e;
            shot = false;
            Vector2 hold = new Vector2(100, 100);
            // Flight velocity is the unit vector (0,-1) turned by the start angle and then scaled
            // per axis by the given Velocity; with (10,10) and angle 0 it is (0,-10), straight up
            // on screen. It is fixed here, so the orbit angle at the moment of shooting does not
            // change the direction of flight.
            Vector2 normal = new Vector2(0, -1);
            Matrix rot = Matrix.CreateRotationZ(rotation);
            hold = Vector2.Transform(normal, rot);
            hold *= Velocity;
            this.Velocity = hold;
            // The Position argument is only a starting point; the first Update moves the
            // projectile onto the orbit at this distance.
            distance = 30;
        }
        public void shoot()
        {
            shot = true;
        }
        public override void collide(Mage m)
        {
            // Owner and teammates are skipped, but a team number of -1 never counts as shared, so
            // two mages both at -1 can hit each other.
            if (m == owner || (m.teamNum == owner.teamNum && m.teamNum != -1))
                return;

            if (shot)
            {
                m.addEffect(new Effect(initDmg, type, amount, 
                    timeToApply),
                    elements, owner);
                // Marks the projectile to be removed in its next Update.
                collided = true;
            }
            else
            {
                // Before shooting, contact applies no initial damage, a fixed amount of 0.42 and
                // half the time (2500 ms for the 5000 the spell passes), and does not set
                // collided, so the projectile survives and can touch again.
                m.addEffect(new Effect(0, type, 0.42f, timeToApply/2),
                    elements, owner);
            }
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            Matrix rot;
            Vector2 result;
            Vector2 normal;

            if (!shot)
            {
                // The angle wraps to 0 at 2π; each update adds π/32, so one full orbit takes 64
                // updates.
                if (rotation >= MathHelper.TwoPi) rotation = 0;
                rot = Matrix.CreateRotationZ(rotation);
                result = new Vector2(distance, distance);
                normal = new Vector2(0, -1);
                // Position is rebuilt from the owner's position every update, so the ring follows
                // the mage as it moves.
                Position = Vector2.Transform(result, rot);
                Position += owner.Position;
                rotation += MathHelper.Pi/32;
            }
            else
            {
                // After shoot the ring tightens by 5 per update: from 30 it goes to 25, 20 and 15
                // while still orbiting, and from the fourth update on, with distance at 15, it
                // moves in a straight line by Velocity.
                if (distance <= 15)
                    Position += Velocity;
                else
                {
                    distance -= 5;
                    if (rotation >= MathHelper.TwoPi) rotation = 0;
                    rot = Matrix.CreateRotationZ(rotation);
                    result = new Vector2(distance, distance);
                    normal = new Vector2(0, -1);
                    Position = Vector2.Transform(result, rot);
                    Position += owner.Position;
                    rotation += MathHelper.Pi/32;
                }
            }

            // Lifetime only counts down after shooting, so a held ring never expires.
            if (shot) lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
            
            // While held, lifeTime stays at its start value (6500, even), so a particle is added
            // every update; after shooting it depends on the parity of the elapsed milliseconds.
            if (lifeTime % 2 == 0)
                Game1.particleMan.addTest(this.Position);


            // Removal applies only after shooting; the 1280×720 bounds include the radius, so the
            // projectile must be wholly off screen.
            if (shot && 
                (collided || lifeTime < 0
                || this.Position.X + radius < 0
                || this.Position.X - radius > 1280
                || this.Position.Y + radius < 0
                || this.Position.Y - radius > 720)
                )
            {
                this.isAlive = false;
            }
        }

        public override void Draw(GameTime gameTime,
                                  SpriteBatch sb)
        {
                // Drawn about the texture centre and turned by the current orbit angle.
                sb.Draw(texture, Position, null, Color.White, rotation, new Vector2(texture.Width / 2, texture.Height / 2), 1f, SpriteEffects.None, 1f);
        }
    }
    public class RingOfFire : Spell
    {
        /// <summary>
        /// Holds the projectiles of the latest press so onRelease can reach them.
        /// </summary>
        public List<RingOfFireProj> projectiles;
        public int numOfProjs;

        public RingOfFire(Mage o, Texture2D t, EntityManager e)
            : base()
        {
            owner = o;
            texture = t;
            entityManager = e;
            elements = new List<ElementType>();
            elements.Add(ElementType.Fire);
            elements.Add(ElementType.Air);
            projectiles = new List<RingOfFireProj>();
            numOfProjs = 12;
        }

        public override void onPress()
        {
            soundFX.RingOfFireCuePlay();
            base.onPress();
            // The list holds only this press's ring; fireballs of an earlier press were shot.
            projectiles.Clear();
            // Spawn points sit dist 10 from the owner at angles 2π/12·i, 30° apart; i = 3 gives
            // 90°, 10 px below the owner since y grows downward. Each projectile gets speed
            // (10,10), a 6500 ms lifespan, 5 initial damage and a DoT of amount 11 over 5000 ms.
            float dist = 10;
            for (int i = 0; i < numOfProjs; i++)
            {
                RingOfFireProj
                    projectile =
                        new RingOfFireProj(
                            owner,
                            new Vector2(
                                (float)
                                (dist*
                                 Math.Cos((MathHelper.TwoPi/numOfProjs*i)) +
                                 owner.Position.X),
                                (float)
                                (dist*
                                 Math.Sin((MathHelper.TwoPi/numOfProjs*i)) +
                                 owner.Position.Y)),
                            new Vector2(10, 10), 
                            (MathHelper.TwoPi/numOfProjs)*i, texture, 6500,
                            elements, 5, EffectType.DoT, 11, 5000);
                projectiles.Add(projectile);
                // Kept both here and in the shared entity list, since onRelease reaches the
                // projectiles only through this list.
                EntityManager.Entities.Add(projectile);
            }
        }

        public override void onRelease()
        {
            soundFX.RingOfFireCueStop();
            base.onRelease();
            // The loop runs numOfProjs times and plays the firebolt cue on each pass even when
            // fewer projectiles exist; the Count guard keeps ElementAt in range, so a release with
            // an empty list plays the cue twelve times and shoots nothing.
            for (int i = 0; i < numOfProjs; i++)
            {
                soundFX.playCue("firebolt");
                if (i < projectiles.Count())
                {
                    RingOfFireProj
                        temp = projectiles.ElementAt(i);
                    temp.shoot();
                }
            }
        }

    }
}
