/*
 * Builds every menu screen once at load time, keeps them all in one shared static list, and
 * switches between them by setting each screen's transition state. Each menu item carries the
 * title of the screen it leads to and is wired to ActivateMenu, which uses that title to tear down
 * old match screens, build new game and win screens, and bring the target screen In. Update and
 * Draw walk the same list each frame and only touch screens that are not OffScreen, so a screen's
 * place in the list sets its draw order. Settings such as vibration, volumes and the chosen
 * single-player difficulty are static fields that the menu handlers change and other code reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using ArcaneBrawlers.gameClasses;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;

namespace ArcaneBrawlers.menuClasses
{
    /// <summary>
    /// Game component that owns the screen list and routes all menu navigation; most of its state
    /// is static so handlers and other classes can reach it without an instance.
    /// </summary>
    public class GameStateManager : DrawableGameComponent
    {
        /// <summary>
        /// Every screen, menu or match, lives here; screens are found by their title string, so two
        /// screens sharing a title would both be affected by a lookup.
        /// </summary>
        public static List<gameScreen> screens = new List<gameScreen>();
        /// <summary>
        /// Set from the constructor argument and used by every Create method and by the win
        /// screens, so LoadContent must not run before construction.
        /// </summary>
        public static ContentManager content;
        /// <summary>
        /// Height and width are copied from the preferred back buffer once in the constructor; a
        /// later resolution change is not picked up here.
        /// </summary>
        public static int height;
        public static int width;
        /// <summary>
        /// Flipped by switchVib from the options screens.
        /// </summary>
        public static bool vibration = true;
        public static PlayerIndex controllingPlayer;
        private int numOfPlayas;
        /// <summary>
        /// Sound effect and music volumes run in steps of 10 up to 100; see volUp and mvolUp.
        /// </summary>
        public static int sfxVol = 100;
        public static int mVol = 100;
        private SpriteBatch sb;
        public static SpriteFont font;
        public static SpriteFont brawlFont;
        /// <summary>
        /// Set by the exit menu item inside ActivateMenu; Update checks it on the next frame and
        /// calls ExitGame there rather than exiting from inside a handler.
        /// </summary>
        private static bool isExiting;
        /// <summary>
        /// Written by the three set*Difficulty handlers on the difficulty screen and read when a
        /// single-player match is built, so the difficulty choice must come before the
        /// number-of-bots choice.
        /// </summary>
        private static SinglePlayerDifficulty difficulty;
        /// <summary>
        /// Tutorial passed to the constructor and reused for every tutorial match;
        /// createTutorialGamePlayScreen resets it each time.
        /// </summary>
        private static Tutorial tut;
        /// <summary>
        /// Filled in by CreateTeamSelectionScreen; createTeamGamePlayScreen reads its teams, so a
        /// team match can only be built after LoadContent has run.
        /// </summary>
        private static TeamSelectionScreen tss;

        //tutorial graphics 
        public static Texture2D infoBoxTexture;
        /// <summary>
        /// Shared tutorial and controller art, loaded once in LoadContent and read by other screens
        /// through these static fields.
        /// </summary>
        public static Texture2D boxTexture;
        public static SpriteFont tutFont;
        public static SpriteFont helpFont;    // normal upper case font used for controller labels
        public static SpriteFont buttonFont;  // used for xbox buttons
        public static Texture2D controllerImage;
        public static Texture2D controllerImageNC;
        public static Texture2D arrowTexture;
        
        /// <summary>
        /// Stores the tutorial, content manager and back-buffer size; no screens are built here
        /// because their assets come from LoadContent.
        /// </summary>
        public GameStateManager( Game game, ContentManager Content, GraphicsDeviceManager g, Tutorial t)
            : base(game)
        {
            tut = t;
            content = Content;
            // For example a 1280 by 720 back buffer gives width 1280 and height 720.
            width = g.PreferredBackBufferWidth;
            height = g.PreferredBackBufferHeight;
            
            // Resets both volumes to 100 on every construction, since static values would
            // otherwise carry over from an earlier instance.
            sfxVol = 100;
            mVol = 100;
        }

        /// <summary>
        /// Loads shared fonts and textures first, then builds all screens in a fixed order that
        /// also becomes their draw order.
        /// </summary>
        protected override void LoadContent()
        {
            // One sprite batch shared by every screen's Draw call.
            sb = new SpriteBatch(base.GraphicsDevice);
            font = content.Load<SpriteFont>("script");
            brawlFont = content.Load<SpriteFont>("brawl");
              infoBoxTexture = content.Load<Texture2D>("testInfoBox");
              boxTexture = content.Load<Texture2D>("TutBox");
              tutFont = content.Load<SpriteFont>("arial");
              helpFont = content.Load<SpriteFont>("help");
              buttonFont = content.Load<SpriteFont>("ButtonImages/xboxControllerSpriteFont");
              controllerImage = content.Load<Texture2D>("ControllerImages/con_front_ortho");
              controllerImageNC = content.Load<Texture2D>("ControllerImages/con_front_orthoNC");
              arrowTexture = content.Load<Texture2D>("arrow");


            // The Create calls must follow the loads above: CreateOptions and CreatePauseOptions
            // pass tutFont to their items and every menu passes font, which would still be null
            // otherwise. The loading screen is created first so it sits at the bottom of the list
            // and is drawn under the menus.
            CreateLoadingScreen();
            CreateMenu();
            CreateGameModeScreen();
            CreateTeamSelectionScreen();
            CreateJoinScreen();
            CreateHelp();
            CreateHelp_controls();
            CreatePause();
            CreateOptions();
            CreateTutorialSelectionMenu();
            CreateSpellListScreen();
            CreatePauseHelp();
            CreatePauseHelp_controls();
            CreateDifficultyScreen();
            CreateChooseNumOfBotsScreen();
            CreatePauseOptions();

            base.LoadContent();
        }
        /// <summary>
        /// Stops each looping spell cue and pauses battle music in one call; static so game code
        /// can call it when pausing.
        /// </summary>
        public static void pauseAllSounds()
        {
            soundFX.ChainLightningCueStop();
            soundFX.firetrailCueStop();
            soundFX.flameThrowerCueStop();
            soundFX.lightningCloudStop();
            soundFX.RingOfFireCueStop();
            soundFX.pauseBattleMusic();
        }
        /// <summary>
        /// Builds the spell list screen with a heading that cannot be selected; the screen it
        /// returns to is set later by ActivateMenu depending on whether a match is running.
        /// </summary>
        private void CreateSpellListScreen()
        {
            // The null second argument is passed straight to the SpellListScreen constructor.
            SpellListScreen sl = new SpellListScreen(content.Load<Texture2D>("pane0"), null, GameStateManager.font);
            sl.TransState = TransitionState.OffScreen;
            menuItem mi = new menuItem(font, "Spell List", new Vector2(0.5f, 0.1f), true, menuItem.behavior.grow);
            // Headings are marked not selectable so cursor navigation skips them.
            mi.selectable = false;
            sl.items.Add(mi);
         
            screens.Add(sl);
        }
        
        /// <summary>
        /// Builds the team selection screen with a heading and two fixed Red and Blue labels, none
        /// of them selectable, and keeps a reference in tss for later team matches.
        /// </summary>
        private void CreateTeamSelectionScreen()
        {
            TeamSelectionScreen tsc = new TeamSelectionScreen(content.Load<Texture2D>("pane0"), font);
            tsc.TransState = TransitionState.OffScreen;
            menuItem mi = new menuItem(font, "Choose a Team", new Vector2(0.5f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;

            // Items go in through addItem here, while the spell list screen adds to its items list
            // directly.
            tsc.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Red", new Vector2(0.2f, 0.2f), true, menuItem.behavior.grow);
            mi.selectable = false;
            tsc.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Blue", new Vector2(0.8f, 0.2f), true, menuItem.behavior.grow);
            mi.selectable = false;
            tsc.addItem(mi);

            //add the teamselection screen to the screen list
            screens.Add(tsc);

            // Saved so createTeamGamePlayScreen and the teamSelection branch of ActivateMenu can
            // read the chosen teams without searching the list.
            tss = tsc;
        }
        /// <summary>
        /// The join screen is built OffScreen and reset by ActivateMenu each time join is the
        /// target.
        /// </summary>
        private void CreateJoinScreen()
        {

            // Its title is join, which is the actionTitle of the Free For All item on the game
            // mode screen.
            JoinScreen js = new JoinScreen(content.Load<Texture2D>("pane0"), content.Load<Texture2D>("UI/frame_corner"), font, TransitionType.wipe, 1280, 720, "join");
            js.TransState = TransitionState.OffScreen; 
            screens.Add(js);

        }
        /// <summary>
        /// Builds the title screen, which starts In so it shows immediately, with a single Press
        /// Start item that closes it and opens the main menu.
        /// </summary>
        public void CreateTitle()
        {
            titleScreen t = new titleScreen(content.Load<Texture2D>("scroll_head"), content.Load<Texture2D>("blank"), Vector2.Zero, TransitionType.wipe, 1280, 720, "title");
            menuItem tItem = new menuItem(null, font, "Press Start", new Vector2(0.5f, 0.45f), true, menuItem.behavior.grow);
            // The title screen starts In, unlike the menus which start OffScreen and wait for
            // ActivateMenu.
            t.TransState = TransitionState.In;
            tItem.actionTitle = "mainmenu";
            // Every navigating item gets the same pair of actions: its own screen's Close, then
            // ActivateMenu with actionTitle as the target.
            tItem.assignAction(new EventHandler<ActionArgs>(t.Close));
            tItem.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            t.addItem(tItem);

            screens.Add(t);

        }
        /// <summary>
        /// Difficulty screen for practice matches: each difficulty item stores the choice and then
        /// goes to the number-of-bots screen.
        /// </summary>
        public void CreateDifficultyScreen()
        {
            // Titled singlePlayer, matching the Practice item's actionTitle; the last string names
            // gamemode, the screen this one is reached from.
            MenuScreen difficultyScreen = new MenuScreen(content.Load<Texture2D>("pane0"), TransitionType.wipe, 1280, 720, "singlePlayer", "gamemode");

            menuItem mi = new menuItem(font, "Choose a Difficulty", new Vector2(0.6f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            difficultyScreen.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Easy", new Vector2(0.5f, 0.35f), true, menuItem.behavior.grow);
            // All three difficulty items lead to NumOfBots; only the first action differs, so the
            // stored difficulty is what tells them apart later.
            mi.actionTitle = "NumOfBots";
            // setEasyDifficulty runs before ActivateMenu, so difficulty is already set when the
            // bots screen builds a match.
            mi.assignAction(new EventHandler<ActionArgs>(setEasyDifficulty));
            mi.assignAction(new EventHandler<ActionArgs>(difficultyScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            difficultyScreen.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Medium", new Vector2(0.5f, 0.5f), true, menuItem.behavior.grow);
            mi.actionTitle = "NumOfBots";
            mi.assignAction(new EventHandler<ActionArgs>(setMediumDifficulty));
            mi.assignAction(new EventHandler<ActionArgs>(difficultyScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            difficultyScreen.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Hard", new Vector2(0.5f, 0.65f), true, menuItem.behavior.grow);
            mi.actionTitle = "NumOfBots";
            mi.assignAction(new EventHandler<ActionArgs>(setHardDifficulty));
            mi.assignAction(new EventHandler<ActionArgs>(difficultyScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            difficultyScreen.addItem(mi);

            // Back returns to the game mode screen without changing the stored difficulty.
            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Back", new Vector2(0.5f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "gamemode";
            mi.assignAction(new EventHandler<ActionArgs>(difficultyScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            difficultyScreen.addItem(mi);


            screens.Add(difficultyScreen);
        }

        /// <summary>
        /// The three setters only store a value; the match is built later when a bot count is
        /// chosen.
        /// </summary>
        public static void setEasyDifficulty(object sender, ActionArgs e)
        {
            difficulty = SinglePlayerDifficulty.Easy;
        }

        public static void setMediumDifficulty(object sender, ActionArgs e)
        {
            difficulty = SinglePlayerDifficulty.Medium;
        }

        public static void setHardDifficulty(object sender, ActionArgs e)
        {
            difficulty = SinglePlayerDifficulty.Hard;
        }

        /// <summary>
        /// Game mode screen whose items lead to the practice, free-for-all and brawl flows, plus
        /// Back to the main menu.
        /// </summary>
        private void CreateGameModeScreen()
        {
            MenuScreen gameModeScreen = new MenuScreen(content.Load<Texture2D>("pane0"), TransitionType.wipe, 1280, 720, "gamemode", "mainmenu");

            menuItem mi = new menuItem(font, "Choose a Game Mode", new Vector2(0.6f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            gameModeScreen.addItem(mi);

            // Practice leads to the difficulty screen titled singlePlayer.
            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Practice", new Vector2(0.5f, 0.35f), true, menuItem.behavior.grow);
            mi.actionTitle = "singlePlayer";
            mi.assignAction(new EventHandler<ActionArgs>(gameModeScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            gameModeScreen.addItem(mi);

            // Free For All uses the UI/item texture where the other items use UI/item_background,
            // and leads to the join screen.
            mi = new menuItem(content.Load<Texture2D>("UI/item"), font, "Free For All", new Vector2(0.5f, 0.5f), true, menuItem.behavior.grow);
            mi.actionTitle = "join";
            mi.assignAction(new EventHandler<ActionArgs>(gameModeScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            gameModeScreen.addItem(mi);

            // Brawl leads to team selection, and ActivateMenu resets that screen each time
            // teamSelection is the target.
            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Brawl", new Vector2(0.5f, 0.65f), true, menuItem.behavior.grow);
            mi.actionTitle = "teamSelection";
            mi.assignAction(new EventHandler<ActionArgs>(gameModeScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            gameModeScreen.addItem(mi);
            
            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Back", new Vector2(0.5f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "mainmenu";
            mi.assignAction(new EventHandler<ActionArgs>(gameModeScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            gameModeScreen.addItem(mi);

            screens.Add(gameModeScreen);
        }
        /// <summary>
        /// Main menu with a title image and five items; the Exit item leads to the exit title,
        /// which ActivateMenu turns into a request to close the game.
        /// </summary>
        private void CreateMenu()
        {
            // Titled mainmenu, the target of every Back and Quit path that leaves a match.
            MenuScreen ms = new MenuScreen(content.Load<Texture2D>("pane0"), TransitionType.wipe, 1280, 720, "mainmenu", "game");
            ms.TransState = TransitionState.OffScreen;

            // Empty text with a title texture: a non-selectable picture rather than a button.
            menuItem mi = new menuItem(content.Load<Texture2D>("UI/title"), font, "", new Vector2(0.6f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            ms.addItem(mi);

            // Positions are given in the 0 to 1 range, for example 0.25f, 0.2f for the first item,
            // with later items spaced 0.15f lower.
            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Play", new Vector2(0.25f, 0.2f), true, menuItem.behavior.grow);
            mi.actionTitle = "gamemode";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Tutorial", new Vector2(0.25f, 0.35f), true, menuItem.behavior.grow);
            mi.actionTitle = "tutorialSelection";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Help", new Vector2(0.25f, 0.5f), true, menuItem.behavior.grow);
            mi.actionTitle = "Help";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Options", new Vector2(0.25f, 0.65f), true, menuItem.behavior.grow);
            mi.actionTitle = "Options";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            // Exit still closes the menu and calls ActivateMenu; the menuItem branch there sets
            // isExiting and Update then exits.
            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Exit", new Vector2(0.25f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "exit";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            screens.Add(ms);

        }
        /// <summary>
        /// Tutorial selection menu: Basic and Advanced lead to action titles that ActivateMenu maps
        /// to createTutorialGamePlayScreen with false or true.
        /// </summary>
        private void CreateTutorialSelectionMenu()
        {
            MenuScreen ms = new MenuScreen(content.Load<Texture2D>("pane0"), TransitionType.wipe, 1280, 720, "tutorialSelection", "mainmenu");
            ms.TransState = TransitionState.OffScreen;

            menuItem mi = new menuItem(font, "Select Tutorial", new Vector2(0.5f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            ms.addItem(mi);

           
            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Basic", new Vector2(0.5f, 0.4f), true, menuItem.behavior.grow);
            mi.actionTitle = "basicTutorial";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Advanced", new Vector2(0.5f, 0.6f), true, menuItem.behavior.grow);
            mi.actionTitle = "advTutorial";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Back", new Vector2(0.5f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "mainmenu";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            screens.Add(ms);

        }
        /// <summary>
        /// Number-of-bots screen, reached after a difficulty is chosen; each choice names an action
        /// that ActivateMenu turns into a single-player match with 1, 2 or 3 bots.
        /// </summary>
        private void CreateChooseNumOfBotsScreen()
        {
            // Uses pane1 as its background where most menus use pane0.
            MenuScreen numOfBotsScreen = new MenuScreen(content.Load<Texture2D>("pane1"), TransitionType.wipe, 1280, 720, "NumOfBots", "singlePlayer");
            numOfBotsScreen.TransState = TransitionState.OffScreen;

            menuItem mi = new menuItem(font, "Choose Number of Opponents", new Vector2(0.5f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            numOfBotsScreen.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "One", new Vector2(0.5f, 0.35f), true, menuItem.behavior.grow);
            // onespgame, twospgame and threespgame are matched by ActivateMenu to
            // createGamePlayScreen(difficulty, 1), 2 and 3; the new game screen is put In by that
            // method itself.
            mi.actionTitle = "onespgame";
            mi.assignAction(new EventHandler<ActionArgs>(numOfBotsScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            numOfBotsScreen.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Two", new Vector2(0.5f, 0.5f), true, menuItem.behavior.grow);
            mi.actionTitle = "twospgame";
            mi.assignAction(new EventHandler<ActionArgs>(numOfBotsScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            numOfBotsScreen.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Three", new Vector2(0.5f, 0.65f), true, menuItem.behavior.grow);
            mi.actionTitle = "threespgame";
            mi.assignAction(new EventHandler<ActionArgs>(numOfBotsScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            numOfBotsScreen.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Back", new Vector2(0.5f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "singlePlayer";
            mi.assignAction(new EventHandler<ActionArgs>(numOfBotsScreen.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            numOfBotsScreen.addItem(mi);


            screens.Add(numOfBotsScreen);
        }
        /// <summary>
        /// In-match help screen reached from pause; it mirrors CreateHelp but its Controls and Back
        /// items lead to PauseControls and pause so the player returns to the match menus.
        /// </summary>
        private void CreatePauseHelp()
        {
            MenuScreen ms = new MenuScreen(content.Load<Texture2D>("pane1"), TransitionType.wipe, 1280, 720, "PauseHelp", "pause");
            ms.TransState = TransitionState.OffScreen;

            menuItem mi = new menuItem(font, "Help", new Vector2(0.5f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            ms.addItem(mi);

            // The same spellList target is used from both help screens; ActivateMenu sets the
            // spell list's return screen depending on whether a game screen exists.
            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Spell List", new Vector2(0.5f, 0.4f), true, menuItem.behavior.grow);
            mi.actionTitle = "spellList";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Controls", new Vector2(0.5f, 0.6f), true, menuItem.behavior.grow);
            mi.actionTitle = "PauseControls";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Back", new Vector2(0.5f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "pause";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            screens.Add(ms);
        }

        /// <summary>
        /// Main-menu help screen with Spell List, Controls and Back items.
        /// </summary>
        private void CreateHelp()
        {
            MenuScreen ms = new MenuScreen(content.Load<Texture2D>("pane1"), TransitionType.wipe, 1280, 720, "Help", "mainmenu");
            ms.TransState = TransitionState.OffScreen;

            menuItem mi = new menuItem(font, "Help", new Vector2(0.5f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Spell List", new Vector2(0.5f, 0.4f), true, menuItem.behavior.grow);
            mi.actionTitle = "spellList";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Controls", new Vector2(0.5f, 0.6f), true, menuItem.behavior.grow);
            mi.actionTitle = "Controls";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Back", new Vector2(0.5f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "mainmenu";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            screens.Add(ms);
        }
        /// <summary>
        /// Controls page reached from the pause help screen; Back goes to PauseHelp.
        /// </summary>
        private void CreatePauseHelp_controls()
        {
            MenuScreen ms = new MenuScreen(content.Load<Texture2D>("pane0"), TransitionType.wipe, 1280, 720, "PauseControls", "pause");
            ms.TransState = TransitionState.OffScreen;

            menuItem mi = new menuItem(font, "Controls", new Vector2(0.5f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Back", new Vector2(0.15f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "PauseHelp";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);


            // The controller picture is a non-selectable item with empty text, drawn at 1.05 scale
            // without the shadow used by text items.
            mi = new menuItem(content.Load<Texture2D>("controller_v3"), font, "", new Vector2(0.5f, 0.5f), false, menuItem.behavior.grow);
            mi.scale = 1.05f;
            mi.drawShadow = false;
            ms.addItem(mi);

            screens.Add(ms);
        }


        /// <summary>
        /// Controls page reached from the main-menu help screen; apart from its titles and Back
        /// target it matches the pause version.
        /// </summary>
        private void CreateHelp_controls()
        {
            MenuScreen ms = new MenuScreen(content.Load<Texture2D>("pane0"), TransitionType.wipe, 1280, 720, "Controls", "mainmenu");
            ms.TransState = TransitionState.OffScreen;

            menuItem mi = new menuItem(font, "Controls", new Vector2(0.5f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Back", new Vector2(0.15f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "Help";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);


            mi = new menuItem(content.Load<Texture2D>("controller_v3"), font, "", new Vector2(0.5f, 0.5f), false, menuItem.behavior.grow);
            mi.scale = 1.05f;
            mi.drawShadow = false;
            ms.addItem(mi);

            screens.Add(ms);
        }
       
        /// <summary>
        /// Options screen reached from the main menu; it is built as an OptionsScreen but held as a
        /// MenuScreen, and it pairs three labels with items that toggle vibration and raise the two
        /// volumes.
        /// </summary>
        private void CreateOptions()
        {
            // Back leads to mainmenu, while CreatePauseOptions builds the same layout leading back
            // to pause.
            MenuScreen ms = new OptionsScreen(content.Load<Texture2D>("pane0"), TransitionType.wipe, 1280, 720, "Options", "mainmenu");

            ms.TransState = TransitionState.OffScreen;

            menuItem mi = new menuItem(font, "Options", new Vector2(0.5f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            ms.addItem(mi);

            // The option labels use tutFont and are not selectable, so only the value items on the
            // right take input.
            ms.addItem(new menuItem(tutFont, "Vibration", new Vector2(0.35f, 0.25f), false, menuItem.behavior.grow));
            ms.addItem(mi);

            ms.addItem(new menuItem(tutFont, "Sound Effects Volume", new Vector2(0.35f, 0.4f), false, menuItem.behavior.grow));
            ms.addItem(mi);
            
            ms.addItem(new menuItem(tutFont, "Music Volume", new Vector2(0.35f, 0.55f), false, menuItem.behavior.grow));
            ms.addItem(mi);

            // The vibration item reads On when created; switchVib flips the flag and ActivateMenu
            // is then called with ChangeVib as the target.
            menuItem vib = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "On", new Vector2(0.7f, 0.25f), true, menuItem.behavior.growSmall);
            vib.actionTitle = "ChangeVib";
            vib.assignAction(new EventHandler<ActionArgs>(switchVib));
            vib.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(vib);

            // The label is built once from sfxVol as it stands when the screen is created, 100
            // after construction.
            menuItem sfx = new menuItem(content.Load<Texture2D>("UI/volumeItem"), tutFont, ""+ sfxVol, new Vector2(0.7f, 0.4f), true, menuItem.behavior.growSmall);
            sfx.actionTitle = "SoundFX";
            sfx.assignAction(new EventHandler<ActionArgs>(volUp));
            sfx.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(sfx);

            // Same as the sound effects item, driving mVol through mvolUp.
            menuItem mus = new menuItem(content.Load<Texture2D>("UI/volumeItem"), tutFont, ""+ mVol, new Vector2(0.7f, 0.55f), true, menuItem.behavior.growSmall);
            mus.actionTitle = "MusicVol";
            mus.assignAction(new EventHandler<ActionArgs>(mvolUp));
            mus.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mus);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Back", new Vector2(0.25f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "mainmenu";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            screens.Add(ms);
        }
        /// <summary>
        /// Builds a team match from the teams chosen on the team selection screen: resets entities,
        /// creates and loads the game and team win screens, removes any older game, win or teamWin
        /// screens, then adds the new pair.
        /// </summary>
        private static void createTeamGamePlayScreen(int num)
        {
            // Entities are cleared before the new GamePlayScreen is built so it starts from an
            // empty world.
            EntityManager.reset();
            // Reads tss.teams, so CreateTeamSelectionScreen must have run first.
            GamePlayScreen gps = new GamePlayScreen(tss.teams);
            gps.title = "game";
            gps.LoadContent();

            // The win screen is given the new game's mages and input so it can report the result
            // of this match.
            TeamWinScreen ws = new TeamWinScreen(tss.teams, gps.mages, gps.input, content);
            ws.title = "teamWin";
            ws.LoadContent();
            //clears previous game
            bool doneClearing = false;
            // Index walk over the whole list instead of foreach, because screens are removed while
            // walking.
            int index = 0;
            while (!doneClearing)
            {
                if (screens.ElementAt(index).title == "game" || screens.ElementAt(index).title == "win" || screens.ElementAt(index).title == "teamWin")
                {
                    screens.Remove(screens.ElementAt(index));
                    // After a removal the following screen slides into the same index, so stepping
                    // back and then forward revisits that slot; for example removing index 2 of 5
                    // leaves the old index 3 at index 2, which is checked next.
                    index--; // remove advances several spaces so we need to do this to make up for it
                }
                index++;

                // Stops once index passes the last element; the count is read again after each
                // removal.
                if (index > screens.Count() - 1)
                    doneClearing = true;
            }

            // The new game screen is made active and In at once, which also lets Update fade out
            // the loading screen.
            gps.IsActive = true;
            gps.TransState = TransitionState.In;

            // The win screen goes in before the game screen, so the game screen is later in the
            // list and drawn above it.
            screens.Add(ws);
            screens.Add(gps);
        }

        /// <summary>
        /// Resets the particle manager and adds an active loading screen that receives the content
        /// manager and this component.
        /// </summary>
        public void CreateLoadingScreen()
        {
            particleManager.reset();
            gameLoadingScreen g = new gameLoadingScreen(content, this);
            g.IsActive = true;

            // Update later sets this screen Out once an active game screen exists alongside it.
            screens.Add(g);
        }

        /// <summary>
        /// creates a normal, 2+ player game, prepares all content
        /// </summary>
        /// <param name="num"></param>
        private static void createGamePlayScreen(int num)
        {
            // Free-for-all match from the players on the join screen: entities reset, game and win
            // screens built and loaded, old match screens removed, then the new pair added.
            EntityManager.reset();
            // num is the player count given to the game screen; the join path passes 4 and a
            // rematch passes the win screen's NumOfMages.
            GamePlayScreen gps = new GamePlayScreen(JoinScreen.players, num);
            gps.title = "game";
            gps.LoadContent();

            // The win screen gets the same count and the game's mages, input and shared texture
            // loader.
            WinScreen ws = new WinScreen(num, gps.mages, GamePlayScreen.textureLoader, gps.input, content);
            ws.title = "win";
            ws.LoadContent();
            //clears previous game
            bool doneClearing = false;
            // Same in-place removal walk as in createTeamGamePlayScreen, removing only game and
            // win titles.
            int index = 0;
            while (!doneClearing)
            {
                if (screens.ElementAt(index).title == "game" || screens.ElementAt(index).title == "win")
                {
                    screens.Remove(screens.ElementAt(index));
                    index--; // remove advances several spaces so we need to do this to make up for it
                }
                index++;

                if (index > screens.Count() - 1)
                    doneClearing = true;
            }

            // Activated and set In here, so ActivateMenu's final title loop is not what brings a
            // new match up.
            gps.IsActive = true;
            gps.TransState = TransitionState.In;

            // Order matters for drawing: the game screen is added last and drawn over the win
            // screen.
            screens.Add(ws);
            screens.Add(gps);
        }

        /// <summary>
        /// Single-player overload: builds a match against numOfBots bots at the given difficulty,
        /// with a win screen built for the lone player mage.
        /// </summary>
        private static void createGamePlayScreen( SinglePlayerDifficulty diff, int numOfBots)
        {
            EntityManager.reset();
            // The difficulty comes from the static field set on the difficulty screen, so an
            // unchosen difficulty falls back to the field's default value.
            GamePlayScreen gps = new GamePlayScreen(diff, numOfBots);
            gps.title = "game";
            gps.LoadContent();

            // Uses GamePlayScreen.staticMage, which the new game screen is expected to have filled
            // in during construction or LoadContent above.
            WinScreen ws = new WinScreen(GamePlayScreen.staticMage, numOfBots, GamePlayScreen.textureLoader, gps.input, content);
            ws.title = "win";
            ws.LoadContent();
            //clears previous game
            bool doneClearing = false;
            // Clears older game and win screens exactly as the other builders do.
            int index = 0;
            while (!doneClearing)
            {
                if (screens.ElementAt(index).title == "game" || screens.ElementAt(index).title == "win")
                {
                    screens.Remove(screens.ElementAt(index));
                    index--; // remove advances several spaces so we need to do this to make up for it
                }
                index++;

                if (index > screens.Count() - 1)
                    doneClearing = true;
            }

            gps.IsActive = true;
            gps.TransState = TransitionState.In;

            screens.Add(ws);
            screens.Add(gps);
        }

        /// <summary>
        /// Builds a tutorial match around the shared Tutorial: particles and entities are reset,
        /// the game screen is built and loaded, then the tutorial is reset in basic or advanced
        /// mode and activated.
        /// </summary>
        private static void createTutorialGamePlayScreen(bool adv)
        {
            // Unlike the other match builders, this one also resets particles, so effects from an
            // earlier match do not carry into the tutorial.
            particleManager.reset();
            EntityManager.reset();
            // The tutorial match reuses the Tutorial held since construction rather than making a
            // new one.
            GamePlayScreen gps = new GamePlayScreen(tut);
            gps.title = "game";
            gps.LoadContent();

            // Reset happens after the game screen's LoadContent; adv picks the advanced sequence,
            // for example true from the Advanced menu item.
            tut.reset(adv);
            tut.isActive = true;
            //clears previous game
            bool doneClearing = false;
            // Removes earlier game and win screens the same way as the other builders; no win
            // screen is made for a tutorial.
            int index = 0;
            while (!doneClearing)
            {
                if (screens.ElementAt(index).title == "game" || screens.ElementAt(index).title == "win")
                {
                    screens.Remove(screens.ElementAt(index));
                    index--; // remove advances several spaces so we need to do this to make up for it
                }
                index++;

                if (index > screens.Count() - 1)
                    doneClearing = true;
            }

            gps.IsActive = true;
            gps.TransState = TransitionState.In;

            // Only the game screen is added, so a tutorial ends through the Tutorial or
            // TutorialBox branches of ActivateMenu rather than a win screen.
            screens.Add(gps);
        }
        /// <summary>
        /// Options screen opened from pause; same items and handlers as CreateOptions but Back
        /// returns to pause.
        /// </summary>
        private void CreatePauseOptions()
        {
            // Titled PauseOptions to match the pause screen's Options item.
            MenuScreen ms = new OptionsScreen(content.Load<Texture2D>("pane0"), TransitionType.wipe, 1280, 720, "PauseOptions", "pause");

            ms.TransState = TransitionState.OffScreen;

            menuItem mi = new menuItem(font, "Options", new Vector2(0.5f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            ms.addItem(mi);

            ms.addItem(new menuItem(tutFont, "Vibration", new Vector2(0.35f, 0.25f), false, menuItem.behavior.grow));
            ms.addItem(mi);

            ms.addItem(new menuItem(tutFont, "Sound Effects Volume", new Vector2(0.35f, 0.4f), false, menuItem.behavior.grow));
            ms.addItem(mi);

            ms.addItem(new menuItem(tutFont, "Music Volume", new Vector2(0.35f, 0.55f), false, menuItem.behavior.grow));
            ms.addItem(mi);

            menuItem vib = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "On", new Vector2(0.7f, 0.25f), true, menuItem.behavior.growSmall);
            vib.actionTitle = "ChangeVib";
            vib.assignAction(new EventHandler<ActionArgs>(switchVib));
            vib.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(vib);

            menuItem sfx = new menuItem(content.Load<Texture2D>("UI/volumeItem"), tutFont, "" + sfxVol, new Vector2(0.7f, 0.4f), true, menuItem.behavior.growSmall);
            sfx.actionTitle = "SoundFX";
            sfx.assignAction(new EventHandler<ActionArgs>(volUp));
            sfx.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(sfx);

            menuItem mus = new menuItem(content.Load<Texture2D>("UI/volumeItem"), tutFont, "" + mVol, new Vector2(0.7f, 0.55f), true, menuItem.behavior.growSmall);
            mus.actionTitle = "MusicVol";
            mus.assignAction(new EventHandler<ActionArgs>(mvolUp));
            mus.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mus);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Back", new Vector2(0.25f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "pause";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            screens.Add(ms);
        }
        /// <summary>
        /// Pause menu shown over a running match: Resume, Help, Options and Quit.
        /// </summary>
        private void CreatePause()
        {
            MenuScreen ms = new MenuScreen(content.Load<Texture2D>("pane0"), TransitionType.wipe, 1280, 720, "pause", "game");
            ms.TransState = TransitionState.OffScreen;

            menuItem mi = new menuItem(content.Load<Texture2D>("UI/title"), font, "", new Vector2(0.6f, 0.1f), true, menuItem.behavior.grow);
            mi.selectable = false;
            ms.addItem(mi);

            // Resume targets game; both the pause-sender branch and the menuItem game branch of
            // ActivateMenu then unpause the match and resume battle music.
            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Resume", new Vector2(0.25f, 0.2f), true, menuItem.behavior.grow);
            mi.actionTitle = "game";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Help", new Vector2(0.25f, 0.4f), true, menuItem.behavior.grow);
            mi.actionTitle = "PauseHelp";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Options", new Vector2(0.25f, 0.6f), true, menuItem.behavior.grow);
            mi.actionTitle = "PauseOptions";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);

            // Quit targets mainmenu, which removes all match screens, plays menu music and resets
            // entities in ActivateMenu.
            mi = new menuItem(content.Load<Texture2D>("UI/item_background"), font, "Quit", new Vector2(0.25f, 0.8f), true, menuItem.behavior.grow);
            mi.actionTitle = "mainmenu";
            mi.assignAction(new EventHandler<ActionArgs>(ms.Close));
            mi.assignAction(new EventHandler<ActionArgs>(ActivateMenu));
            ms.addItem(mi);


            screens.Add(ms);
        }

        /// <summary>
        /// No setup of its own beyond the base component.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }
        /// <summary>
        /// Toggles the vibration flag each time the On item is chosen; vibration starts true.
        /// </summary>
        public static void switchVib(Object sender, ActionArgs e)
        {
            if (vibration == false)
                vibration = true;
            else
                vibration = false;
        }
        /// <summary>
        /// Raises the sound effects volume by 10 only while it is under 100; from 80 two presses
        /// give 90 then 100, and further presses leave it at 100.
        /// </summary>
        public static void volUp(Object sender, ActionArgs e)
        {
            if (sfxVol < 100)
                sfxVol += 10;
        }
        /// <summary>
        /// Same stepping as volUp for music: 90 becomes 100, and 100 stays 100.
        /// </summary>
        public static void mvolUp(Object sender, ActionArgs e)
        {
            if (mVol < 100)
                mVol += 10;
        }
        /// <summary>
        /// Central handler for every menu item, screen and tutorial event. e.ActionTitle holds the
        /// title of the screen to show next. The branches run in order and several can fire for one
        /// event: first the cleanup and match setup, then the last loop sets the target screen's
        /// state to In.
        /// </summary>
        public static void ActivateMenu(Object sender, ActionArgs e)
        {
            // Branches on sender type: screens, tutorial boxes, the tutorial and menu items each
            // get their own checks, and an event can pass more than one.
            if (sender is gameScreen)
            {
                gameScreen gs = (gameScreen)sender;

                // Leaving a win screen for the main menu removes every match screen and resets
                // entities, then drops loading screens so a fresh one is not left behind.
                if ((gs.title == "win" || gs.title == "teamWin") && e.ActionTitle == "mainmenu")
                {
                    // i is stepped back after each removal so the screen that slides into the
                    // freed slot is still checked.
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "win" || temp.title == "teamWin")
                        {
                            EntityManager.reset();
                            screens.Remove(temp);
                            i--;
                        }

                    }
                    // This walk removes loading screens and keeps stepping forward.
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "loading")
                        {
                            screens.Remove(temp);
                        }
                    }

                 
                }


                // A screen sending onespgame, twospgame or threespgame clears old match screens
                // and builds a single-player match with 1, 2 or 3 bots at the stored difficulty.
                if (e.ActionTitle == "onespgame") // single player game
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "win" || temp.title == "teamWin")
                        {
                            screens.Remove(temp);
                            EntityManager.reset();
                            i--;
                        }

                    }

                    // The new game screen sets itself In, so the final title loop plays no part in
                    // showing it.
                    createGamePlayScreen(difficulty, 1);
                    
                }

                if (e.ActionTitle == "twospgame") // single player game
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "win" || temp.title == "teamWin")
                        {
                            screens.Remove(temp);
                            EntityManager.reset();
                            i--;
                        }

                    }

                    createGamePlayScreen(difficulty, 2);
                }

                if (e.ActionTitle == "threespgame") // single player game
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "win" || temp.title == "teamWin")
                        {
                            screens.Remove(temp);
                            EntityManager.reset();
                            i--;
                        }

                    }

                    createGamePlayScreen(difficulty, 3);
                }

                // When a running game reports win, the game and tutGame screens are removed so
                // only the win screen remains to be brought In by the final loop.
                if (gs.title == "game" && (e.ActionTitle == "win"))
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "tutGame")
                        {
                            screens.Remove(temp);
                            EntityManager.reset();
                            i--;
                        }

                    }
                }
                
                // Starting a team match from team selection stops menu music, removes loading
                // screens and builds the match from the selected teams.
                if (gs.title == "teamSelection" && e.ActionTitle == "game")  // team game
                {
                    soundFX.menuMusicStop();
                    for( int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "loading")
                        {
                            screens.Remove(temp);
                        }

                    }
                    // The argument is the number of teams, counted with LINQ Count on tss.teams.
                    createTeamGamePlayScreen((tss.teams.Count()));
                }

                // A new match or rematch from the join or win screens: old match screens are
                // removed first, then the builder is chosen by the sender's title.
                if ((gs.title == "join" || gs.title == "win" || gs.title == "teamWin") && (e.ActionTitle == "game" || e.ActionTitle == "spgame")) // 2 or more player game
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "win" || temp.title == "teamWin")
                        {
                            screens.Remove(temp);
                            EntityManager.reset();
                            i--;
                        }

                    }
                    // From the join screen a four-player match is built from JoinScreen.players.
                    if (gs.title == "join")
                    {
                        createGamePlayScreen(4);
                    }
                    else if (gs.title == "win")
                    {
                        WinScreen temp = (WinScreen)gs;

                        // WinScreen.singlePlayer set means the last match was single-player, so
                        // the rematch reuses the stored difficulty and the same bot count; when
                        // null the same number of mages is used.
                        if(WinScreen.singlePlayer == null)
                            createGamePlayScreen( temp.NumOfMages);
                        else
                            createGamePlayScreen(difficulty, WinScreen.NumOfBots);
                    }
                    else if (gs.title == "teamWin")
                    {
                        createTeamGamePlayScreen(4);
                    }
                }

                // Any event sent by the pause screen reactivates every game screen, clears both
                // pause flags and resumes battle music.
                if (gs.title == "pause")
                {
                    foreach (gameScreen theScreen in screens)
                    {
                        if (theScreen.title == "game")
                        {
                            ((GamePlayScreen)theScreen).IsActive = true;
                            ((GamePlayScreen)theScreen).paused = false;
                            ((GamePlayScreen)theScreen).wasPaused = false;
                            soundFX.resumeBattleMusic();
                            // A tutorial match also has its tutorial set active again so it keeps
                            // running after the pause.
                            if (((GamePlayScreen)theScreen).tut != null)
                                ((GamePlayScreen)theScreen).tut.isActive = true;
                        }
                    }
                }

            }

            // A TutorialBox titled end asking for mainmenu removes the tutorial match, then plays
            // menu music and pauses battle music.
            if (sender is TutorialBox)
            {
                TutorialBox tb = (TutorialBox)sender;

                // The removal uses the same step-back pattern as the other loops.
                if (tb.title == "end" && e.ActionTitle == "mainmenu")
                {
                    //go back to main menu
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "tutGame")
                        {
                            screens.Remove(temp);
                            EntityManager.reset();
                            i--;
                        }

                    }                    

                    // Menu music starts before battle music is paused, so the switch happens in
                    // one event.
                    soundFX.menuMusicPlay();
                    soundFX.pauseBattleMusic();
                }

            }
            // The Tutorial itself can end the match once isDone is set; this path removes the
            // match screens and pauses battle music but does not start menu music here.
            if (sender is Tutorial)
            {
                Tutorial t = (Tutorial)sender;

                // Both conditions are needed: a finished tutorial sending another target leaves
                // the match in place.
                if (t.isDone && e.ActionTitle == "mainmenu")
                {
                    //go back to main menu
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "tutGame")
                        {
                            screens.Remove(temp);
                            EntityManager.reset();
                            i--;
                        }

                    }

                    // Menu music for this path comes from the general mainmenu branch below, which
                    // plays it once per match screen it removes.
                    soundFX.pauseBattleMusic();
                }

            }


            // Menu item events: the item's own actionTitle picks the work, alongside the shared
            // checks on e.ActionTitle below.
            if (sender is menuItem)
            {
                menuItem mi = (menuItem)sender;

                // Sets where the spell list returns to before it is shown, since one spell list
                // screen serves both help menus.
                if (mi.actionTitle == "spellList")
                {
                    //check if Pause Screen called the spell list

                    bool fromPause = false;
                    // A game screen in the list means the spell list was opened from pause, so
                    // Back must lead to PauseHelp instead of the main Help menu.
                    foreach (gameScreen theScreen in screens)
                    {
                        if (theScreen.title == "game")
                            fromPause = true;
                    }

                    // For example with a match running, the spell list's return name becomes
                    // PauseHelp; with no match it becomes Help.
                    foreach (gameScreen theScreen in screens)
                    {
                        if (theScreen.title == "spellList")
                        {
                            if(fromPause)
                                ((SpellListScreen)theScreen).setReturnName("PauseHelp");
                            else
                                ((SpellListScreen)theScreen).setReturnName("Help");
                        }

                        
                    }
                }


                // Single-player match requests from menu items; these removal loops step forward
                // without going back after a removal.
                if (e.ActionTitle == "onespgame") // single player game
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "win" || temp.title == "teamWin")
                        {
                            screens.Remove(temp);
                            EntityManager.reset();
                        }

                    }

                    createGamePlayScreen(difficulty, 1);

                }

                if (e.ActionTitle == "twospgame") // single player game
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "win" || temp.title == "teamWin")
                        {
                            screens.Remove(temp);
                            EntityManager.reset();
                        }

                    }

                    createGamePlayScreen(difficulty, 2);
                }

                if (e.ActionTitle == "threespgame") // single player game
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        gameScreen temp = screens.ElementAt(i);
                        if (temp.title == "game" || temp.title == "win" || temp.title == "teamWin")
                        {
                            screens.Remove(temp);
                            EntityManager.reset();
                        }

                    }

                    createGamePlayScreen(difficulty, 3);
                }

                // Choosing an item that targets game, such as Resume, unpauses every game screen
                // and resumes battle music.
                if (mi.actionTitle == "game")
                {
                    foreach (gameScreen theScreen in screens)
                    {
                        if (theScreen.title == "game")
                        {
                            ((GamePlayScreen)theScreen).IsActive = true;
                            ((GamePlayScreen)theScreen).paused = false;
                            ((GamePlayScreen)theScreen).wasPaused = false;
                            soundFX.resumeBattleMusic();
                            if (((GamePlayScreen)theScreen).tut != null)
                                ((GamePlayScreen)theScreen).tut.isActive = true;
                        }
                    }
                }

                // Both tutorial items stop menu music and build a tutorial match; only the adv
                // flag differs.
                if (mi.actionTitle == "basicTutorial")
                {
                    soundFX.menuMusicStop();
                    createTutorialGamePlayScreen(false);
                }
                else if (mi.actionTitle == "advTutorial")
                {
                    soundFX.menuMusicStop();
                    createTutorialGamePlayScreen(true);
                }

                // Only flags the exit; Update calls ExitGame on its next pass.
                if (mi.actionTitle == "exit")
                {
                    isExiting = true;
                }


            }


            // Any request to show the join screen resets it first so earlier joins are cleared.
            if (e.ActionTitle == "join")
            {
                JoinScreen js = null;
                // If several JoinScreens existed, the last one in the list is the one reset.
                foreach (var screen in screens)
                {
                    if (screen is JoinScreen)
                        js = (JoinScreen)screen;
                }

                if (js != null)
                    js.reset();
            }

            // Going to the main menu from anywhere removes all match screens, resets entities and
            // clears the single-player marker.
            if (e.ActionTitle == "mainmenu")
            {
                for (int i = 0; i < screens.Count; i++)
                {
                    gameScreen temp = screens.ElementAt(i);
                    if (temp.title == "game" || temp.title == "tutGame" || temp.title == "win" || temp.title == "teamWin")
                    {
                        // Menu music is started for each removed match screen, so it also plays
                        // when a loop above has already cleared some of them.
                        soundFX.menuMusicPlay();
                        screens.Remove(temp);
                        EntityManager.reset();
                        i--;
                    }

                }
                // Cleared so a later win screen rematch is not taken as single-player when it was
                // not.
                WinScreen.singlePlayer = null;
            }

            // Team selection is reset each time it becomes the target so earlier team choices do
            // not carry over.
            if (e.ActionTitle == "teamSelection")
            {
                foreach (gameScreen gs in screens)
                {
                    if (gs.title == "teamSelection")
                    {
                        ((TeamSelectionScreen)gs).reset();
                    }
                }
            }
            //turns on all activation and transition flags
            for (int i = 0; i != screens.Count; ++i)
            {
                // Every screen whose title equals the target is set In; titles that match no
                // screen leave all states unchanged.
                if (screens[i].title == e.ActionTitle)
                {
                    screens[i].TransState = TransitionState.In;
                }
            }
        }

        /// <summary>
        /// Ends the game through the owning Game; only called from Update when isExiting is set.
        /// </summary>
        public void ExitGame()
        {
            Game.Exit();
        }

        /// <summary>
        /// Each frame: exit if requested, hide the loading screen once a match is running, then
        /// update every screen that is not OffScreen in list order.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Checked before any screen updates, so the exit takes effect on the frame after the
            // Exit item was chosen.
            if (isExiting)
                ExitGame();

            // Finds the current game and loading screens by title; if several share a title the
            // last one in the list wins.
            GamePlayScreen gps = null;
            gameLoadingScreen gls = null;

            foreach (gameScreen gs in screens)
            {
                if (gs.title == "game")
                    gps = (GamePlayScreen)gs;
                if (gs.title == "loading")
                    gls = (gameLoadingScreen)gs;


            }
            // When both are active the match has finished loading, so the loading screen is set
            // Out and inactive.
            if (gps != null && gls != null)
            {
                if (gps.IsActive && gls.IsActive)
                {
                    gls.TransState = TransitionState.Out;
                    gls.IsActive = false;
                }
            }
            // Index loop rather than foreach because screen updates can call ActivateMenu, which
            // adds and removes screens; the count is read again after each step so screens added
            // during this pass are updated too. The loop reads screens[0] before any count check,
            // so the list must not be empty.
            bool doneIterating = false;
            int i = 0;
            while (!doneIterating)
            {
                if (screens[i].TransState == TransitionState.In
                    || screens[i].TransState == TransitionState.OnScreen
                    || screens[i].TransState == TransitionState.Out)
                {
                    screens[i].Update(gameTime);
                }
                i++;
                // Stops once i reaches the current count, which may differ from the count at the
                // start of the frame.
                if (i >= screens.Count())
                    doneIterating = true;
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws every visible screen in list order, then draws the title screen again so it ends
        /// up above all others.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Placeholder with an empty title so t is never null; it is replaced by the real title
            // screen when one is in the list.
            gameScreen t = new titleScreen(null, null, Vector2.Zero, TransitionType.wipe, 0, 0, "");
            for (int i = 0; i < screens.Count(); ++i)
            {
                gameScreen gs = screens.ElementAt(i);
                if (gs.title == "title")
                {
                    t = gs;
                }
                // OffScreen screens are skipped; In, OnScreen and Out screens all draw, so fading
                // screens stay visible while they move.
                if (gs.TransState != TransitionState.OffScreen)
                    gs.Draw(gameTime, sb);
            }

            // The title screen is drawn a second time here, after the loop, so it covers screens
            // that come later in the list.
            if( t.TransState != TransitionState.OffScreen)
            t.Draw(gameTime, sb);

            base.Draw(gameTime);
        }
    }
}
