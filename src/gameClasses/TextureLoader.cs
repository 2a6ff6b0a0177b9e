/*
 * Holds the textures, frame lists and font the game draws as static members, loaded from one
 * shared ContentManager. reset must come first: it stores the ContentManager, creates the empty
 * lists and clears the call counter and isDone flag. LoadContent then fills the lists and fields
 * on its first call after a reset and only counts later calls, setting isDone each time so other
 * code can tell loading has finished. The public properties hand out the stored lists and textures
 * themselves.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace ArcaneBrawlers.gameClasses
{
    public class TextureLoader
    {
        /// <summary>
        /// Twenty-one spell textures; a texture's index is its position in the Add sequence in
        /// LoadContent, so inserting or reordering one shifts all after it, and spellNotImplemented
        /// sits last at index 20.
        /// </summary>
        private static List<Texture2D> spellTextures;
        public static List<Texture2D> SpellTextures { get { return spellTextures; } }
        public static Texture2D ScrollArrow;
        public static Texture2D FrozenGround;


        /// <summary>
        /// Set only by reset, and LoadContent reads it along with the lists reset creates, so reset
        /// must run before the first LoadContent.
        /// </summary>
        private static ContentManager content;
        private static Texture2D HUDoverlayTextures;
        private static Texture2D HUDmanaBgTexture;
        private static Texture2D HUDhealthTexture;
        private static Texture2D bgTexture;
        
        private static Texture2D meteorShadowTexture;
        private static Texture2D meteorTexture;
        private static Texture2D lavaTexture;
        private static List<Texture2D> mageTextures;
        public static List<Texture2D> MageTextures { get { return mageTextures; } }
        /// <summary>
        /// Six death frames, die0 to die5; only this class or a subclass can replace the list.
        /// </summary>
        public static List<Texture2D> mageDeathFrames { get; protected set; }
        /// <summary>
        /// Fifteen body frames in a fixed layout: indices 0 to 7 are the run cycle, 8 is the idle
        /// pose and 9 to 14 are the six cast frames.
        /// </summary>
        private static List<Texture2D> mageFrames;
        public static List<Texture2D> MageFrames { get{ return mageFrames; } }
        /// <summary>
        /// Eighteen frames, meteor/1 to meteor/18.
        /// </summary>
        private static List<Texture2D> meteorFrames;
        public static List<Texture2D> MeteorFrames { get{ return meteorFrames; } }
        private static Texture2D mageHead;
        public static Texture2D MageHead { get{ return mageHead; } }
        private static Texture2D mageHair;
        public static Texture2D MageHair { get{ return mageHair; } }
        private static List<Texture2D> volcanoFrames;
        /// <summary>
        /// LavaFrames exposes the eight volcano frames, volcano1 to volcano8.
        /// </summary>
        public static List<Texture2D> LavaFrames { get { return volcanoFrames; } }
        private static List<Texture2D> lightningFrames;
        /// <summary>
        /// Seventeen frames, BOLT0 to BOLT16.
        /// </summary>
        public static List<Texture2D> LightningFrames { get { return lightningFrames; } }
        private static List<Texture2D> airBoltFrames;
        /// <summary>
        /// Twenty frames, AIRBOLT1 to AIRBOLT20.
        /// </summary>
        public static List<Texture2D> AirBoltFrames { get { return airBoltFrames; } }

        public static Texture2D HUDOverlayTextures { get { return HUDoverlayTextures; } }
        public static Texture2D HUDManaBGTexture { get { return HUDmanaBgTexture; } }
        public static Texture2D HUDHealthTexture { get { return HUDhealthTexture; } }
        public static Texture2D BgTexture { get { return bgTexture; } }
        public static Texture2D MeteorShadowTexture { get { return meteorShadowTexture; } }
        public static Texture2D MeteorTexture { get { return meteorTexture; } }
        public static Texture2D LavaTexture { get { return lavaTexture; } }
        private static Texture2D shieldTexture;
        public static Texture2D ShieldTexture { get { return shieldTexture; } }
        private static Texture2D crossHairTexture;
        public static Texture2D CrossHairTexture { get { return crossHairTexture; } }
        private static Texture2D winBGTexture;
        public static Texture2D WinBGTexture { get { return winBGTexture; } }
        /// <summary>
        /// Nine frames, bloodSpurt 0 to 8.
        /// </summary>
        public static List<Texture2D> bloodSpurtFrames { get; protected set; }
        public static Texture2D mageShadow { get; protected set; }
        /// <summary>
        /// Three textures, blood0 to blood2.
        /// </summary>
        public static List<Texture2D> bloodPuddles { get; protected set; }
        public static Texture2D controllerHelp;
        public static SpriteFont debugText;

        /// <summary>
        /// False from reset until the end of the next LoadContent; if a Load throws, LoadContent
        /// exits before setting it.
        /// </summary>
        public static bool isDone;

        /// <summary>
        /// Each list is replaced by a new one, so code still holding an old list keeps the old
        /// textures; the single texture fields are not cleared and keep their values until the next
        /// load.
        /// </summary>
        public static void reset(ContentManager contentMan)
        {
            content = contentMan;
            isDone = false;
            // The new lists are empty, so the next LoadContent fills them again.
            timesCalled = 0;
            spellTextures = new List<Texture2D>();
            mageTextures = new List<Texture2D>();
            mageFrames = new List<Texture2D>();
            mageDeathFrames = new List<Texture2D>();
            bloodSpurtFrames = new List<Texture2D>();
            bloodPuddles = new List<Texture2D>();
            meteorFrames = new List<Texture2D>();
            lightningFrames = new List<Texture2D>();
            volcanoFrames = new List<Texture2D>();
            airBoltFrames = new List<Texture2D>();
        }

        /// <summary>
        /// Content is loaded on the first call after a reset only; later calls just set isDone.
        /// </summary>
        static int timesCalled = 0;//keep track of how many times this was called
        /// <summary>
        /// reset clears timesCalled, so a call after a reset fills the new lists.
        /// </summary>
        public static void LoadContent()
        {
            // Only the first call after a reset loads; with timesCalled at 1 or more the lists are
            // left as they are, so repeated calls add no duplicate entries.
            if (timesCalled == 0)
            {
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/boltEarth"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/GreenGreenCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/GreenRedCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/GreenBlueCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/GreenYellowCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/RedCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/boltVolcanic"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/RedRedCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/RedBlueCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/RedYellowCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/BlueCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/BlueGreenCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/BlueRedCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/BlueBlueCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/BlueYellowCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/YellowCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/YellowGreenCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/YellowRedCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/YellowBlueCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/YellowYellowCircle"));
                spellTextures.Add(content.Load<Texture2D>("SpellTextures/spellNotImplemented"));

                HUDoverlayTextures = content.Load<Texture2D>("HUD_base_200x200");
                HUDmanaBgTexture = content.Load<Texture2D>("HUD_bg_169x169");
                HUDhealthTexture = content.Load<Texture2D>("HUD_Health");
                bgTexture = null;
                bgTexture = content.Load<Texture2D>("arena");
                winBGTexture = content.Load<Texture2D>("winMenu");
            ScrollArrow = content.Load<Texture2D>("ScrollArrow");
            FrozenGround = content.Load<Texture2D>("icePatch");
              
                mageHead = content.Load<Texture2D>("head/head");
                mageHair = content.Load<Texture2D>("head/hair");
                
                mageShadow = content.Load<Texture2D>("mageShadow");

                meteorTexture = content.Load<Texture2D>("meteor");
                meteorShadowTexture = content.Load<Texture2D>("shadowTexture");
                lavaTexture = content.Load<Texture2D>("lava1");

                // The loop bounds set each frame range: i from 1 while below 19 loads meteor/1
                // through meteor/18, eighteen frames, and the loops below follow the same pattern.
                for (int i = 1; i < 19; i++)
                {
                    meteorFrames.Add(content.Load<Texture2D>("meteor/" + i));
                }

                for (int i = 0; i < 9; i++)
                {
                    bloodSpurtFrames.Add(content.Load<Texture2D>("anim/bloodSpurt/" + i));
                }

                for (int i = 1; i < 9; i++)
                {
                    // Prints each volcano asset path to the console before loading it.
                    Console.Out.WriteLine("anim/volcano/volcano" + i);
                    volcanoFrames.Add(content.Load<Texture2D>("anim/volcano/volcano" + i));
                }

                for (int i = 0; i < 17; i++)
                {
                    lightningFrames.Add(content.Load<Texture2D>("electrocute/BOLT" + i));
                }

                for (int i = 1; i < 21; i++)
                {
                    airBoltFrames.Add(content.Load<Texture2D>("anim/airbolt/final/AIRBOLT" + i));
                }

                for (int i = 0; i < 6; i++)
                {
                    mageDeathFrames.Add(content.Load<Texture2D>("anim/die/die" + i));
                }

                // The order of these three loads sets the layout of mageFrames: run frames first,
                // then the idle pose, then the cast frames.
                for (int i = 0; i < 8; i++)
                {
                    mageFrames.Add(content.Load<Texture2D>("anim/legs/run" + i));
                }

                mageFrames.Add(content.Load<Texture2D>("anim/legs/idle0"));

                for (int i = 0; i < 6; i++)
                {
                    mageFrames.Add(content.Load<Texture2D>("anim/torso/cast/" + i));
                }

                for (int i = 0; i < 3; i++)
                {
                    bloodPuddles.Add(content.Load<Texture2D>("blood" + i));
                }

                shieldTexture = content.Load<Texture2D>("TestShield");
                crossHairTexture = content.Load<Texture2D>("crossHairTest");
                controllerHelp = content.Load<Texture2D>("controler");

                // The only asset here that is not a texture; it is stored as a SpriteFont in
                // debugText.
                debugText = content.Load<SpriteFont>("tut");
            }
            // The counter rises on every call, so only a reset makes the next call load again.
            timesCalled++;
            isDone = true;
        }
    }
}
