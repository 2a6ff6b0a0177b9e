/*
 * An air-earth meteor with two phases. At first it is drawn as a shadow texture at scale 3. Once
 * its lifetime drops below 1500, begin switches it to the spinning animated sprite at a large
 * scale. Each Update then shrinks the scale by 4, and once the scale reaches 10 or less in the
 * started phase, exploded damages nearby opponents, scatters particles and ends the entity. The
 * angle grows with elapsed time in both phases, but it is only visible once the sprite is drawn.
 */
using ArcaneBrawlers.gameClasses;
using ArcaneBrawlers.Spells;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace ArcaneBrawlers.Spells
{
    public class MeteorEntity : Entity
    {
        private int lifeTime;
        private EntityManager e;
        private Mage owner;
        private bool started;
        private float scale;
        private float angle;
        private Texture2D texture;
        private Texture2D shadowTexture;
        private animatedSprite anim;
        private bool first = true;
        private float start;
        private float end;
        public List<ElementType> elementList;

        public MeteorEntity(Mage o, int lifeTime, Vector2 pos ,EntityManager e, List<Texture2D> frames, Texture2D shadowTexture) : base(EntityType.Object)
        {
            isAlive = true;
            this.Position = pos;
            this.lifeTime = lifeTime;
            this.e = e;
            anim = new animatedSprite(frames, 2,"meteor");
            this.shadowTexture = shadowTexture;

            owner = o;
            elementList = new List<ElementType>();
            elementList.Add(ElementType.Air);
            elementList.Add(ElementType.Earth);

            // During the shadow phase the scale falls from 50 by 4 per update and stops at 10.
            // begin then resets it.
            scale = 50;

            angle = 0;
            
        }

        public void begin()
        {
            scale = 100;
            // The extra 500 keeps the lifetime from running out before the shrink finishes. From
            // 100, the scale goes 100 → 96 → … → 12 → 8, so the explosion comes on the 23rd
            // update, counting the update that called begin.
            lifeTime += 500;
            started = true;
        }

        public void exploded()
        {
            Console.Out.WriteLine("KAAABOOM");
            foreach(Mage m in EntityManager.Mages){
                if(m != owner){
                    var dist = Vector2.Distance(Position, m.Position);
                    // A mage is spared only when it shares the owner's team number and that number
                    // isn't -1. Mages with team -1 are hit even if the owner is also -1. The 200
                    // distance is in the same units as Position.
                    if (dist < 200 && !(m.teamNum == owner.teamNum && m.teamNum != -1))
                    {
                        m.addEffect(new Effect(28, EffectType.None, 0, 100), elementList, owner);
                        // spellHits goes up once for each mage hit, so one meteor can add several.
                        owner.spellHits++;
                    }
                }
            }

            // Nine rounds, each adding one fog particle and one dirt particle.
            for (int i = 0; i < 9; i++)
            {
                Game1.particleMan.addFog(Position);

                Game1.particleMan.addDirtMeteor(Position);
            }

            isAlive = false;
           

            
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            if (first)
            {
                start = (float)gameTime.TotalGameTime.TotalMilliseconds;
                first = false;
            }
            else
            {
                end = (float)gameTime.TotalGameTime.TotalMilliseconds;
            }

            if (lifeTime < 1500 && !started)
            {
                begin();
            }

            // The angle advances one unit per 480 ms of game time; a 16 ms frame adds about 0.033.
            angle += (float)gameTime.ElapsedGameTime.Milliseconds / 480;
            anim.update(gameTime, Position, angle, scale);

            if (scale > 10)
            {
                scale -= 4;
            }

            // The decrement happens above in the same Update, so the explosion fires on the frame
            // where the scale crosses 10, not one frame later.
            if (scale <= 10 && started)
            {
                exploded();
            }


            lifeTime -= gameTime.ElapsedGameTime.Milliseconds;

            if (lifeTime < 0)
                isAlive = false;
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            base.Draw(gameTime, sb);
            if (started)
                anim.draw(sb, Position, scale/20, angle);
            else
                sb.Draw(shadowTexture, Position, null, Color.White, 0, new Vector2(shadowTexture.Width/2, shadowTexture.Height/2), 3, SpriteEffects.None, 0);
        }
    }
}
