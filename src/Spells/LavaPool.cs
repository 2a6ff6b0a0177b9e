/*
 * Defines a lava pool that flies from its start point to a target and then burns opposing mages
 * who stand in it. Update works in two phases. While the pool is not landed, it moves a fixed step
 * toward finalPos until it is within 10 units. Once landed, it applies a fire DoT each frame to
 * nearby mages and counts down lifeTime. Draw grows and then shrinks the sprite across the flight,
 * and picks flying or landed lava particles from the landed flag.
 */
using System;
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
    public class LavaPool : Entity
    {
        private int lifeTime;
        private EntityManager e;
        private Mage owner;
        private Vector2 finalPos;
        private bool landed;
        private float origDistance;
        private float scale = 1f;
        private float scaleMod = .075f;
        private Texture2D texture;
        public List<ElementType> elementList;

        public LavaPool(Mage o, int lifeTime, Vector2 pos, Vector2 finalPos, EntityManager e, TextureLoader TextureLoader)
            : base(EntityType.Object) 
        {
            isAlive = true;
            this.Position = pos;
            this.lifeTime = lifeTime;
            this.finalPos = finalPos;
            this.e = e;
            this.owner = o;
            elementList = new List<ElementType>();
            elementList.Add(ElementType.Earth);
            elementList.Add(ElementType.Fire);

            // The full flight length lets Draw find the halfway point where the sprite starts to
            // shrink.
            origDistance = Vector2.Distance(pos, finalPos);
            
            // The velocity is per frame, not per millisecond, so the pool moves 4 units each
            // Update whatever time has passed.
            this.Velocity = 4 * Vector2.Normalize(finalPos - this.Position);
            texture = TextureLoader.LavaTexture;

            soundFX.playCue("lava");
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            //Once landed, burn every nearby mage that is not the owner or on the owner's team.
            if (landed)
            {
                foreach (Mage m in EntityManager.Mages)
                {
                    float dist = Vector2.Distance(Position, m.Position);
                    Mage currMage = m;

                    // A teamNum of -1 on the owner means no teams, so every other mage in range is
                    // hit. Otherwise only mages on a different team are hit, and the owner is
                    // always left out.
                    if (dist < 50 && (owner.teamNum == -1 || owner.teamNum != currMage.teamNum) && currMage != owner)
                    {
                        currMage.addEffect(new Effect(0.0f, EffectType.DoT, .35f, 2500), elementList, owner);
                        Game1.particleMan.addFireDot(currMage.Position);
                    }
                }
                
                // lifeTime only counts down after landing, so time spent in flight does not
                // shorten the burn.
                lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
                if (lifeTime < 0)
                    isAlive = false;
            }
            else
            {
                float currDist = Vector2.Distance(Position, finalPos);

                // The 10-unit tolerance lets 4-unit steps land without hitting finalPos exactly. A
                // start 103 units away closes to 7 units after 24 moves and lands on the next
                // Update, resting short of the target.
                if (currDist < 10f)
                {
                    landed = true;
                    Velocity = Vector2.Zero;
                }
                else
                {
                    Position += Velocity;
                }
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            base.Draw(gameTime, sb);

            float currDist = Vector2.Distance(Position, finalPos);

            // Past the halfway point the scale step turns negative and never turns back, so a
            // landed pool shrinks to the clamp floor of 1.
            if (currDist < origDistance / 2f && scaleMod != -.075f)
            {
                scaleMod = -.075f;
            }
            // Scale moves by scaleMod and is kept within 1 to 2.
            scale = MathHelper.Clamp(scale + scaleMod, 1f, 2f);

            sb.Draw(texture,   Position, null, Color.White, 0f, 
                new Vector2(texture.Width / 2, texture.Height / 2), scale, SpriteEffects.None, 0f);

            // lifeTime does not change during flight, so while flying this test holds either every
            // frame or never, depending on the starting lifeTime.
            if (lifeTime % 3 == 0)
            {
                if (landed)
                    Game1.particleMan.addLava(Position, scale);
                else
                    Game1.particleMan.addFlyingLava(Position, scale);

                Game1.particleMan.addEmber(Position);
            }
        }
    }
}
