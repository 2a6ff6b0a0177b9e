/*
 * Abstract base for spells: it holds the element list, owning mage, texture and entity manager
 * that subclasses fill in their constructors, plus empty press and release hooks that subclasses
 * override as needed.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ArcaneBrawlers.gameClasses;

namespace ArcaneBrawlers.Spells
{
    public abstract class Spell
    {
        public List<ElementType> elements;
        protected Mage owner;
        protected Texture2D texture;
        protected EntityManager entityManager;

        public virtual void onPress()
        {

        }

        public virtual void onRelease()
        {
        }

    }
}
