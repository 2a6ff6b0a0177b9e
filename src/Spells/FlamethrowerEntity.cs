/*
 * A flame segment projectile that moves by its velocity each frame. When its lifetime falls below
 * 690 ms it spawns one successor at the owner's current position and facing, so segments form a
 * continuous stream. Every segment shares the list passed in, and each successor is added to it.
 * Calling finish sets done, which stops that segment from spawning a successor and ends the chain.
 * On collision it applies a small damage-over-time effect to non-allies and adds blood particles
 * and a decal.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public class FlamethrowerEntity : Projectile
    {
        EntityManager e;
        bool madeNext;
        bool done;
        bool applied;
        float rotation;
        public List<ElementType> elementList;
        private List<FlamethrowerEntity> list;


        /// <summary>
        /// Class constructor
        /// </summary>
        public FlamethrowerEntity(Mage o, int lifeTime, Vector2 pos, Vector2 vel, float rotation, EntityManager e, List<FlamethrowerEntity> list)
        {
            isAlive = true;
            Position = pos;
            Velocity = vel;
            this.lifeTime = lifeTime;
            this.list = list;
            this.e = e;
            Owner = o;
            elementList = new List<ElementType>();
            elementList.Add(ElementType.Air);
            elementList.Add(ElementType.Fire);
            // The base elements field shares the same list instance as elementList.
            elements = elementList;
            this.rotation = rotation;
            // The initial pose value is overwritten. The rotated unit up vector is multiplied
            // component-wise by vel, so vel (5,5) at rotation 0 gives (0,-5). The owner's velocity
            // is then added, so the flame carries the caster's motion.
            Vector2 pose = new Vector2(50, 50);
            Vector2 unit = new Vector2(0, -1);
            Matrix rotate = Matrix.CreateRotationZ(this.rotation);
            pose = Vector2.Transform(unit, rotate);
            pose *= Velocity;
            Velocity = pose + o.Velocity;
            radius = 12;
        }

        public void finish()
        {
            done = true;
        }

        public override void collide(Mage m)
        {
            base.collide(m);
            // Skips the owner and same-team mages, except that teamNum -1 counts as no team. Blood
            // and the decal are still added for every collided mage, including skipped ones.
            if (!(m == owner || (m.teamNum == owner.teamNum && m.teamNum != -1)))
                m.addEffect(new Effect(.0125f, EffectType.DoT, .25f, 1000), elementList, owner);
            Game1.particleMan.addBloodSpurt(m.Position, m.Velocity, getAngle(m.Position, Position));
            EntityManager.addDecal(TextureLoader.bloodPuddles[random.Next(0, 2)], Position, 0.5f);
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            Position += Velocity;

            // madeNext limits each segment to one successor; with a 750 ms lifetime, the successor
            // appears after about 60 ms.
            if (lifeTime < 690 && !madeNext && !done)
            {
                FlamethrowerEntity temp = new FlamethrowerEntity(owner, 750, owner.Position, new Vector2(5, 5), owner.Rotation, e, list);
                list.Add(temp);
                EntityManager.Entities.Add(temp);
                madeNext = true;
            }

            if (lifeTime % 3 == 0)
            {
                Game1.particleMan.addFT(Position, Velocity);
            }


            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
            if (lifeTime < 0)
                isAlive = false;
        }
    }
}
