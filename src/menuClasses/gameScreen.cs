/*
 * The base class for menu screens that tracks an on/off transition. Close sets the Out state.
 * Update steps TransProgress by TransRate toward 1 while In, or toward 0 while Out, and clamps it.
 * On the update after the end is reached, it switches to OnScreen with IsActive set, or to
 * OffScreen with IsActive cleared. Subclasses call base.Update to keep the transition moving.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace ArcaneBrawlers.menuClasses
{
    public abstract class gameScreen
    {
        #region "Fields"
        public int width;
        public int height;
        public string title;
        public TransitionState TransState;
        TransitionState OldTransState;
        public TransitionType TransType;
        public float TransProgress;
        public float TransRate;
        public bool IsActive;
        public bool IsOverlay;
        #endregion

        public virtual void LoadContent()
        {
        }

        public virtual void UnloadContent()
        {
        }

        #region "Constructors"
        public gameScreen(TransitionType Type, int Width, int Height, string title)
        {
            this.title = title;
            TransState = TransitionState.OffScreen;
            TransType = Type;
            TransProgress = 0f;
            // At .05 per update, a transition takes about 20 updates to reach its end, plus one
            // more to change state.
            TransRate = .05f;
            IsActive = false;
            IsOverlay = false;
            width = Width;
            height = Height;
        }

        /// <summary>
        /// Copies the state, type and size, but restarts progress at 0 and leaves title unset.
        /// </summary>
        public gameScreen(gameScreen g)
        {
            TransState = g.TransState;
            TransType = g.TransType;
            TransProgress = 0f;
            TransRate = .05f;
            IsActive = false;
            IsOverlay = false;
            width = g.width;
            height = g.height;
        }
        #endregion

        /// <summary>
        /// Only sets Out and ignores both arguments, so progress runs back toward 0 from wherever
        /// it currently is.
        /// </summary>
        public void Close(object sender, ActionArgs e)
        {
            TransState = TransitionState.Out;
        }

        public virtual void Update(GameTime gameTime)
        {
            switch (TransState)
            {
                case TransitionState.In:
                    // Progress that is already at 1 when In is set skips straight to OnScreen on
                    // the next update.
                    if (TransProgress < 1f)
                    {
                        TransProgress += TransRate;
                        if (TransProgress > 1f)
                            TransProgress = 1f;
                    }
                    else
                    {
                        IsActive = true;
                        TransState = TransitionState.OnScreen;
                    }
                    break;
                case TransitionState.Out:
                    // Progress that is already at 0 when Out is set goes straight to OffScreen on
                    // the next update.
                    if (TransProgress > 0f)
                    {
                        TransProgress -= TransRate;
                        if (TransProgress < 0f)
                            TransProgress = 0f;
                    }
                    else
                    {
                        IsActive = false;
                        TransState = TransitionState.OffScreen;
                    }
                    break;
                case TransitionState.OnScreen:
                    break;
                case TransitionState.OffScreen:
                    break;
            }
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch sb)
        {
        }
    }
}
