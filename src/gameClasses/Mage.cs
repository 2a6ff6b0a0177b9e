/*
 * Implements a player-controlled mage for an XNA arena brawler. Each frame, Update resolves death,
 * projectile and body collisions, ticks status effects, regenerates and drains four element mana
 * pools, and moves the mage. HandleInput turns gamepad, keyboard and mouse state into movement,
 * aiming, shielding and spellcasting. Face buttons stock up to two elements, and fire maps the
 * stocked elements to one of twenty spell classes: it casts the spell, returns its preview icon,
 * stores it in a five-slot loaded list, or records it as a hotkey. addEffect and HandleCollisions
 * share the shield state, so an elemental shield can weaken, reflect or convert incoming spells.
 * LoadContent must run before Update, Draw or drawHUD, because it builds the animations and
 * textures they use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using ArcaneBrawlers.Spells;
using ArcaneBrawlers.menuClasses;

namespace ArcaneBrawlers.gameClasses
{
    /// <summary>
    /// Holds both simulation state (mana, effects, shield, stocked and loaded spells) and drawing
    /// state for one mage. HandleInput and Update change that state, while Draw and drawHUD only
    /// read it, apart from Draw recomputing shieldColor.
    /// </summary>
    public class Mage : Player
    {
        /// <summary>
        /// Drawn under the mage, tinted with its team or player colour. The same texture also backs
        /// mageTexture, whose width sets the collision radius in LoadContent.
        /// </summary>
        private Texture2D shadow;
        /// <summary>
        /// Legs animation list with "run" and "idle" entries. ChangeAnimState rotates it toward the
        /// movement direction rather than the aim rotation used for the torso.
        /// </summary>
        private AnimationList mageLegs;        
        /// <summary>
        /// Updated and drawn only while dying. When it reports finished, ChangeAnimState clears
        /// isAlive and leaves its last frame behind as a decal.
        /// </summary>
        private animatedSprite deathAnim;
        private Texture2D mageTexture;
        private Texture2D shieldTexture;
        /// <summary>
        /// Frame texture drawn last in drawHUD, tinted with the mage colour, on top of the cropped
        /// health and mana fills.
        /// </summary>
        private Texture2D HUDovelay;

        private Texture2D HUDmanabg;


        private Texture2D HUDhealth;

        /// <summary>
        /// Top-left corner of this mage's HUD. It is set by player index in the team constructor or
        /// in LoadContent, and otherwise stays at zero.
        /// </summary>
        private Vector2 HUDpos;

        
        private AnimationList mageTorso;
        /// <summary>
        /// Legs angle from the previous ChangeAnimState call, used there as the starting value
        /// before the current frame's angle is worked out.
        /// </summary>
        private float lastAngle;
        /// <summary>
        /// Stocked elements. addElement holds at most two, and fire reads the first entry to pick
        /// the spell family and the second to pick the variant.
        /// </summary>
        private List<ElementType> elements;
        /// <summary>
        /// Loaded spells waiting to be cast, each mapped to the icon drawn orbiting the mage. fire
        /// keeps at most five entries by removing the entry First returns before a sixth is added.
        /// </summary>
        private Dictionary<Spell, Texture2D> spellList;
        /// <summary>
        /// Loaded-spell count seen at the end of the last fire call. A difference from the current
        /// count makes fire rebuild the orbit angles and positions.
        /// </summary>
        private int spellListOldCount = 0;

        public List<Mage> shockedMages;
        public List<animatedSprite> animChainLight;
        /// <summary>
        /// Orbit position of each loaded spell, kept index-aligned with spellList and
        /// loadedRotations. Draw skips any icon whose index has no position yet.
        /// </summary>
        public List<Vector2> loadedPositions;
        /// <summary>
        /// Per-frame step added to every orbit angle. Update sets it to pi/32 each frame before
        /// using it.
        /// </summary>
        private float loadedRotation = 0;
        /// <summary>
        /// Orbit angle of each loaded spell in radians, index-aligned with spellList. Update
        /// advances each angle every frame and wraps it back to 0.
        /// </summary>
        public List<float> loadedRotations;
        /// <summary>
        /// World position of the stocked-spell preview icon, placed at an offset from the mage that
        /// turns with its rotation. Some fire(-1) previews spawn small particles here.
        /// </summary>
        private Vector2 loadedPosition = Vector2.Zero;

        /// <summary>
        /// HandleCollisions raises spellHits on a projectile's owner whenever one of that owner's
        /// projectiles touches another mage. Friendly touches count too, even when the projectile
        /// is only removed.
        /// </summary>
        public int heals, spellHits;

        /// <summary>
        /// Element of the active shield, or None for a plain shield. HandleInput re-picks it every
        /// frame from the held face button while shielded, resets it to None when unshielded, and
        /// sheildDrainMana resets it when that element's pool runs dry.
        /// </summary>
        public ElementType shieldElement;
        public ElementType ShieldElement
        {
            get { return shieldElement; }
            set { shieldElement = value; }
        }

        /// <summary>
        /// Tint for the shield sprite. HandleInput sets it when picking the element, and Draw
        /// overwrites it from shieldElement before drawing.
        /// </summary>
        protected Color shieldColor;

        /// <summary>
        /// Active status effects, ticked by applyEffects every Update. The DoT index fields refer
        /// to positions in this list.
        /// </summary>
        private List<Effect> effects;
        public List<Effect> Effects
        {
            get { return effects; }
            set { effects = value; }
        }

        /// <summary>
        /// While true, HandleInput skips all controls, and Update skips regeneration, channel
        /// drains and movement. Only a Stun effect sets it, and only that effect's expiry clears
        /// it.
        /// </summary>
        private bool stunned;

        /// <summary>
        /// In tutorial mode, Update makes this mage follow the controlling player's index, and
        /// LoadContent uses a fixed HUD slot and colour.
        /// </summary>
        public bool tutorial;
        /// <summary>
        /// Set once health reaches zero. It blocks all input and switches drawing and animation to
        /// the death sequence.
        /// </summary>
        public bool dying;

        /// <summary>
        /// Source of every texture and frame list used by this class. LoadContent, fire,
        /// HandleCollisions, Draw and ChangeAnimState all read from it.
        /// </summary>
        private TextureLoader TextureLoader;
        /// <summary>
        /// Passed to each spell constructor and set through the write-only EntityManager property.
        /// Collision and decal code instead use the static EntityManager.Entities and addDecal
        /// members.
        /// </summary>
        private EntityManager entityManager;
        public EntityManager EntityManager
        {
            set { entityManager = value; }
        }

        public int teamNum;

        /// <summary>
        /// Speed cap for stick walking. Channelling a Fire-Fire spell or sprinting lets the stick
        /// push speed up to twice this value, 14.
        /// </summary>
        private float maxVelocity;

        /// <summary>
        /// Aim point for targeted spells. It is reset to the mage's position when such a spell
        /// starts, and the right stick moves it while isAiming is true.
        /// </summary>
        private Vector2 crossHairPos;
        public Vector2 CrossHairPos
        {
            get { return crossHairPos; }
        }

        /// <summary>
        /// Facing in radians. 0 points up the screen (negative Y), and positive values turn
        /// clockwise, matching the value HandleInput derives from the right stick.
        /// </summary>
        private float rotation;
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// Tint for the torso, shadow, crosshair and HUD overlay. The team constructor picks it by
        /// team slot, and LoadContent picks it by player index in free-for-all or tutorial play.
        /// </summary>
        private Color color;

        /// <summary>
        /// Face-button states for this frame and the last. Stocking reacts only on a press edge, so
        /// holding a button stocks its element once.
        /// </summary>
        private bool aPushed, bPushed, xPushed, yPushed;
        private bool aWasPushed, bWasPushed, xWasPushed, yWasPushed;

        /// <summary>
        /// Fire input (right trigger or left mouse) this frame and last frame. The press edge
        /// starts a cast and the release edge finishes it.
        /// </summary>
        private bool shot, wasShot;
        /// <summary>
        /// Left-shoulder state, edge-detected so one press loads one stocked pair into spellList.
        /// </summary>
        private bool load, wasLoad;
        /// <summary>
        /// Right-shoulder state, edge-detected so one press either records the hotkey or restocks
        /// it once.
        /// </summary>
        private bool hotkey, wasHotkey;
        private bool wasOnScreen;

        /// <summary>
        /// HandleInput recomputes this every call from the left trigger or right mouse button.
        /// HandleCollisions and sheildDrainMana can also turn it off when mana is exhausted.
        /// </summary>
        private bool isShielded;
        public bool IsShielded
        {
            get { return isShielded; }
            set { isShielded = value; }
        }

        private bool isShhocked;
        public bool IsShocked
        {
            get { return isShhocked; }
            set { isShhocked = value; }
        }

        /// <summary>
        /// Copy of the shield flag taken at the end of HandleInput. It is also set when an
        /// exhausted shield breaks.
        /// </summary>
        protected bool wasShielded;

        /// <summary>
        /// While true, the right stick moves the crosshair instead of rotating the mage, shielding
        /// is cancelled, and Draw shows the crosshair. Nothing in this class assigns it except the
        /// IsAiming setter.
        /// </summary>
        private bool isAiming;
        public bool IsAiming
        {
            get { return isAiming; }
            set { isAiming = value; }
        }

        /// <summary>
        /// Copied from the fire input each frame, then cleared when anything is stocked, unless the
        /// stock is exactly Water then Air. While it is true, Update drains all four pools.
        /// </summary>
        protected bool magicMissling;
        /// <summary>
        /// radius is half the shadow texture width and is used for walls and collisions.
        /// crossHairRadius keeps the crosshair fully inside the screen.
        /// </summary>
        private int radius, crossHairRadius;
        /// <summary>
        /// num counts HandleInput calls, cycling through 1 to 101. A magic missile fires when num
        /// is a multiple of numToModBy, so a larger divisor means slower fire.
        /// </summary>
        private int num = 0, numToModBy = 7;
        /// <summary>
        /// HandleInput calls since construction, capped at 101. Face-button stocking waits until it
        /// exceeds 25.
        /// </summary>
        public int pause = 0;

        /// <summary>
        /// shootingSpell is the spell held or channelled between press and release, and may be
        /// null. hotkeySpell is a remembered pair whose elements the right shoulder restocks.
        /// </summary>
        private Spell shootingSpell, hotkeySpell;
        /// <summary>
        /// Preview icon returned by fire(-1) for the current stock, or null when nothing is
        /// stocked.
        /// </summary>
        private Texture2D loadedSpellTexture;
        private Texture2D crossHairTexture;

        /// <summary>
        /// Element pools that start at 100 and regenerate toward 100 in Update. Stocking,
        /// single-element casts, shields, sprinting, magic missiles and channelled spells all spend
        /// from them.
        /// </summary>
        public float eMana, fMana, wMana, aMana;
        private float health;
        public float Health
        {
            get { return health; }
            set { health = value; }
        }
        /// <summary>
        /// stockCost is paid for each element stocked. ssCost is paid again each time a single
        /// stocked element is fired.
        /// </summary>
        public int stockCost = 15, ssCost = 5;
        /// <summary>
        /// Index in effects of the damaging DoT currently allowed to emit particles, or -1 when
        /// none is. healNumApplied does the same for healing DoTs, so overlapping DoTs show only
        /// one particle stream of each kind.
        /// </summary>
        private int fireDoTNumApplied = -1;
        private int healNumApplied = -1;
        

        /// <summary>
        /// Free-for-all constructor. teamNum -1 leaves the HUD position and colour to LoadContent,
        /// which assigns them by player index.
        /// </summary>
        public Mage(Vector2 position, PlayerIndex index)
            : base(index, position, EntityType.Mage)
        {
            // -1 means no team. HandleCollisions treats a teamless mage as hostile to every
            // projectile owner.
            teamNum = -1;
            spellHits = 0;
            heals = 0;
            shockedMages = new List<Mage>();
            animChainLight = new List<animatedSprite>();
            fireDoTNumApplied = -1;
            healNumApplied = -1;

            maxVelocity = 7;
            health = 100f;

            // All four pools start full, and every mana check in this class compares against the 0
            // to 100 scale used here.
            eMana = fMana = wMana = aMana = 100f;

            isAlive = true;
            stunned = false;

            numToModBy = 7;
            ssCost = 5;

            stockCost = 15;

            crossHairPos = Vector2.Zero;
            crossHairRadius = 16;

            elements = new List<ElementType>();

            spellList = new Dictionary<Spell, Texture2D>();
            loadedPositions = new List<Vector2>();

            shieldElement = ElementType.None;

            effects = new List<Effect>();

            loadedRotations = new List<float>();
        }

        /// <summary>
        /// Team constructor. Team 0 gets red shades and any other team number gets blue shades,
        /// with teamPlayerNum 0 to 3 picking the shade. Other slot numbers leave color at its
        /// default value.
        /// </summary>
        public Mage(Vector2 position, PlayerIndex index, int team, int teamPlayerNum)
            : base(index, position, EntityType.Mage)
        {
            teamNum = team;
            spellHits = 0;
            heals = 0;
            shockedMages = new List<Mage>();
            animChainLight = new List<animatedSprite>();
            fireDoTNumApplied = -1;
            healNumApplied = -1;

            maxVelocity = 7;
            health = 100f;
            
            eMana = fMana = wMana = aMana = 100f;          

            isAlive = true;
            stunned = false;

            numToModBy = 7;
            ssCost = 5;

            stockCost = 15;

            crossHairPos = Vector2.Zero;
            crossHairRadius = 16;

            elements = new List<ElementType>();
            spellList = new Dictionary<Spell, Texture2D>();
            loadedPositions = new List<Vector2>();

            shieldElement = ElementType.None;

            effects = new List<Effect>();
            loadedRotations = new List<float>();

            // Player index picks one of four fixed HUD offsets, one per index.
            if (index == PlayerIndex.One)
            {
                HUDpos = new Vector2(0, 0);
            }
            else if (index == PlayerIndex.Two)
            {
                HUDpos = new Vector2(1080, 0);
            }
            else if (index == PlayerIndex.Three)
            {
                HUDpos = new Vector2(0, 520);
            }
            else if (index == PlayerIndex.Four)
            {
                HUDpos = new Vector2(1080, 520);
            }

            if (teamPlayerNum == 0)
            {
                if (teamNum == 0)
                    color = Color.Maroon;
                else
                    color = Color.DarkBlue;
            }
            else if (teamPlayerNum == 1)
            {
                if (teamNum == 0)
                    color = Color.IndianRed;
                else
                    color = Color.DarkCyan;
            }
            else if (teamPlayerNum == 2)
            {
                if (teamNum == 0)
                    color = Color.Crimson;
                else
                    color = Color.CornflowerBlue;
            }
            else if (teamPlayerNum == 3)
            {
                if (teamNum == 0)
                    color = Color.DarkRed;
                else
                    color = Color.CadetBlue;
            }
        }

        /// <summary>
        /// Builds the animations from TextureLoader.MageFrames, which needs at least 14 frames: 0-7
        /// are the leg run cycle, 8 the idle legs, 9-13 the torso cast, and 9 again the idle torso.
        /// It also shifts Position by half the shadow size, so each extra call shifts the mage
        /// again.
        /// </summary>
        public void LoadContent()
        {
            // HUD slot and colour by player index apply only to non-tutorial free-for-all mages.
            // Team mages keep their constructor values, and a teamless tutorial mage gets slot (0,
            // 0) and a fixed colour.
            if (!tutorial && teamNum == -1)
            {
                if (Index == PlayerIndex.One)
                {
                    HUDpos = new Vector2(0, 0);
                    color = Color.Blue;
                }
                else if (Index == PlayerIndex.Two)
                {
                    HUDpos = new Vector2(1080, 0);
                    color = Color.DarkGreen;
                }
                else if (Index == PlayerIndex.Three)
                {
                    HUDpos = new Vector2(0, 520);
                    color = Color.DarkRed;
                }
                else if (Index == PlayerIndex.Four)
                {
                    HUDpos = new Vector2(1080, 520);
                    color = Color.Yellow;
                }
            }
            else if (teamNum == -1)
            {
                HUDpos = new Vector2(0, 0);
                color = Color.DarkSlateBlue;
            }
            mageTexture = TextureLoader.mageShadow;
            shadow = TextureLoader.mageShadow;
            mageLegs = new AnimationList();
            List<Texture2D> animationFrames = new List<Texture2D>();
            for (int i = 0; i < 8; i++)
                animationFrames.Add(TextureLoader.MageFrames.ElementAt(i));
            animatedSprite run =
                new animatedSprite(animationFrames, 6, "run");

            mageLegs.add(run);
            animationFrames = new List<Texture2D>();
            animationFrames.Add(TextureLoader.MageFrames.ElementAt(8));
            animatedSprite idle =
                new animatedSprite(animationFrames, 1, "idle");
            mageLegs.add(idle);

            mageTorso = new AnimationList();
            animationFrames = new List<Texture2D>();
            for (int i = 9; i < 14; i++)
                animationFrames.Add(TextureLoader.MageFrames.ElementAt(i));

            animatedSprite cast =
                new animatedSprite(animationFrames, 3, "cast");
            mageTorso.add(cast);

            animationFrames = new List<Texture2D>();
            animationFrames.Add(TextureLoader.MageFrames.ElementAt(9));
            animatedSprite idle1 =
                new animatedSprite(animationFrames, 1, "idle");
            mageTorso.add(idle1);

            // The torso starts idle. The legs get their first activate call in ChangeAnimState.
            mageTorso.activate("idle");

            deathAnim = new animatedSprite(TextureLoader.mageDeathFrames, 10, "die", true);

            shieldTexture = TextureLoader.ShieldTexture;
            crossHairTexture = TextureLoader.CrossHairTexture;

            // The collision radius comes from the shadow texture, because mageTexture is assigned
            // that same texture above.
            radius = mageTexture.Width / 2;
            // Shifts the constructor's position by half the texture size. With a 48-pixel texture,
            // a mage constructed at (200, 200) ends up at (176, 176).
            Position = new Vector2(Position.X - mageTexture.Width / 2, Position.Y - mageTexture.Height / 2);

            HUDovelay = TextureLoader.HUDOverlayTextures;
            HUDmanabg = TextureLoader.HUDManaBGTexture;
            HUDhealth = TextureLoader.HUDHealthTexture;

            rotation = 0;
        }

        public List<ElementType> getElements()
        {
            return elements; 
        }

        /// <summary>
        /// Get effects that are currently changing this instance of a Mage
        /// </summary>
        /// <param name="e">The Effect object</param>
        public void addEffect(Effect e, List<ElementType> spellElements, Mage owner)
        {
            // Before any shield reduction, records the slot the effect would take when appended. A
            // positive Amount marks a damaging DoT and a negative one a heal; applyEffects uses
            // these indices to decide which DoT shows particles.
            if (e.Type == EffectType.DoT)
            {
                if (e.Amount > 0)
                {
                    fireDoTNumApplied = effects.Count();
                }
                else if (e.Amount < 0)
                {
                    healNumApplied = effects.Count();
                }
            }
            // Effects a mage applies to itself, such as self-heals, bypass the shield entirely.
            if (owner == this)
            {
                effects.Add(e);
                return;
            }
            if (!isShielded)
            {
                effects.Add(e);
            }
            else
            {
                // A plain shield halves damage and the effect's strength. Slow Amount is the
                // percent of velocity kept each tick, so it moves halfway toward 100: a slow of 40
                // becomes 40 + 60 * 0.5 = 70, which is a milder slow.
                if (shieldElement == ElementType.None)
                {
                    e.Damage = (e.Damage / 2);
                    if (e.Type == EffectType.DoT)
                    {
                        e.Amount = e.Amount * (1.0f / 2.0f);
                    }
                    else if (e.Type == EffectType.KnockBack)
                    {
                        e.NewVel = e.NewVel / 2;
                    }
                    else if (e.Type == EffectType.Stun)
                    {
                        e.LifeSpan = (int)(e.LifeSpan * (1.0f / 2.0f));
                    }
                    else if (e.Type == EffectType.Slow)
                    {
                        e.Amount = e.Amount + ((100 - e.Amount) * 0.5f);
                    }

                    effects.Add(e);
                    return;
                }
                // Elemental shield: percentage is the share blocked, chosen by comparing the
                // spell's first element with the shield. The same element blocks 100 percent. An
                // opposing element (Earth/Air or Fire/Water) blocks 25 percent and empties the
                // shield's own pool. Any other pairing blocks 75 percent. spellElements must not
                // be empty here.
                float percentage = 50.0f;
                int adjacency = checkAdjacency(spellElements.First(), shieldElement);
                if (adjacency < 0)
                {
                    percentage = 75.0f;
                }
                else if (adjacency > 0)
                {
                    percentage = 25.0f;

                    if (shieldElement == ElementType.Air)
                        aMana = 0;
                    if (shieldElement == ElementType.Earth)
                        eMana = 0;
                    if (shieldElement == ElementType.Fire)
                        fMana = 0;
                    if (shieldElement == ElementType.Water)
                        wMana = 0;
                }
                else
                {
                    percentage = 100.0f;
                }
                float per = percentage / 100.0f;
                // Damage keeps 1 - per of its value. With damage 20, a non-opposing shield leaves
                // (int)(20 * 0.25) = 5, and an opposing one leaves (int)(20 * 0.75) = 15.
                e.Damage = (int)(e.Damage * (1.0f - per));

                // A full block drops the effect without adding it, so applyEffects never sees it.
                if (per == 1f)
                    return;

                if (e.Type == EffectType.DoT)
                {
                    e.Amount = e.Amount * (1.0f - per);
                }
                else if (e.Type == EffectType.KnockBack)
                {
                    e.NewVel = e.NewVel * (1.0f - per);
                }
                else if (e.Type == EffectType.Stun)
                {
                    e.LifeSpan = (int)(e.LifeSpan * (1.0f - per));
                }
                else if (e.Type == EffectType.Slow)
                {
                    // A slow moves toward 100 by the unblocked share, so a slow of 40 under an
                    // opposing shield becomes 40 + 60 * 0.75 = 85.
                    e.Amount = e.Amount + ((100 - e.Amount) * (1.0f - per));
                }
                effects.Add(e);
            }

        }

        public void clearStocked()
        {
            elements.Clear();
        }


        /// <summary>
        /// Returns 0 for equal elements and 1 for the opposing pairs Earth/Air and Fire/Water in
        /// either order. Every other pair returns -1, including any pair that involves None.
        /// </summary>
        public int checkAdjacency(ElementType e1, ElementType e2)
        {
            if (e1 == e2)
            {
                return 0;
            }
            else if (e1 == ElementType.Earth && e2 == ElementType.Air ||
                e1 == ElementType.Air && e2 == ElementType.Earth ||
                e1 == ElementType.Fire && e2 == ElementType.Water ||
                e1 == ElementType.Water && e2 == ElementType.Fire)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        #region Input Handling

        public override void HandleInput(InputState input, GameTime gameTime)
        {
            // A dying mage ignores all input. A stunned mage still advances the pause counter and
            // runs the null check below, but skips everything else.
            if (!dying)
            {
                if (pause < 101) pause++;
                // The pause counter has already advanced by the time a null input throws.
                if (input == null)
                    throw new ArgumentNullException("input");

                // The PlayerIndex value indexes the per-player gamepad arrays held by InputState.
                int i = (int)Index;

                GamePadState currentGamePadState = input.CurrentGamePadStates[i];

                KeyboardState keyState = Microsoft.Xna.Framework.Input.Keyboard.GetState();

                bool gamePadDisconnected = !currentGamePadState.IsConnected &&
                                           input.GamePadWasConnected[i];

                if (!stunned)
                {
                    // Thumbstick Y is positive when pushed up, so it is negated to match screen
                    // coordinates, where Y grows downward.
                    Vector2 lStick = currentGamePadState.ThumbSticks.Left;
                    lStick.Y = -lStick.Y;

                    // While channelling a Fire-Fire spell, the mage accelerates by 1.5 times the
                    // stick and may reach twice maxVelocity.
                    if (shootingSpell != null && shootingSpell.elements.Count() > 1 && shootingSpell.elements.First() == ElementType.Fire && shootingSpell.elements.ElementAt(1) == ElementType.Fire)
                    {
                        // The cap only blocks further acceleration. The 0.9 damping on the next
                        // line always runs, so speed decays whenever input stops.
                        if ((Velocity + (1.5f * lStick)).Length() < 2 * maxVelocity)
                            Velocity = Velocity + (1.5f * lStick);
                        Velocity = (Velocity * 0.9f);
                    }
                    else if (currentGamePadState.Buttons.LeftStick == ButtonState.Pressed &&
                            fMana > 0 && aMana > 0 && wMana > 0 && eMana > 0)
                    {
                        if ((Velocity + (2.0f * lStick)).Length() < 2 * maxVelocity)
                        {
                            Velocity = Velocity + (2.0f * lStick);
                        }
                        Velocity = (Velocity * 0.9f);
                        fMana -= 0.6f;
                        wMana -= 0.6f;
                        aMana -= 0.6f;
                        eMana -= 0.6f;

                    }
                    else
                    {
                        // k splits maxVelocity into the keyboard step, so each held WASD key adds
                        // 7 / 8 = 0.875 per call. Unlike the stick, this step is not capped.
                        float k;

                        k = 8.0f;

                        KeyboardState myKeystate = Keyboard.GetState();

                        // The stick adds its full deflection per call, but only while the result
                        // stays under maxVelocity.
                        if ((Velocity + lStick).Length() < maxVelocity)
                        {
                            Velocity = Velocity + lStick;
                        }

                        if (myKeystate.IsKeyDown(Keys.W))
                        {
                            Velocity = Velocity - new Vector2(0, maxVelocity / k);
                        }

                        if (myKeystate.IsKeyDown(Keys.S))
                        {
                            Velocity = Velocity + new Vector2(0, maxVelocity / k);
                        }

                        if (myKeystate.IsKeyDown(Keys.A))
                        {
                            Velocity = Velocity - new Vector2(maxVelocity / k, 0);
                        }
                        if (myKeystate.IsKeyDown(Keys.D))
                        {
                            Velocity = Velocity + new Vector2(maxVelocity / k, 0);
                        }

                        // Damping of 0.9 per call creates a terminal speed. Holding one key, v =
                        // 0.9 * (v + 0.875) settles at 7.875.
                        Velocity = (Velocity * 0.9f);
                    }

                    // Speeds under 0.4 snap to zero, so ChangeAnimState sees a stopped mage and
                    // switches the legs to idle.
                    if (Velocity.Length() < .4)
                    {
                        Velocity = Vector2.Zero;
                    }

                    Vector2 newpos = new Vector2(Velocity.X + Position.X, Velocity.Y + Position.Y);

                    //1280 | 720
                    if (newpos.X - radius < 0 || newpos.X + radius > 1280)
                    {
                        // Only the axis that would carry the mage's circle past the 1280 by 720
                        // bounds is zeroed, so the mage can still slide along a wall.
                        Velocity = new Vector2(0, Velocity.Y);
                    }
                    if (newpos.Y - radius < 0 || newpos.Y + radius > 720)
                    {
                        Velocity = new Vector2(Velocity.X, 0);
                    }

                    Vector2 rStick = currentGamePadState.ThumbSticks.Right;

                    // Without aiming, the right stick either steers the held spell or sets the
                    // facing rotation.
                    if (!isAiming)
                    {

                        if (shootingSpell != null)
                        {
                            if (shootingSpell.elements.Count() > 1)
                            {

                                //direction control of fireboll
                                if (shootingSpell.elements.ElementAt(0) == ElementType.Fire && shootingSpell.elements.ElementAt(1) == ElementType.Earth)
                                {
                                    // Held Fire-Earth fireball: the stick adds 2 per axis while
                                    // that axis's speed is under 7. At 7 or more, any stick input
                                    // instead damps that axis by 0.8, so the ball can change
                                    // direction but not keep speeding up.
                                    if (rStick != Vector2.Zero)
                                        rStick.Normalize();
                                    FireBall f = (FireBall)shootingSpell;
                                    if (Math.Abs(f.fireBallProjectile.Velocity.X) < 7)
                                    {
                                        f.fireBallProjectile.Velocity = f.fireBallProjectile.Velocity + (2f * new Vector2(rStick.X, 0));
                                    }
                                    else
                                    {
                                        if (rStick != Vector2.Zero)
                                        {
                                            f.fireBallProjectile.Velocity = new Vector2(f.fireBallProjectile.Velocity.X * 0.8f, f.fireBallProjectile.Velocity.Y);
                                        }
                                    }

                                    if (Math.Abs(f.fireBallProjectile.Velocity.Y) < 7)
                                    {
                                        f.fireBallProjectile.Velocity = f.fireBallProjectile.Velocity + (2f * new Vector2(0, -rStick.Y));
                                    }
                                    else
                                    {
                                        if (rStick != Vector2.Zero)
                                        {
                                            f.fireBallProjectile.Velocity = new Vector2(f.fireBallProjectile.Velocity.X, f.fireBallProjectile.Velocity.Y * 0.8f);
                                        }
                                    }
                                }
                                else if (shootingSpell.elements.ElementAt(0) == ElementType.Earth && shootingSpell.elements.ElementAt(1) == ElementType.Earth)
                                {
                                    // Held Earth-Earth wall: the stick moves the newest trail
                                    // segment 2 pixels per call, with stick Y negated to get
                                    // screen direction.
                                    if (rStick != Vector2.Zero)
                                        rStick.Normalize();
                                    SpikyWall stunWall = (SpikyWall)shootingSpell;

                                    stunWall.trailents.Last().Position += 2f * new Vector2(rStick.X, -rStick.Y);
                                }
                                else if (shootingSpell.elements.ElementAt(0) == ElementType.Fire && shootingSpell.elements.ElementAt(1) == ElementType.Air)
                                {
                                    //move all rings at once off from mage rotation
                                    RingOfFire fireRing = (RingOfFire)shootingSpell;

                                    // Held Fire-Air ring: each unfired projectile moves out by 2
                                    // per call while closer than 60 * stick length + 30, so full
                                    // tilt lets it reach 90. With the stick released, it moves
                                    // back in by 2 down to 30.
                                    for (int i2 = 0; i2 < fireRing.numOfProjs; i2++)
                                    {
                                        if (!fireRing.projectiles.ElementAt(i2).shot)
                                        {
                                            float stickLength = rStick.Length();

                                            if (fireRing.projectiles.ElementAt(i2).distance < ((60 * stickLength) + 30) && rStick != Vector2.Zero)
                                                fireRing.projectiles.ElementAt(i2).distance = fireRing.projectiles.ElementAt(i2).distance + 2;

                                            if (rStick == Vector2.Zero)
                                                if (fireRing.projectiles.ElementAt(i2).distance > 30)
                                                    fireRing.projectiles.ElementAt(i2).distance = fireRing.projectiles.ElementAt(i2).distance - 2;
                                        }
                                    }

                                }
                            }
                            else
                            {
                                //roation tied to right thumbstick
                                if (rStick != Vector2.Zero)
                                {
                                    if (rStick != Vector2.Zero)
                                        rStick.Normalize();
                                    if (rStick.X >= 0 || rStick.X <= 0 || rStick.Y >= 0 || rStick.Y <= 0)
                                    {
                                        if (rStick.Y * rStick.Y + rStick.X * rStick.X >= .95)
                                        {
                                            // acos of the normalised Y gives 0 for stick up and
                                            // pi/2 for stick right. Negating for leftward X covers
                                            // the left half, so stick left gives -pi/2.
                                            rotation = (float)Math.Acos(rStick.Y);
                                            if (rStick.X < 0) rotation = -rotation;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            //roation tied to right thumbstick

                            if (rStick != Vector2.Zero)
                            {
                                if (rStick != Vector2.Zero)
                                    rStick.Normalize();
                                if (rStick.X >= 0 || rStick.X <= 0 || rStick.Y >= 0 || rStick.Y <= 0)
                                {
                                    if (rStick.Y * rStick.Y + rStick.X * rStick.X >= .95)
                                    {
                                        rotation = (float)Math.Acos(rStick.Y);
                                        if (rStick.X < 0) rotation = -rotation;
                                    }
                                }
                            }
                        }

                        // Arrow keys turn the mage by pi/8 per call. Left subtracts 2pi once
                        // rotation reaches 2pi. Right sets rotation to exactly 2pi once it reaches
                        // 0 or below.
                        if (keyState.IsKeyDown(Keys.Left))
                        {
                            rotation = rotation + (float)(Math.PI / 8);
                            if (rotation >= MathHelper.TwoPi)
                                rotation = rotation - MathHelper.TwoPi;
                        }
                        else if (keyState.IsKeyDown(Keys.Right))
                        {
                            rotation = rotation - (float)(Math.PI / 8);
                            if (rotation <= 0)
                                rotation = MathHelper.TwoPi;
                        }
                    }
                    else
                    {
                        // The crosshair moves 9 pixels per call at full tilt. Each axis is dropped
                        // separately if it would carry the 16-pixel crosshair radius off the 1280
                        // by 720 screen.
                        rStick.Y = -rStick.Y;
                        Vector2 testpos = crossHairPos + 9 * rStick;
                        if (testpos.X - crossHairRadius < 0 || testpos.X + crossHairRadius > 1280)
                        {
                            rStick.X = 0;
                        }
                        if (testpos.Y - crossHairRadius < 0 || testpos.Y + crossHairRadius > 720)
                        {
                            rStick.Y = 0;
                        }
                        crossHairPos += 9 * rStick;
                    }

                    //if player is not shielding and not aiming them elements can be stocked
                    if ((!isShielded && !isAiming) || shootingSpell != null)
                    {
                        // Face buttons are ignored for the first 25 calls after construction,
                        // until pause exceeds 25.
                        if (pause > 25)
                        {
                            aPushed = currentGamePadState.Buttons.A == ButtonState.Pressed;
                            if (aPushed && !aWasPushed)
                            {
                                // Stocking needs strictly more than stockCost left, so with eMana
                                // at exactly 15 the press does nothing.
                                if (eMana - stockCost > 0)
                                {
                                    addElement(ElementType.Earth);
                                    eMana -= stockCost;
                                }
                            }
                            aWasPushed = aPushed;

                            bPushed = currentGamePadState.Buttons.B == ButtonState.Pressed;
                            if (bPushed && !bWasPushed)
                            {
                                if (fMana - stockCost > 0)
                                {
                                    addElement(ElementType.Fire);
                                    fMana -= stockCost;
                                }
                            }
                            bWasPushed = bPushed;

                            xPushed = currentGamePadState.Buttons.X == ButtonState.Pressed;
                            if (xPushed && !xWasPushed)
                            {
                                if (wMana - stockCost > 0)
                                {
                                    addElement(ElementType.Water);
                                    wMana -= stockCost;
                                }
                            }
                            xWasPushed = xPushed;

                            yPushed = currentGamePadState.Buttons.Y == ButtonState.Pressed;
                            if (yPushed && !yWasPushed)
                            {
                                if (aMana - stockCost > 0)
                                {
                                    addElement(ElementType.Air);
                                    aMana -= stockCost;
                                }
                            }
                            yWasPushed = yPushed;

                        }
                    }

                    //sheild
                    isShielded = currentGamePadState.Triggers.Left > 0f;

                    // The right mouse button can raise a shield that the left trigger did not.
                    MouseState mouse = Mouse.GetState();

                    if (!isShielded)
                    {
                        if (mouse.RightButton == ButtonState.Pressed)
                            isShielded = true;
                    }

                    // Aiming or holding a spell cancels the shield, even while the trigger is
                    // held.
                    if (isAiming || shootingSpell != null)
                        isShielded = false;

                    if (isShielded)
                    {
                        // Raising a shield discards the stocked elements on every frame it is
                        // held; the mana paid to stock them is not returned.
                        elements.Clear();

                        // An elemental shield whose pool is at 1 or below falls back to a plain
                        // shield. A plain shield with all four pools at 1 or below drops entirely.
                        if (shieldElement != ElementType.None)
                        {
                            if ((shieldElement == ElementType.Earth && eMana <= 1) ||
                                (shieldElement == ElementType.Fire && fMana <= 1) ||
                                (shieldElement == ElementType.Water && wMana <= 1) ||
                                (shieldElement == ElementType.Air && aMana <= 1))
                            {
                                shieldElement = ElementType.None;
                            }
                        }
                        else
                        {
                            if (shieldElement == ElementType.None && eMana <= 1 && wMana <= 1 && fMana <= 1 && aMana <= 1)
                            {
                                isShielded = false;
                                wasShielded = true;
                            }
                        }

                        // A held face button picks the shield element, checked in the order A
                        // Earth, B Fire, X Water, Y Air, and needs at least 2 of that mana. With
                        // no button held the shield is plain, so releasing the button reverts it
                        // the same frame.
                        if (currentGamePadState.Buttons.A == ButtonState.Pressed && eMana >= 2)
                        {
                            shieldElement = ElementType.Earth;
                            shieldColor = Color.Green;
                        }
                        else if (currentGamePadState.Buttons.B == ButtonState.Pressed && fMana >= 2)
                        {
                            shieldElement = ElementType.Fire;
                            shieldColor = Color.Red;
                        }
                        else if (currentGamePadState.Buttons.X == ButtonState.Pressed && wMana >= 2)
                        {
                            shieldElement = ElementType.Water;
                            shieldColor = Color.Blue;
                        }
                        else if (currentGamePadState.Buttons.Y == ButtonState.Pressed && aMana >= 2)
                        {
                            shieldElement = ElementType.Air;
                            shieldColor = Color.Yellow;
                        }
                        else
                        {
                            shieldElement = ElementType.None;
                            shieldColor = Color.White;
                        }
                    }
                    else
                    {
                        if (!isShielded)
                        {
                            shieldElement = ElementType.None;
                        }
                    }

                    //spell control start

                    shot = currentGamePadState.Triggers.Right > .1;

                    // The left mouse button also counts as firing, alongside a right trigger past
                    // 0.1.
                    if (mouse.LeftButton == ButtonState.Pressed)
                        shot = true;

                    magicMissling = shot;

                    // Magic missiles fire only when nothing is stocked or loaded, on calls where
                    // num is a multiple of numToModBy. With 7, that is num 7, 14 and so on up to
                    // 98: 14 shots per 101-call cycle.
                    if (elements.Count() == 0 && spellList.Count() == 0)
                    {
                        if (shot && num % numToModBy == 0)
                        {
                            // When all four pools are at 1 or below, the fire rate slows to every
                            // 12th call. It returns to every 7th once all four are at 10 or above;
                            // in between, the last divisor stays.
                            if (aMana <= 1.0f && eMana <= 1.0f && fMana <= 1.0f && wMana <= 1.0f)
                            {
                                numToModBy = 12;
                            }
                            else if (aMana >= 10.0f && eMana >= 10.0f && fMana >= 10.0f && wMana >= 10.0f)
                            {
                                numToModBy = 7;
                            }

                            if (magicMissling)
                            {
                                fire(-5, gameTime);
                            }
                        }
                    }
                    else
                    {
                        // Stocking anything stops the magic-missile drain in Update, except for
                        // exactly Water then Air.
                        if (!(elements.Count() == 2 && elements.First() == ElementType.Water && elements.ElementAt(1) == ElementType.Air))
                            magicMissling = false;
                    }

                    if (shot && !wasShot)
                    {
                        // A single element can be fired repeatedly. Each press pays ssCost (5)
                        // from that pool, on top of the original stock cost, and the element stays
                        // stocked because fire(1) keeps one-element lists.
                        if (elements.Count == 1)
                        {
                            if (elements.First() == ElementType.Earth)
                            {
                                if (eMana - ssCost >= 0)
                                {
                                    eMana -= ssCost;
                                    fire(0, gameTime);
                                }
                            }
                            else if (elements.First() == ElementType.Fire)
                            {
                                if (fMana - ssCost >= 0)
                                {
                                    fMana -= ssCost;
                                    fire(0, gameTime);
                                }
                            }
                            else if (elements.First() == ElementType.Water)
                            {
                                if (wMana - ssCost >= 0)
                                {
                                    wMana -= ssCost;
                                    fire(0, gameTime);
                                }
                            }
                            else if (elements.First() == ElementType.Air)
                            {
                                if (aMana - ssCost >= 0)
                                {
                                    aMana -= ssCost;
                                    fire(0, gameTime);
                                }
                            }
                        }
                        else if (elements.Count() != 0 || spellList.Count() != 0)
                        {
                            // A stocked pair is cast ahead of any loaded spell. With nothing
                            // stocked, the first loaded spell becomes the held spell, and the
                            // crosshair restarts at the mage.
                            if (elements.Count() != 0)
                            {
                                fire(0, gameTime);
                            }
                            else if (spellList.Count() != 0)
                            {

                                crossHairPos = Position;
                                shootingSpell = spellList.First().Key;
                                shootingSpell.onPress();
                            }
                        }
                    }

                    //if spell that can be aimed if on release casts spell
                    if (wasShot && !shot)
                    {
                        // On release, a stocked list goes to fire(1). Otherwise the held loaded
                        // spell is released, and the first entries of spellList, loadedRotations
                        // and loadedPositions are removed together so the three stay aligned.
                        if (elements.Count() != 0)
                            fire(1, gameTime);
                        else if (spellList.Count() != 0)
                        {
                            if (shootingSpell != null)
                                shootingSpell.onRelease();
                            spellList.Remove(spellList.First().Key);
                            if (loadedPositions.Count > 0)
                                loadedRotations.Remove(loadedRotations.First());
                            if (loadedPositions.Count > 0)
                                loadedPositions.Remove(loadedPositions.First());
                            shootingSpell = null;

                        }
                        else if (hotkeySpell != null)
                        {

                            if (shootingSpell != null)
                                shootingSpell.onRelease();
                            shootingSpell = null;

                        }
                    }

                    // The left shoulder loads the stocked pair for later use.
                    load = currentGamePadState.Buttons.LeftShoulder == ButtonState.Pressed;

                    // Loading needs at least two elements; fire(2) stores the spell and clears the
                    // stock.
                    if (load && !wasLoad)
                        if (elements.Count() > 1)
                            fire(2, gameTime);

                    wasLoad = load;

                    hotkey = currentGamePadState.Buttons.RightShoulder == ButtonState.Pressed;
                    // With no hotkey set, a stocked pair is recorded as the hotkey, and the stock
                    // stays. Once a hotkey is set, each press restocks its elements through
                    // loadHotKeySpell at full stock cost.
                    if (hotkey && !wasHotkey)
                    {
                        if (hotkeySpell == null)
                        {
                            if (elements.Count > 1)
                            {
                                fire(3, gameTime);
                            }
                        }
                        else
                        {
                            loadHotKeySpell();
                        }
                    }
                    wasHotkey = hotkey;

                    // D-pad left empties the stock and D-pad right forgets the hotkey, both only
                    // while not aiming.
                    if (currentGamePadState.DPad.Left == ButtonState.Pressed && !isAiming)
                    {
                        elements.Clear();
                    }

                    if (currentGamePadState.DPad.Right == ButtonState.Pressed && !isAiming)
                    {
                        hotkeySpell = null;
                    }

                    wasShielded = isShielded;
                    wasShot = shot;

                    //for ranged shooting
                    if (num > 100)
                        num = 0;
                    // num wraps from 101 back to 1, so it never returns to its initial 0.
                    num++;
                }
            }
        }

        public void loadHotKeySpell()
        {
            // Restocks the hotkey's elements in order at stockCost each, and here a pool may reach
            // exactly 0. Elements are appended directly rather than through addElement, so
            // existing stock stays ahead of them. The first unaffordable element ends the method,
            // leaving the ones already added stocked and paid for.
            if (hotkeySpell != null)
            {
                foreach (ElementType e in hotkeySpell.elements)
                {
                    if (e == ElementType.Water)
                    {
                        if (wMana - stockCost >= 0)
                        {
                            wMana -= stockCost;
                            elements.Add(ElementType.Water);
                        }
                        else
                        {
                            return;
                        }
                    }
                    if (e == ElementType.Fire)
                    {
                        if (fMana - stockCost >= 0)
                        {
                            fMana -= stockCost;
                            elements.Add(ElementType.Fire);
                        }
                        else
                        {
                            return;
                        }
                    }
                    if (e == ElementType.Earth)
                    {
                        if (eMana - stockCost >= 0)
                        {
                            eMana -= stockCost;
                            elements.Add(ElementType.Earth);
                        }
                        else
                        {
                            return;
                        }
                    }
                    if (e == ElementType.Air)
                    {
                        if (aMana - stockCost >= 0)
                        {
                            aMana -= stockCost;
                            elements.Add(ElementType.Air);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        }

        public void addElement(ElementType e)
        {
            // Keeps a two-slot queue. With [Fire, Earth] stocked, adding Water drops Fire and
            // gives [Earth, Water], which changes the pair's spell.
            if (elements.Count() >= 2)
            {
                elements.RemoveAt(0);
            }
            elements.Add(e);
        }

        public void clearElements()
        {
            elements.Clear();
        }

        /// <summary>
        /// Mode i picks the action: -5 magic missile, -1 preview icon, 0 cast or start holding, 1
        /// release, 2 store in spellList, 3 record as hotkey. Modes other than -5 and 1 read
        /// elements.First(), so something must be stocked. The icon index is 5 times the first
        /// element's place in Earth, Fire, Water, Air, plus 0 for a single element or 1 to 4 for
        /// the second; Water then Fire gives 12. Only -1 returns an icon.
        /// </summary>
        public Texture2D fire(int i, GameTime gameTime)
        {
            if (i == 2)
            {
                // A sixth loaded spell first evicts the entry First returns, before the new spell
                // is added further down.
                if (spellList.Count == 5)
                {
                    spellList.Remove(spellList.First().Key);
                }
            }

            if (i == 0)
            {
                // Casting shows the torso cast animation; ChangeAnimState switches it back to idle
                // when it finishes.
                mageTorso.activate("cast");
                mageTorso.setDelay(6);
            }
            else if (i == 1)
            {
                // Release returns here for every stock, ending any held spell. A single stocked
                // element survives so it can be fired again, while longer stocks are cleared.
                if (shootingSpell != null)
                {
                    shootingSpell.onRelease();
                    shootingSpell = null;
                }
                if (elements.Count() != 1)
                    elements.Clear();
                return null;
            }
            else if (i == -5)
            {
                mageTorso.activate("cast");
                mageTorso.setDelay(2);
                // The magic missile always uses the last spell texture and never touches the
                // stock.
                MagicMissle mmSpell = new MagicMissle(this, TextureLoader.SpellTextures.Last(), entityManager);
                mmSpell.onPress();
                return null;
            }

            if (elements.First() == ElementType.Earth)
            {
                // Single elements handle only preview and cast; modes 2 and 3 do nothing for them.
                if (elements.Count() == 1)
                {
                    if (i == -1)
                    {
                        return TextureLoader.SpellTextures.ElementAt(0);
                    }
                    else if (i == 0)
                    {
                        EarthBolt eb = new EarthBolt(this, TextureLoader.SpellTextures.ElementAt(0), entityManager);
                        eb.onPress();
                    }
                }
                else
                {
                    if (elements.ElementAt(1) == ElementType.Earth)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(1);
                        }
                        else if (i == 0)
                        {
                            // Held spells are kept in shootingSpell, so HandleInput can steer them
                            // and Update can drain mana until release.
                            SpikyWall sw = new SpikyWall(this, TextureLoader.SpellTextures.ElementAt(1), entityManager);
                            sw.onPress();
                            shootingSpell = sw;
                        }
                        else if (i == 1)
                        {
                            if (shootingSpell != null)
                                shootingSpell.onRelease();
                            shootingSpell = null;
                            elements.Clear();
                        }
                        else if (i == 2)
                        {
                            // Stored spells are constructed now but not pressed. onPress runs
                            // later, when HandleInput takes the first entry from spellList.
                            spellList.Add(new SpikyWall(this, TextureLoader.SpellTextures.ElementAt(1), entityManager),
                                TextureLoader.SpellTextures.ElementAt(1));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            // The hotkey instance is only read for its elements and checked for
                            // null; the stock is not cleared when it is recorded.
                            hotkeySpell = new SpikyWall(this, TextureLoader.SpellTextures.ElementAt(1), entityManager);
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Fire)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(2);
                        }
                        else if (i == 0)
                        {
                            Eruption e = new Eruption(this, TextureLoader.SpellTextures.ElementAt(2), entityManager, TextureLoader);
                            e.onPress();
                            // Targeted spells reset the crosshair to the mage, so aiming starts
                            // from its position.
                            crossHairPos = Position;
                            shootingSpell = e;
                        }
                        else if (i == 1)
                        {
                            shootingSpell.onRelease();
                            shootingSpell = null;
                            elements.Clear();
                        }
                        else if (i == 2)
                        {
                            spellList.Add(new Eruption(this, TextureLoader.SpellTextures.ElementAt(2), entityManager, TextureLoader),
                                TextureLoader.SpellTextures.ElementAt(2));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new Eruption(this, TextureLoader.SpellTextures.ElementAt(2), entityManager, TextureLoader);
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Water)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(3);
                        }
                        else if (i == 0)
                        {
                            HealSelf hs = new HealSelf(this, TextureLoader.SpellTextures.ElementAt(3));
                            // HealSelf is pressed without becoming the held spell, so release has
                            // nothing to end and only clears the stock.
                            hs.onPress();
                        }
                        else if (i == 1)
                        {
                            elements.Clear();
                        }
                        else if (i == 2)
                        {
                            spellList.Add(new HealSelf(this, TextureLoader.SpellTextures.ElementAt(3)),
                                TextureLoader.SpellTextures.ElementAt(3));

                            elements.Clear();
                            Console.Out.WriteLine("SpellList Size: " + spellList.Count());
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new HealSelf(this, TextureLoader.SpellTextures.ElementAt(3));
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Air)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(4);
                        }
                        else if (i == 0)
                        {
                            PoisonCloud p = new PoisonCloud(this, TextureLoader.SpellTextures.ElementAt(4), entityManager);
                            p.onPress();
                            shootingSpell = p;
                           
                            crossHairPos = Position;
                        }
                        else if (i == 1)
                        {
                            if (shootingSpell != null)
                                shootingSpell.onRelease();
                            shootingSpell = null;
                            elements.Clear();
                        }
                        else if (i == 2)
                        {
                            spellList.Add(new PoisonCloud(this, TextureLoader.SpellTextures.ElementAt(4), entityManager),
                                TextureLoader.SpellTextures.ElementAt(4));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new PoisonCloud(this, TextureLoader.SpellTextures.ElementAt(4), entityManager);
                        }
                    }
                }
            }
            else if (elements.First() == ElementType.Fire)
            {
                if (elements.Count() == 1)
                {
                    if (i == -1)
                    {
                        // Some previews spawn small particles at the preview position on every
                        // frame the icon is shown.
                        Game1.particleMan.addTinyFire(loadedPosition);
                        return TextureLoader.SpellTextures.ElementAt(5);
                    }
                    else if (i == 0)
                    {
                        FireBolt fb = new FireBolt(this, TextureLoader.SpellTextures.ElementAt(5), entityManager);
                        fb.onPress();
                    }
                }
                else
                {
                    if (elements.ElementAt(1) == ElementType.Earth)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(6);
                        }
                        else if (i == 0)
                        {
                            FireBall f = new FireBall(this, TextureLoader.SpellTextures.ElementAt(6), entityManager);
                            f.onPress();
                            shootingSpell = f;
                        }
                        else if (i == 1)
                        {
                            if (shootingSpell != null)
                                shootingSpell.onRelease();
                            shootingSpell = null;
                            elements.Clear();
                        }
                        else if (i == 2)
                        {
                            spellList.Add(new FireBall(this, TextureLoader.SpellTextures.ElementAt(6), entityManager),
                              TextureLoader.SpellTextures.ElementAt(6));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new FireBall(this, TextureLoader.SpellTextures.ElementAt(6), entityManager);
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Fire)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(7);
                        }
                        else if (i == 0)
                        {
                            FireTrail f = new FireTrail(this, TextureLoader.SpellTextures.ElementAt(7), entityManager);
                            shootingSpell = f;
                            f.onPress();
                        }
                        else if (i == 1)
                        {
                            if (shootingSpell != null)
                                shootingSpell.onRelease();
                            shootingSpell = null;
                            elements.Clear();
                        }
                        else if (i == 2)
                        {
                            spellList.Add(new FireTrail(this, TextureLoader.SpellTextures.ElementAt(7), entityManager),
                                TextureLoader.SpellTextures.ElementAt(7));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new FireTrail(this, TextureLoader.SpellTextures.ElementAt(7), entityManager);
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Water)
                    {
                        if (i == -1)
                        {
                            Game1.particleMan.addTinyFog(loadedPosition);
                            return TextureLoader.SpellTextures.ElementAt(8);
                        }
                        else if (i == 0)
                        {
                            Fog f = new Fog(this, TextureLoader.SpellTextures.ElementAt(8), entityManager);
                            crossHairPos = Position;
                            f.onPress();
                            shootingSpell = f;
                        }
                        else if (i == 1)
                        {
                            shootingSpell.onRelease();
                            shootingSpell = null;
                            elements.Clear();
                        }
                        else if (i == 2)
                        {
                            spellList.Add(new Fog(this, TextureLoader.SpellTextures.ElementAt(8), entityManager),
                           TextureLoader.SpellTextures.ElementAt(8));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new Fog(this, TextureLoader.SpellTextures.ElementAt(8), entityManager);
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Air)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(9);
                        }
                        else if (i == 0)
                        {
                            RingOfFire ro = new RingOfFire(this, TextureLoader.SpellTextures.ElementAt(9), entityManager);
                            ro.onPress();
                            shootingSpell = ro;
                        }
                        else if (i == 1)
                        {
                            if (shootingSpell != null)
                                shootingSpell.onRelease();
                            shootingSpell = null;
                            elements.Clear();
                        }
                        else if (i == 2)
                        {
                            spellList.Add(new RingOfFire(this, TextureLoader.SpellTextures.ElementAt(9), entityManager),
                                TextureLoader.SpellTextures.ElementAt(9));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new RingOfFire(this, TextureLoader.SpellTextures.ElementAt(9), entityManager);
                        }
                    }
                }
            }
            else if (elements.First() == ElementType.Water)
            {
                if (elements.Count() == 1)
                {
                    if (i == -1)
                    {
                        return TextureLoader.SpellTextures.ElementAt(10);
                    }
                    else if (i == 0)
                    {
                        WaterBolt wp = new WaterBolt(this, TextureLoader.SpellTextures.ElementAt(10), entityManager);
                        wp.onPress();
                    }
                }
                else
                {
                    if (elements.ElementAt(1) == ElementType.Earth)
                    {
                        if (i == -1)
                        {
                            // TotalGameTime.Milliseconds is only the millisecond part of the total
                            // time, so these particles appear on frames where that part is a
                            // multiple of 4.
                            if (gameTime.TotalGameTime.Milliseconds % 4 == 0)
                                Game1.particleMan.addTinyCureConditions(loadedPosition);
                            return TextureLoader.SpellTextures.ElementAt(11);
                        }
                        else if (i == 0)
                        {
                            CureConditions cc = new CureConditions(this, TextureLoader.SpellTextures.ElementAt(11));
                            cc.onPress();
                            // Cure conditions clears the stock immediately on cast, rather than
                            // waiting for release.
                            elements.Clear();
                        }
                        if (i == 2)
                        {
                            spellList.Add(new CureConditions(this, TextureLoader.SpellTextures.ElementAt(11)),
                            TextureLoader.SpellTextures.ElementAt(11));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new CureConditions(this, TextureLoader.SpellTextures.ElementAt(11));
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Fire)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(12);
                        }
                        else if (i == 0)
                        {
                            IceBomb ib = new IceBomb(this, TextureLoader.SpellTextures.ElementAt(12), entityManager);
                            shootingSpell = ib;
                            shootingSpell.onPress();
                        }
                        if (i == 2)
                        {
                            spellList.Add(new IceBomb(this, TextureLoader.SpellTextures.ElementAt(12), entityManager),
                           TextureLoader.SpellTextures.ElementAt(12));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new IceBomb(this, TextureLoader.SpellTextures.ElementAt(12), entityManager);
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Water)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(13);
                        }
                        else if (i == 0)
                        {
                            Blizzard b = new Blizzard(this, TextureLoader.SpellTextures.ElementAt(13), entityManager);
                            b.onPress();
                            shootingSpell = b;
                            crossHairPos = Position;
                        }
                        if (i == 2)
                        {
                            spellList.Add(new Blizzard(this, TextureLoader.SpellTextures.ElementAt(13), entityManager),
                           TextureLoader.SpellTextures.ElementAt(13));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new Blizzard(this, TextureLoader.SpellTextures.ElementAt(13), entityManager);
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Air)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(14);
                        }
                        else if (i == 0)
                        {
                            IcyBlast ib = new IcyBlast(this, TextureLoader.SpellTextures.ElementAt(14), entityManager);
                            ib.onPress();
                            shootingSpell = ib;

                        }
                        if (i == 2)
                        {
                            spellList.Add(new IcyBlast(this, TextureLoader.SpellTextures.ElementAt(14), entityManager),
                           TextureLoader.SpellTextures.ElementAt(14));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new IcyBlast(this, TextureLoader.SpellTextures.ElementAt(14), entityManager);
                        }
                    }
                }
            }
            else if (elements.First() == ElementType.Air)
            {
                if (elements.Count() == 1)
                {
                    if (i == -1)
                    {
                        return TextureLoader.SpellTextures.ElementAt(15);
                    }
                    else if (i == 0)
                    {

                        // Air bolt is built from an animated sprite rather than a spell texture.
                        AirBolt ab = new AirBolt(this, new animatedSprite(TextureLoader.AirBoltFrames, 5, "airbolt"), entityManager);
                        ab.onPress();
                    }
                }
                else
                {
                    if (elements.ElementAt(1) == ElementType.Earth)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(16);
                        }
                        else if (i == 0)
                        {
                            Meteor met = new Meteor(this, TextureLoader.MeteorTexture, TextureLoader.MeteorShadowTexture, entityManager);
                            met.onPress();

                            crossHairPos = Position;
                            shootingSpell = met;
                        }
                        if (i == 2)
                        {
                            // Meteor is built from its own textures but stores the shared spell
                            // icon 16 for the orbit display.
                            spellList.Add(new Meteor(this, TextureLoader.MeteorTexture, TextureLoader.MeteorShadowTexture, entityManager),
                          TextureLoader.SpellTextures.ElementAt(16));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new Meteor(this, TextureLoader.MeteorTexture, TextureLoader.MeteorShadowTexture, entityManager);
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Fire)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(17);
                        }
                        else if (i == 0)
                        {
                            Flamethrower f = new Flamethrower(this, TextureLoader.SpellTextures.ElementAt(17), entityManager);
                            shootingSpell = f;
                            shootingSpell.onPress();
                        }
                        if (i == 2)
                        {
                            spellList.Add(new Flamethrower(this, TextureLoader.SpellTextures.ElementAt(17), entityManager),
                         TextureLoader.SpellTextures.ElementAt(17));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new Flamethrower(this, TextureLoader.SpellTextures.ElementAt(17), entityManager);
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Water)
                    {
                        if (i == -1)
                        {
                            Game1.particleMan.addTinyLightningDoT(loadedPosition);
                            return TextureLoader.SpellTextures.ElementAt(18);
                        }
                        else if (i == 0)
                        {
                            ChainLightning cl = new ChainLightning(this, TextureLoader.SpellTextures.ElementAt(18), entityManager, TextureLoader);
                            shootingSpell = cl;
                            shootingSpell.onPress();
                        }
                        if (i == 2)
                        {
                            spellList.Add(new ChainLightning(this, TextureLoader.SpellTextures.ElementAt(18), entityManager, TextureLoader),
                         TextureLoader.SpellTextures.ElementAt(18));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new ChainLightning(this, TextureLoader.SpellTextures.ElementAt(18), entityManager, TextureLoader);
                        }
                    }
                    else if (elements.ElementAt(1) == ElementType.Air)
                    {
                        if (i == -1)
                        {
                            return TextureLoader.SpellTextures.ElementAt(19);
                        }
                        else if (i == 0)
                        {
                            // LightningBolt takes no texture, yet the loaded list still pairs it
                            // with icon 19.
                            LightningBolt lb = new LightningBolt(this, entityManager);
                            shootingSpell = lb;
                            crossHairPos = Position;
                            shootingSpell.onPress();
                        }
                        if (i == 2)
                        {
                            spellList.Add(new LightningBolt(this, entityManager),
                         TextureLoader.SpellTextures.ElementAt(19));
                            elements.Clear();
                        }
                        else if (i == 3)
                        {
                            hotkeySpell = new LightningBolt(this, entityManager);
                        }
                    }
                }
            }

            // When the loaded count changes, the orbit slots are rebuilt at even angles 2pi/n
            // apart on a 10-pixel circle; four spells get 0, pi/2, pi and 3pi/2. Update then
            // recomputes the positions every frame from these angles on a 50-pixel circle.
            int testRadius = 10;

            if (spellList.Count() != spellListOldCount)
            {
                loadedPositions.Clear();
                loadedRotations.Clear();
                for (int i2 = 0; i2 < spellList.Count(); i2++)
                {
                    loadedPositions.Add(new Vector2(
                        (float)(testRadius * Math.Cos(((2 * Math.PI) / spellList.Count()) * i2)) + Position.X,
                        (float)(testRadius * Math.Sin(((2 * Math.PI) / spellList.Count()) * i2)) + Position.Y));
                    loadedRotations.Add((float)((2 * Math.PI) / spellList.Count()) * i2);
                }
            }

            spellListOldCount = spellList.Count();

            return null;
        }


        #endregion
        #region Collisions
        //----Game Logic Regaurding Combat----
        public void HandleCollisions(GameTime gameTime)
        {
            // Walks the static EntityManager.Entities list by index and re-reads its count after
            // each step. Every Mage entity, this one included, goes to HandlePlayerCollisions,
            // which ignores self. Projectiles owned by another mage are tested against this mage's
            // circle.
            bool hasChecked = false;
            int i = 0;
            // An empty entity list skips the loop entirely.
            while (!hasChecked && ArcaneBrawlers.gameClasses.EntityManager.Entities.Count > 0)
            {
                if (ArcaneBrawlers.gameClasses.EntityManager.Entities.ElementAt(i).Type == EntityType.Mage)
                    HandlePlayerCollisions(ArcaneBrawlers.gameClasses.EntityManager.Entities.ElementAt(i));

                if (ArcaneBrawlers.gameClasses.EntityManager.Entities.ElementAt(i) != this &&
                    ArcaneBrawlers.gameClasses.EntityManager.Entities.ElementAt(i).Type == EntityType.Projectile)
                {
                    Projectile p = (Projectile)ArcaneBrawlers.gameClasses.EntityManager.Entities.ElementAt(i);

                    //don't do anything to a projectile if it's yours
                    if (p.Owner != this)
                    {
                        if (!isShielded)
                        {
                            // A hit needs the centres to be closer than the sum of the radii. For
                            // example, a mage radius of 24 and a projectile radius of 8 hit under
                            // 32 pixels.
                            double checkSum = Vector2.Distance(this.Position, p.Position);

                            //if you're not shielded and a projectile collides with you
                            if (checkSum < this.radius + p.Radius)
                            {
                                if (p.Owner != this)
                                {
                                    // The owner's spellHits rises on any touch, team-mates
                                    // included, and teamNum -1 treats everyone as an enemy. A
                                    // team-mate's projectile is removed without effect, except
                                    // RingOfFireProj projectiles, which are left alive.
                                    p.Owner.spellHits++;
                                    if (p.Owner.teamNum != this.teamNum || this.teamNum == -1)
                                        p.collide(this);
                                    else if (!(p is RingOfFireProj))
                                        p.isAlive = false;//no frendly fyre for real teams

                                }
                            }
                        }
                        else
                        {
                            // While shielded, distance is measured from Position offset by (12,
                            // 12).
                            double checkSum = Vector2.Distance(this.Position + new Vector2(12, 12), p.Position);

                            //if you're shielded and a projectile collides with you
                            if (checkSum < this.radius + p.Radius)
                            {
                                if (isShielded)
                                {
                                    // A shield with all four pools at 1 or below breaks on
                                    // contact, and the hit then lands as if unshielded.
                                    if (eMana <= 1 && wMana <= 1 && fMana <= 1 && aMana <= 1)
                                    {
                                        isShielded = false;
                                        wasShielded = true;
                                        if (p.Owner != this)
                                        {
                                            p.Owner.spellHits++;
                                            if (p.Owner.teamNum != this.teamNum || this.teamNum == -1)
                                                p.collide(this);
                                            else
                                                p.isAlive = false;//no frendly fyre for real teams
                                        }
                                    }
                                    else
                                    {
                                        // Elemental shield against an elemental projectile. If the
                                        // first elements match, single-element bolts and the
                                        // Fire-Air ring projectile are reflected by reversing
                                        // their velocity. Matching pairs other than the ring have
                                        // no branch here and are left untouched. A different first
                                        // element lets the hit land.
                                        if (shieldElement != ElementType.None && p.elements.Count() > 0)
                                        {
                                            if (shieldElement == p.elements.First())
                                            {
                                                if (p.elements.Count() == 1 || (p.elements.First() == ElementType.Fire && p.elements.ElementAt(1) == ElementType.Air))
                                                {
                                                    if (p.Owner != this)
                                                    {
                                                        p.Velocity *= -1;
                                                        if (p.elements.Count() > 1 && p.elements.First() == ElementType.Fire && p.elements.ElementAt(1) == ElementType.Air)
                                                        {
                                                            soundFX.playCue("shield_reflect");
                                                            RingOfFireProj rop = (RingOfFireProj)p;
                                                            // A reflected ring projectile changes owner only if
                                                            // it has already been shot; an unfired one keeps its
                                                            // caster.
                                                            if (rop.shot)
                                                                p.Owner = this;
                                                        }
                                                        else
                                                        {
                                                            soundFX.playCue("shield_reflect");
                                                            p.Owner = this;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (p.Owner != this)
                                                {
                                                    p.Owner.spellHits++;
                                                    if (p.Owner.teamNum != this.teamNum || this.teamNum == -1)
                                                        p.collide(this);
                                                    else
                                                        p.isAlive = false;//no frendly fyre for real teams
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // This branch covers a plain shield, or any shield
                                            // against a projectile with no elements. Such a
                                            // projectile is treated as a MagicMissleProjectile: an
                                            // elemental shield spawns a bolt of its own element
                                            // flying back along the reversed velocity and removes
                                            // the missile, while a plain shield just reverses it.
                                            // A plain shield against an elemental projectile lets
                                            // the hit land.
                                            if (p.elements.Count() == 0)
                                            {

                                                if (isShielded)
                                                {
                                                    //if magic missle and shield is earth, fire, water, or air make elemental bolt of the shield type and remove magic missle
                                                    MagicMissleProjectile mp = (MagicMissleProjectile)p;

                                                    if (p.Owner != this)
                                                    {
                                                        if (shieldElement == ElementType.Earth)
                                                        {
                                                            EarthBolt eb = new EarthBolt(this, TextureLoader.SpellTextures.ElementAt(0), entityManager,
                                                                mp.Position, -mp.Velocity, mp.rotation);
                                                            eb.onPress();
                                                            ArcaneBrawlers.gameClasses.EntityManager.Entities.Remove(mp);
                                                        }
                                                        if (shieldElement == ElementType.Water)
                                                        {
                                                            WaterBolt wb = new WaterBolt(this, TextureLoader.SpellTextures.ElementAt(10), entityManager,
                                                                mp.Position, -mp.Velocity, mp.rotation);
                                                            wb.onPress();
                                                            ArcaneBrawlers.gameClasses.EntityManager.Entities.Remove(mp);
                                                        }
                                                        if (shieldElement == ElementType.Air)
                                                        {
                                                            AirBolt ab = new AirBolt(this, new animatedSprite(TextureLoader.AirBoltFrames, 5, "airbolt"), entityManager,
                                                                mp.Position, -mp.Velocity, mp.rotation);
                                                            ab.onPress();
                                                            ArcaneBrawlers.gameClasses.EntityManager.Entities.Remove(mp);
                                                        }
                                                        if (shieldElement == ElementType.Fire)
                                                        {
                                                            FireBolt fb = new FireBolt(this, TextureLoader.SpellTextures.ElementAt(5), entityManager,
                                                                mp.Position, -mp.Velocity, mp.rotation);
                                                            fb.onPress();
                                                            ArcaneBrawlers.gameClasses.EntityManager.Entities.Remove(mp);
                                                        }
                                                        soundFX.playCue("shield_reflect");
                                                        p.Velocity *= -1;
                                                        p.Owner = this;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (p.Owner != this)
                                                {
                                                    p.Owner.spellHits++;
                                                    if (p.Owner.teamNum != this.teamNum || this.teamNum == -1)
                                                        p.collide(this);
                                                    else
                                                        p.isAlive = false;//no frendly fyre for real teams
                                                }
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    if (p.Owner != this)
                                    {
                                        p.Owner.spellHits++;
                                        if (p.Owner.teamNum != this.teamNum || this.teamNum == -1)
                                            p.collide(this);
                                        else
                                            p.isAlive = false;//no frendly fyre for real teams
                                    }
                                }

                            }
                        }
                    }
                }
                // Advancing past the last index ends the scan; the count is read fresh, so entries
                // added during the scan are still visited.
                i++;
                if (i > ArcaneBrawlers.gameClasses.EntityManager.Entities.Count() - 1)
                    hasChecked = true;
            }
        }


        public void HandlePlayerCollisions(Entity e)
        {
            // Compares both mages' next-frame centres against 2 * radius, using this mage's radius
            // for both. Only a moving mage reacts: it stops, may vibrate, and is redirected to
            // slide around the other.
            if (e != this)
            {
                float checkSum = Vector2.Distance(this.Position + this.Velocity, e.Position + e.Velocity);

                if (checkSum < 2 * this.radius)
                {
                    if (this.Velocity != Vector2.Zero)
                    {
                        Vector2 storedVelocity = this.Velocity;
                        this.Velocity = Vector2.Zero;
                        // In single-player only the controlling player's pad vibrates; otherwise
                        // the pad of each colliding mage does.
                        if (GameStateManager.vibration)
                        {
                            if (GamePlayScreen.SinglePlayer)
                            {
                                if (Index == GameStateManager.controllingPlayer)
                                    GamePad.SetVibration(this.Index, 5, 5);
                            }
                            else
                            {
                                GamePad.SetVibration(this.Index, 5, 5);
                            }
                        }

                        // Rotating the separation vector by 90 degrees gives a tangent, which is
                        // flipped if more than 90 degrees from the old velocity. Example: at (100,
                        // 100) moving (5, 1) into a mage at (130, 100), (-30, 0) rotates to (0,
                        // -30). That is over 90 degrees from (5, 1), so it flips to (0, 30), and
                        // the new velocity is (0, 1).
                        Vector2 newPos = this.Position - e.Position;
                        Matrix rotate = Matrix.CreateRotationZ((float)(Math.PI / 2)); // 90 degrees
                        newPos = Vector2.Transform(newPos, rotate);

                        double angle = Math.Acos(Vector2.Dot(newPos, storedVelocity) / (newPos.Length() * storedVelocity.Length()));
                        if (angle >= Math.PI / 2)
                        {
                            newPos = -newPos;
                        }
                        if (angle == Math.PI / 2)
                        {
                            newPos = Vector2.Zero;
                        }
                        newPos.Normalize();
                        if (storedVelocity != Vector2.Zero)
                            this.Velocity = newPos;

                        checkSum = Vector2.Distance(this.Position + this.Velocity, e.Position + e.Velocity);
                        // The redirected step rarely lands exactly at 2 * radius, so the mage is
                        // normally pushed 1 pixel directly away. If that push would cross a screen
                        // edge, the mage stops instead.
                        if (checkSum != 2 * this.radius)
                        {
                            Vector2 push = this.Position - e.Position;
                            push.Normalize();
                            if (push.X + this.Position.X - radius < 0 || push.X + this.Position.X + radius > 1280
                                || push.Y + this.Position.Y - radius < 0 || push.Y + this.Position.Y + radius > 720)
                            {
                                Velocity = Vector2.Zero;
                            }
                            else
                            {
                                this.Position += push;
                            }
                        }
                        
                    }

                }
                else
                {
                    // A non-overlapping pair turns this pad's vibration off, so vibration from an
                    // earlier overlap in the same scan can be cleared here.
                    GamePad.SetVibration(this.Index, 0, 0);
                }
            }
        }

        #endregion
        #region Status Effects
        /// <summary>
        /// Iterates through list of applied and incoming effects and applies them with respect to time
        /// </summary>
        /// <param name="msElapsed">Milliseconds elapsed since last update</param>
        public void applyEffects(float msElapsed, GameTime gt)
        {
            // Requires a non-empty effects list, since effects[0] is read before the end test;
            // Update checks this. Each tick takes the elapsed milliseconds off an effect's
            // LifeTime, and the effect expires once that would leave zero or less.
            bool done = false;
            int i = 0;
            while (!done)
            {
                if (effects[i].LifeTime - msElapsed <= 0)
                {
                    if (effects[i].Type == EffectType.Stun)
                    {
                        stunned = false;
                    }
                    if (GameStateManager.vibration)
                        GamePad.SetVibration(this.Index, 0, 0);
                    effects.Remove(effects[i]);
                    // An expiring effect that held a particle slot frees it, so another DoT can
                    // claim the slot on a later tick.
                    if (fireDoTNumApplied == i)
                        fireDoTNumApplied = -1;
                    if (healNumApplied == i)
                        healNumApplied = -1;
                    // The next effect has moved into slot i, so it is ticked next.
                    i--;
                }
                else
                {
                    // Damage lands once, on the first tick; the per-type behaviour below repeats
                    // on every tick.
                    effects[i].LifeTime -= (int)msElapsed;
                    if (!effects[i].IsApplied)
                    {
                        health -= effects[i].Damage;
                        effects[i].IsApplied = true;
                    }
                    else
                    {
                        // A None effect only carries its one-time damage. On its second tick it is
                        // removed and the loop stops, so effects after it wait until the next
                        // frame.
                        if (effects[i].Type == EffectType.None)
                        {
                            effects.Remove(effects[i]);
                            break;
                        }
                    }
                    if (effects[i].Type == EffectType.LightningDoT)
                    {
                        // Milliseconds is only the millisecond part of the total time, so
                        // lightning particles appear on ticks where it is a multiple of 20.
                        if (gt.TotalGameTime.Milliseconds % 20 == 0)
                            Game1.particleMan.addLightningDoT(this.Position);
                        if (GameStateManager.vibration)
                        {
                            if (GamePlayScreen.SinglePlayer)
                            {
                                if (Index == GameStateManager.controllingPlayer)
                                    GamePad.SetVibration(this.Index, .5f, .5f);
                            }
                            else
                            {
                                GamePad.SetVibration(this.Index, .5f, .5f);
                            }
                        }
                    }
                    else if (effects[i].Type == EffectType.DoT)
                    {
                        // DoT spreads Amount over LifeSpan milliseconds: Amount 30 over 3000 ms
                        // removes 0.01 health per ms, or 0.16 on a 16 ms frame. A negative Amount
                        // heals, and a tick that would bring health to 100 or more sets it to
                        // exactly 100.
                        if (health - (effects[i].Amount / effects[i].LifeSpan) * msElapsed < 100)
                        {
                            health -= (effects[i].Amount / effects[i].LifeSpan) * msElapsed;
                            if (effects[i].Amount < 0)
                            {
                                // Only the heal DoT at healNumApplied shows particles. If that
                                // index is unset or past the end of the list, this effect claims
                                // it.
                                if (healNumApplied != -1 && healNumApplied < effects.Count())
                                {
                                }
                                else
                                    healNumApplied = i;

                                if (effects[i].LifeTime - msElapsed > 0 && healNumApplied == i)
                                {
                                    Game1.particleMan.addHeal(this.Position);
                                }
                                else if (effects[i].LifeTime - msElapsed <= 0)
                                {
                                    healNumApplied = -1;
                                }
                            }
                            else
                            {
                                // The same single-emitter rule applies to damaging DoTs through
                                // fireDoTNumApplied.
                                if (fireDoTNumApplied != -1 && fireDoTNumApplied < effects.Count())
                                {
                                }
                                else
                                    fireDoTNumApplied = i;

                                if (effects[i].LifeTime - msElapsed > 0 && fireDoTNumApplied == i)
                                {
                                    // Odd Amounts other than 9 show fire particles, while even
                                    // Amounts and 9 show three poison bubbles. Amount 15 shows
                                    // fire and 10 shows bubbles.
                                    if ((effects[i].Amount % 2 != 0 && effects[i].Amount != 9) || effects[i].Amount < 0)
                                        Game1.particleMan.addFireDot(this.Position);
                                    else
                                    {
                                        Game1.particleMan.addPosionBubble(this.Position);
                                        Game1.particleMan.addPosionBubble(this.Position);
                                        Game1.particleMan.addPosionBubble(this.Position);
                                    }
                                }
                                else if (effects[i].LifeTime - msElapsed <= 0)
                                {
                                    fireDoTNumApplied = -1;
                                }
                            }
                        }
                        else
                        {
                            health = 100;
                        }
                        // Only a damaging DoT vibrates the pad; heals do not.
                        if ((effects[i].Amount / effects[i].LifeSpan) * msElapsed > 0
                            && GameStateManager.vibration)
                        {
                            if (GamePlayScreen.SinglePlayer)
                            {
                                if (Index == GameStateManager.controllingPlayer)
                                    GamePad.SetVibration(this.Index, .5f, .5f);
                            }
                            else
                            {
                                GamePad.SetVibration(this.Index, .5f, .5f);
                            }
                        }
                    }
                    else if (effects[i].Type == EffectType.KnockBack)
                    {
                        // Knockback overwrites velocity with NewVel on every tick of its life,
                        // then runs body collisions against every other mage so the shove cannot
                        // pass through them.
                        Velocity = (effects[i].NewVel);
                        if (GameStateManager.vibration)
                        {
                            if (GamePlayScreen.SinglePlayer)
                            {
                                if (Index == GameStateManager.controllingPlayer)
                                    GamePad.SetVibration(this.Index, 1, 1);
                            }
                            else
                            {
                                GamePad.SetVibration(this.Index, 1, 1);
                            }
                        }
                        foreach (Entity e in ArcaneBrawlers.gameClasses.EntityManager.Entities)
                        {
                            if (e != this && e.Type == EntityType.Mage)
                            {
                                HandlePlayerCollisions(e);
                            }
                        }
                    }
                    else if (effects[i].Type == EffectType.Slow)
                    {
                        // Slow scales velocity by Amount percent on every tick, on top of the
                        // input damping; Amount 50 halves speed each frame.
                        Velocity = Velocity * (effects[i].Amount / 100.0f);
                    }
                    else if (effects[i].Type == EffectType.Stun)
                    {
                        // stunned stays true until this effect expires, when the expiry branch
                        // clears it.
                        stunned = true;
                    }
                }
                i++;

                if (i >= effects.Count)
                {
                    done = true;
                }
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime, List<Entity> entities)
        {
            // In the tutorial the mage always reads the controlling player's pad.
            if (tutorial && Index != GameStateManager.controllingPlayer)
            {
                Index = GameStateManager.controllingPlayer;
            }

            // At zero health, the channelled spell is released once and the mage stops. isAlive
            // goes false only when the death animation finishes.
            if (health <= 0)
            {
                if (shootingSpell != null)
                    shootingSpell.onRelease();
                shootingSpell = null;
                dying = true;
                // While health is at or below zero, vibration stops and the mage is halted again
                // on every frame.
                GamePad.SetVibration(this.Index, 0, 0);
                Velocity = Vector2.Zero;

            }

            // Dying mages still take collisions and effects. Mana, channel drains and movement
            // follow, but only when not stunned.
            HandleCollisions(gameTime);

            // elapsed is the millisecond part of the frame time, so every rate below is per
            // millisecond.
            float elapsed = gameTime.ElapsedGameTime.Milliseconds;

            if (effects.Count != 0)
                applyEffects(elapsed, gameTime);

            if (!stunned)
            {
                // Each pool regenerates 0.01 per ms, or 10 per second. The check comes before the
                // add, so a pool can end slightly above 100.
                if (eMana < 100)
                {
                    eMana += elapsed * .01f;
                }
                if (fMana < 100)
                {
                    fMana += elapsed * .01f;
                }
                if (wMana < 100)
                {
                    wMana += elapsed * .01f;
                }
                if (aMana < 100)
                {
                    aMana += elapsed * .01f;
                }

                // Held pairs drain mana every frame until a pool would run out, which ends the
                // spell. At 0.02 per ms a full pool lasts 5000 ms, and at 0.015 about 6667 ms.
                if (shootingSpell != null)
                {
                    if (shootingSpell.elements.Count() == 2)
                    {
                        // The Fire-Air ring launches every projectile when either pool runs dry,
                        // instead of calling onRelease. If the fire check already launched them,
                        // the air check sees shootingSpell as null and skips.
                        if (shootingSpell.elements.First() == ElementType.Fire && shootingSpell.elements.ElementAt(1) == ElementType.Air)
                        {
                            if (fMana - .020f * elapsed > 0)
                                fMana -= .020f * elapsed;
                            else
                            {
                                soundFX.RingOfFireCueStop();
                                RingOfFire spell = (RingOfFire)shootingSpell;
                                for (int i2 = 0; i2 < spell.numOfProjs; i2++)
                                {
                                    soundFX.playCue("firebolt");
                                    spell.projectiles.ElementAt(i2).shoot();
                                }
                                shootingSpell = null;
                            }
                            if (aMana - .020f * elapsed > 0)
                                aMana -= .020f * elapsed;
                            else
                            {
                                if (shootingSpell != null)
                                {
                                    soundFX.RingOfFireCueStop();
                                    RingOfFire spell = (RingOfFire)shootingSpell;
                                    for (int i2 = 0; i2 < spell.numOfProjs; i2++)
                                    {
                                        soundFX.playCue("firebolt");
                                        spell.projectiles.ElementAt(i2).shoot();
                                    }
                                    shootingSpell = null;

                                }
                            }
                        }
                        else if (shootingSpell.elements.ElementAt(0) == ElementType.Air && shootingSpell.elements.ElementAt(1) == ElementType.Fire)
                        {
                            if (fMana - .020f * elapsed > 0)
                                fMana -= .020f * elapsed;
                            else
                            {
                                shootingSpell.onRelease();
                                shootingSpell = null;
                            }
                            if (aMana - .020f * elapsed > 0)
                                aMana -= .020f * elapsed;
                            else
                            {
                                if (shootingSpell != null)
                                    shootingSpell.onRelease();
                                shootingSpell = null;
                            }
                        }
                        else if (shootingSpell.elements.ElementAt(0) == ElementType.Air && shootingSpell.elements.ElementAt(1) == ElementType.Air)
                        {
                            if (aMana - .015f * elapsed > 0)
                                aMana -= .015f * elapsed;
                            else
                            {
                                LightningBolt lb = (LightningBolt)shootingSpell;
                                lb.onRelease();
                                shootingSpell = null;
                                soundFX.lightningCloudStop();
                            }
                        }
                        else if (shootingSpell.elements.First() == ElementType.Fire && shootingSpell.elements.ElementAt(1) == ElementType.Fire)
                        {
                            if (fMana - .015f * elapsed > 0)
                                fMana -= .015f * elapsed;
                            else
                            {
                                FireTrail ft = (FireTrail)shootingSpell;
                                ft.onRelease();
                                shootingSpell = null;
                                soundFX.firetrailCueStop();
                            }
                        }
                        else if (shootingSpell.elements.First() == ElementType.Earth && shootingSpell.elements.ElementAt(1) == ElementType.Earth)
                        {
                            if (eMana - .020f * elapsed > 0)
                                eMana -= .020f * elapsed;
                            else
                            {
                                SpikyWall sw = (SpikyWall)shootingSpell;
                                sw.onRelease();
                                shootingSpell = null;
                            }
                        }
                        else if (shootingSpell.elements.First() == ElementType.Air && shootingSpell.elements.ElementAt(1) == ElementType.Water)
                        {
                            if (aMana - .020f * elapsed > 0)
                                aMana -= .020f * elapsed;
                            else
                            {
                                shootingSpell.onRelease();
                                shootingSpell = null;
                            }
                            if (wMana - .020f * elapsed > 0)
                                wMana -= .020f * elapsed;
                            else
                            {
                                if (shootingSpell != null)
                                    shootingSpell.onRelease();
                                shootingSpell = null;
                            }
                        }
                    }
                }


                // While magic missiles fire, each pool drains 0.0125 per ms, which outweighs the
                // 0.01 regeneration. A pool is skipped when the drain would take it to zero or
                // below.
                if (magicMissling)
                {
                    if (wMana - .0125f * elapsed > 0)
                        wMana -= .0125f * elapsed;
                    if (aMana - .0125f * elapsed > 0)
                        aMana -= .0125f * elapsed;
                    if (eMana - .0125f * elapsed > 0)
                        eMana -= .0125f * elapsed;
                    if (fMana - .0125f * elapsed > 0)
                        fMana -= .0125f * elapsed;

                    // Here the slow fire rate is every 10th call, while HandleInput sets 12 under
                    // the same condition, so the divisor depends on which of the two set it last.
                    if (aMana <= 1.0f && eMana <= 1.0f && fMana <= 1.0f && wMana <= 1.0f)
                    {
                        numToModBy = 10;
                    }
                    else if (aMana >= 10.0f && eMana >= 10.0f && fMana >= 10.0f && wMana >= 10.0f)
                    {
                        numToModBy = 7;
                    }
                }

                sheildDrainMana(elapsed);

                // Walls are checked again because effects such as knockback and slow may have
                // changed velocity since HandleInput.
                Vector2 newpos = new Vector2(Velocity.X + Position.X, Velocity.Y + Position.Y);

                //1280 | 720
                if (newpos.X - radius < 0 || newpos.X + radius > 1280)
                {
                    Velocity = new Vector2(0, Velocity.Y);
                }
                if (newpos.Y - radius < 0 || newpos.Y + radius > 720)
                {
                    Velocity = new Vector2(Velocity.X, 0);
                }

                Position += Velocity;
            }

            // The preview icon is recomputed every frame from the current stock and cleared when
            // the stock is empty.
            if (elements.Count() != 0)
                loadedSpellTexture = fire(-1, gameTime);
            else
            {
                loadedSpellTexture = null;
            }
            if (loadedSpellTexture != null)
            {
                // The icon sits at (12, -12) rotated with the mage, ahead and to the right of its
                // facing.
                Matrix rotate = Matrix.CreateRotationZ(rotation);
                Vector2 startPos = new Vector2(12, -12);
                loadedPosition = Vector2.Transform(startPos, rotate);
                loadedPosition += Position;
            }

            //rotation animation
            loadedRotation = (float)(Math.PI / 32);
            // Each loaded spell's orbit angle advances pi/32 per frame, a full turn every 64
            // frames, and resets to 0 once at or past 2pi. Its icon sits 50 pixels along (0, -1)
            // rotated by that angle, shifted 12 pixels up and left. Entries are replaced in place
            // so indices stay aligned.
            for (int i = 0; i < loadedRotations.Count(); i++)
            {
                if (loadedRotations.ElementAt(i) >= MathHelper.TwoPi)
                {
                    loadedRotations.RemoveAt(i);
                    loadedRotations.Insert(i, 0);
                }
                Vector2 startPos = new Vector2(100, 100);
                Vector2 relativeBulletStartPosition = new Vector2(0, -1);
                Matrix rotate = Matrix.CreateRotationZ(loadedRotations.ElementAt(i));
                startPos = Vector2.Transform(relativeBulletStartPosition, rotate);
                startPos *= new Vector2(50, 50);
                startPos = startPos + Position;
                startPos -= new Vector2(12, 12);//for offset of sprite width
                loadedPositions.RemoveAt(i);
                loadedPositions.Insert(i, startPos);

                float tmpRotation = loadedRotations.ElementAt(i) + loadedRotation;
                loadedRotations.RemoveAt(i);
                loadedRotations.Insert(i, tmpRotation);
            }


            // Animations are updated last, so they use this frame's final position, velocity and
            // rotation.
            ChangeAnimState(gameTime);
        }

        /// <summary>
        /// Trys to find any status effect applied to the player that is hard
        /// or soft crowd control or does damage
        /// </summary>
        /// <returns>Wheather or not an effect of concern if effect is present</returns>
        public bool isAfflicted()
        {
            // Any healing DoT makes this return false, even if harmful effects are also present.
            // Otherwise any effect at all counts.
            foreach (var e in effects)
            {
                if (e.Type == EffectType.DoT && e.Amount < 0)
                {
                    return false;
                }
            }
            return (effects.Count > 0) ? true : false;
        }

        public void sheildDrainMana(float elapsed)
        {
            // An elemental shield costs 0.03 per ms of its own pool, 30 per second against 10
            // regenerated, and reverts to plain when the next drain would empty it. A plain shield
            // costs 0.02 per ms from every pool that can afford it, and drops once all four are at
            // 1 or below.
            if (isShielded)
            {
                if (shieldElement != ElementType.None)
                {
                    if (shieldElement == ElementType.Earth)
                    {
                        if (eMana - .030f * elapsed > 0)
                            eMana -= .030f * elapsed;
                        else
                            shieldElement = ElementType.None;
                    }
                    else if (shieldElement == ElementType.Fire)
                    {
                        if (fMana - .030f * elapsed > 0)
                            fMana -= .030f * elapsed;
                        else
                            shieldElement = ElementType.None;
                    }
                    else if (shieldElement == ElementType.Water)
                    {
                        if (wMana - .030f * elapsed > 0)
                            wMana -= .030f * elapsed;
                        else
                            shieldElement = ElementType.None;
                    }
                    else if (shieldElement == ElementType.Air)
                    {
                        if (aMana - .030f * elapsed > 0)
                            aMana -= .030f * elapsed;
                        else
                            shieldElement = ElementType.None;
                    }
                }
                else
                {
                    if (shieldElement == ElementType.None)
                    {
                        if (eMana - .020f * elapsed > 0)
                            eMana -= .020f * elapsed;
                        if (fMana - .020f * elapsed > 0)
                            fMana -= .020f * elapsed;
                        if (wMana - .020f * elapsed > 0)
                            wMana -= .020f * elapsed;
                        if (aMana - .020f * elapsed > 0)
                            aMana -= .020f * elapsed;

                        if (aMana <= 1.0f && eMana <= 1.0f && fMana <= 1.0f && wMana <= 1.0f)
                        {
                            isShielded = false;
                        }

                    }
                }
            }
        }

        private void ChangeAnimState(GameTime gt)
        {
            // Starts from last frame's legs angle, which is then replaced by either the movement
            // angle or the facing.
            float angle = lastAngle;

            if (!dying)
            {
                // The torso falls back to idle once a cast animation completes.
                if (mageTorso.isDone())
                {
                    mageTorso.activate("idle");
                }


                if (Velocity != Vector2.Zero)
                {
                    mageLegs.activate("run");
                }
                else
                {
                    mageLegs.activate("idle");
                }
            }
            else
            {
                if (deathAnim.finished)
                {
                    // A finished death animation ends the mage and leaves its last frame as a
                    // decal at the current position and rotation.
                    isAlive = false;
                    ArcaneBrawlers.gameClasses.EntityManager.addDecal(TextureLoader.mageDeathFrames.Last(), this.Position, 1.0f, this.rotation);
                }
            }

            if (Velocity != Vector2.Zero)
            {
                // The legs face the movement direction. atan2 of velocity plus pi/2 follows the
                // same convention as rotation, so moving up (0, -5) gives 0, and the Position
                // terms cancel. If this angle exceeds rotation by more than pi/2, the legs turn a
                // further pi.
                angle = (float)Math.Atan2(Velocity.Y + Position.Y - Position.Y,
                    Velocity.X + Position.X - Position.X) + (float)(Math.PI / 2);
                if (angle > rotation - (float)(Math.PI / 2) && rotation + (float)(Math.PI / 2) < angle)
                    angle += MathHelper.Pi;
            }
            else
            {
                angle = rotation;
            }

            // The legs use the movement-based angle and the torso uses the aim rotation, so the
            // mage can walk one way while facing another.
            mageLegs.update(gt, this.Position, angle, 1);
            mageTorso.update(gt, this.Position, rotation, 1);
            if (dying)
                deathAnim.update(gt, this.Position, rotation, 1);

            lastAngle = angle;
        }

        #endregion

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The shadow uses the mage colour at alpha 125, scaled 1.75. Body parts appear only
            // while not dying and after the countdown has ended; otherwise the death animation is
            // drawn.
            Color shadowColor = this.color;
            shadowColor.A = 125;
            spriteBatch.Draw(shadow, Position, null, shadowColor, rotation,
                new Vector2(shadow.Width / 2, shadow.Height / 2),
                (float)1.75, SpriteEffects.None, 0);
            if (!dying && GamePlayScreen.countDownTimer <= 0)
            {
                mageLegs.draw(spriteBatch, Color.Black);
                mageTorso.draw(spriteBatch, this.color);
                spriteBatch.Draw(TextureLoader.MageHead, Position, null, Color.White, rotation,
                    new Vector2(TextureLoader.MageHead.Width / 2, TextureLoader.MageHead.Height / 2),
                    1, SpriteEffects.None, 0);
                spriteBatch.Draw(TextureLoader.MageHair, Position, null, Color.White, rotation,
                    new Vector2(TextureLoader.MageHair.Width / 2, TextureLoader.MageHair.Height / 2),
                    1, SpriteEffects.None, 0);
            }
            else
            {
                deathAnim.draw(spriteBatch);
            }

            // Loaded spell icons are drawn at their orbit positions, the first (next to be cast)
            // at full size and the rest at 0.75.
            for (int i = 0; i < spellList.Count(); i++)
            {
                if (loadedPositions.Count > 0 && i < loadedPositions.Count)
                    if (i == 0)
                        spriteBatch.Draw(spellList.ElementAt(i).Value, loadedPositions.ElementAt(i), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                    else
                        spriteBatch.Draw(spellList.ElementAt(i).Value, loadedPositions.ElementAt(i), null, Color.White, 0, Vector2.Zero, .75f, SpriteEffects.None, 0);
            }

            // The preview icon is drawn at half size, offset by a quarter of the radius.
            if (loadedSpellTexture != null)
                spriteBatch.Draw(loadedSpellTexture, loadedPosition - new Vector2(radius / 4, radius / 4), null, Color.White, 0, Vector2.Zero, 1f / 2f, SpriteEffects.None, 0);

            //drawing shieldtexture

            if (isShielded)
            {
                // The shield colour is recomputed from the element here, so the shield always
                // matches its current element.
                if (shieldElement == ElementType.None)
                    shieldColor = Color.White;
                else if (shieldElement == ElementType.Air)
                    shieldColor = Color.Yellow;
                else if (shieldElement == ElementType.Earth)
                    shieldColor = Color.Green;
                else if (shieldElement == ElementType.Fire)
                    shieldColor = Color.Red;
                else if (shieldElement == ElementType.Water)
                    shieldColor = Color.Blue;

                spriteBatch.Draw(shieldTexture, Position, null, shieldColor, rotation,
                    new Vector2(shieldTexture.Width / 2, shieldTexture.Height / 2), 1, SpriteEffects.None, 0);
            }

            if (isAiming)
                spriteBatch.Draw(crossHairTexture, crossHairPos - new Vector2(crossHairTexture.Width / 2, crossHairTexture.Height / 2), color);

        }

        public void drawHUD(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The health fill is cropped from the top over a 62-pixel range. At health 50 the crop
            // is 31, so the texture is drawn from row 31 at HUDpos + (68, 99), keeping the bottom
            // anchored as health drops.
            spriteBatch.Draw(HUDhealth, HUDpos + new Vector2(68, 68 + (int)((62 - ((health / 100) * 62)))), new Rectangle(0, (int)((62 - ((health / 100) * 62))), HUDhealth.Width, HUDhealth.Height - (int)((62 - ((health / 100) * 62)))), Color.White);

            // The mana fill crops up to 50 pixels per side, one pool per side: water left, air
            // top, fire right, earth bottom. With aMana 40, the top loses 50 - 20 = 30 rows and
            // the drawing shifts down 30 to stay anchored.
            spriteBatch.Draw(HUDmanabg, HUDpos + new Vector2(15 + (int)(50 - ((wMana / 100) * 50)), 15 + (int)(50 - ((aMana / 100) * 50))), new Rectangle((int)((50 - ((wMana / 100) * 50))), (int)((50 - ((aMana / 100) * 50))), HUDmanabg.Width - (int)(50 - ((fMana / 100) * 50)) - (int)(50 - ((wMana / 100) * 50)), HUDmanabg.Height - (int)(50 - ((eMana / 100) * 50)) - (int)(50 - ((aMana / 100) * 50))), Color.White);


            // The overlay is drawn last so it frames the cropped fills beneath it.
            spriteBatch.Draw(HUDovelay, HUDpos, color);
        }
    }
}
