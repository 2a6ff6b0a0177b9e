/*
 * Keeps a chain-lightning spell alive around its casting mage. Each update, checkAndJump walks
 * outward from the owner, linking free enemy mages within 200 units and keeping links out to 300.
 * Links are held in each Mage's shockedMages list and in this entity's affectedMages, and
 * IsShocked stops a second chain from claiming a held mage. Update damages every held mage, Draw
 * stretches a bolt sprite along each link, and die releases all held mages.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ArcaneBrawlers.gameClasses;
using System.Collections.Generic;

namespace ArcaneBrawlers.Spells
{
    public class ChainLightningEntity : Entity
    {
        Mage owner;
        /// <summary>
        /// Elements passed with each damage effect; the constructor fills it with Air and Water.
        /// </summary>
        public List<ElementType> elementList;
        EntityManager e;
        /// <summary>
        /// Mages this chain holds: added when linked, removed in disconnect.
        /// </summary>
        public List<Mage> affectedMages;
        /// <summary>
        /// Filled by jumpTo with the giver's and the target's positions at each jump; nothing here
        /// removes entries.
        /// </summary>
        List<Vector2> startPositions, endPositions;
        int livedFor;
        animatedSprite animation;

        /// <summary>
        /// One sprite per jump, built from the frames of animation; disconnect drops the oldest.
        /// </summary>
        List<animatedSprite> animations;

        public ChainLightningEntity(Mage owner, EntityManager e, animatedSprite animation) : base(EntityType.Object)
        {
            this.owner = owner;
            this.e = e;
            isAlive = true;
            Position = owner.Position;
            this.animation = animation;

            elementList = new List<ElementType>();
            elementList.Add(ElementType.Air);
            elementList.Add(ElementType.Water);

            affectedMages = new List<Mage>();

            startPositions = new List<Vector2>();
            endPositions = new List<Vector2>();

            animations = new List<animatedSprite>();
        }

        /// <summary>
        /// Records a link from giver to m, counts a hit for the owner, adds a bolt sprite and
        /// continues the chain from m, so one call can link several mages in a row.
        /// </summary>
        public void jumpTo(Mage m, Mage giver)
        {
            startPositions.Add(giver.Position);
            endPositions.Add(m.Position);
            owner.spellHits++;

            animatedSprite a = new animatedSprite(animation.frames, 5, "BO!");
            animations.Add(a);
            checkAndJump(m, giver);
        }

        public void disconnect(Mage m)
        {
            affectedMages.Remove(m);
            m.IsShocked = false;

            foreach (Mage mage in EntityManager.Mages)
                mage.shockedMages.Remove(m);

            if (animations.Count > 0)
                animations.RemoveAt(0);

            if (m.shockedMages.Count == 0)
                return;

            // Each recursive call removes that mage from every mage's shockedMages, m's list
            // included, so the list shrinks by one and i-- keeps the index at 0 until it is empty.
            for (int i = 0; i < m.shockedMages.Count; i++)
            {
                Mage mage = m.shockedMages.ElementAt(i);
                disconnect(mage);
                i--;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch sb)
        {
            base.Draw(gameTime, sb);
            int animIndex = 0;
            foreach(Mage mage in EntityManager.Mages)
            {
                if(mage.shockedMages.Count() > 0)
                {
                    foreach (Mage m in mage.shockedMages)
                    {
                        // The link angle plus a quarter turn points the sprite's vertical axis
                        // along the link, and the scale is link length over frame height: a
                        // 200-unit link with 100-pixel frames draws the bolt at twice its height.
                        Vector2 dir = m.Position - mage.Position;
                        float rot = (float)Math.Atan2(dir.Y, dir.X);
                        rot += (float)Math.PI / 2f;
                        float d = Vector2.Distance(mage.Position, m.Position);
                        float height = d / animation.frames.First().Height;
                        if (animations.Count() != 0)
                        {
                            animations.ElementAt(animIndex).update(gameTime, mage.Position, rot, height);
                            // The origin is the bottom centre of the frame, so the bolt grows from
                            // mage's position.
                            animations.ElementAt(animIndex).draw(sb, new Vector2(animation.frames[0].Width / 2, animation.frames[0].Height));
                        }
                    }
                }
            }
        }

        public void checkAndJump(Mage thisOne, Mage giver)
        {
            foreach (Mage m in EntityManager.Mages)
            {
                // Skips the current mage, the owner, the mage that passed the chain on and, when
                // the owner has a team (teamNum not -1), the owner's teammates.
                if (m != thisOne && m != owner && m != giver && !(owner.teamNum != -1 && owner.teamNum == m.teamNum))
                {
                    float dist = Vector2.Distance(m.Position, thisOne.Position);
                    // Within 200 units a free mage gets a new link; a mage whose IsShocked is set
                    // and that thisOne does not hold is passed over.
                    if (dist < 200)
                    {
                        if (!m.IsShocked && !affectedMages.Contains(m))
                        {
                            m.IsShocked = true;
                            affectedMages.Add(m);
                            thisOne.shockedMages.Add(m);
                            jumpTo(m, thisOne);
                        }
                        // A mage this one already holds keeps its link, and its own links are
                        // checked from it in turn.
                        else if (thisOne.shockedMages.Contains(m))
                        {
                            checkAndJump(m, thisOne);
                        }
                    }
                    else
                    {
                        // A held link survives out to 300 units and is followed; at 250 units it
                        // stays, while at 310 units it is cut below.
                        if (m.IsShocked && dist < 300 && thisOne.shockedMages.Contains(m))
                        {
                            checkAndJump(m, thisOne);
                        }
                        else
                        {
                            if (thisOne.shockedMages.Contains(m))
                            {
                                disconnect(m);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releasing every mage this chain holds clears its links before the entity is marked
        /// dead; another chain's mages stay held.
        /// </summary>
        public void die()
        {
            foreach (Mage m in EntityManager.Mages)
            {
                if (affectedMages.Contains(m))
                    disconnect(m);
            }
            isAlive = false;
        }

        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            if (isAlive)
            {
                base.Update(gameTime, entities);
                Position = owner.Position;
                // Passing the owner as both current mage and giver restarts the walk from the
                // caster each frame, so links are made, kept or cut as mages move.
                checkAndJump(owner, owner);
                foreach(Mage m in affectedMages)
                {
                    // Each update adds a fresh LightningDoT effect to every held mage, credited to
                    // the owner with this chain's elements.
                    m.addEffect(new gameClasses.Effect(0.33f, EffectType.LightningDoT, 0, 1000), elementList, owner);
                }
            }
        }
    }
}
