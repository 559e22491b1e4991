/*
 * Runs an XNA arena shooter as one Game subclass driven by a frame-based state machine: Update
 * dispatches on currentGameState to the splash, press-start, menu, options, play, pause and
 * results handlers, and Draw renders the 3D scene and then a SpriteBatch overlay for the same
 * state. During play each frame runs UpdateTime, GamePlayInput, UpdateMissiles, UpdateGame,
 * UpdateEnemies and, in boss mode, UpdateBoss, and all of them read and write the same fields for
 * health, timers, counters and stocks. Every moving thing is a pooled GameObject switched on and
 * off by its Alive flag rather than created and destroyed, and collisions compare scaled bounding
 * spheres of each model's first mesh. Most timers count update frames, while the play clock is
 * built from elapsed milliseconds in UpdateTime.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace AstroWarz
{
    /// <summary>
    /// This is the main type for game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Distance in world units ahead of the player where missiles and the teddy bomb appear;
        /// GetMissileMuzzlePosition applies it along the unit firing direction, so the projectile
        /// starts clear of the ship's own bounding sphere.
        /// </summary>
        private const float LauncherHeadMuzzleOffest = 7;
        /// <summary>
        /// Length of a normal missile's per-frame velocity; GetMissileMuzzleVelocity uses 3.5
        /// instead while a teddy bomb is alive, so both missiles and the bomb itself travel slower
        /// then.
        /// </summary>
        private const float MissilePower = 5;

        /// <summary>
        /// Created in the constructor so the back buffer size can be chosen before the graphics
        /// device exists.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// The camera starts 90 up and 100 behind the player's start point (150, 0, 150); movement
        /// input, arena clamping, the boss bomb's pull and Respawn all shift it together with the
        /// player so this offset is kept.
        /// </summary>
        Vector3 CameraPosition = new Vector3(150, 90, 250);
        /// <summary>
        /// Replaced with the player's position every play frame by UpdateCamera, so the camera
        /// always looks at the ship.
        /// </summary>
        Vector3 CameraLookAt = new Vector3(0,0,0);
        /// <summary>
        /// Built once in LoadingScreen; DrawGameObject hands it and the view matrix to every effect
        /// before drawing.
        /// </summary>
        Matrix CameraProjectionMatrix;
        Matrix CameraViewMatrix;

        /// <summary>
        /// The player's ship; its Health runs 0 to 100, is changed mostly through the two health
        /// queues, and sets the health bar width in Draw.
        /// </summary>
        GameObject Player = new GameObject();
        /// <summary>
        /// Enemy pool. LoadingScreen creates slots 1 to 99 and every loop starts at 1 and stops
        /// below MaxEnemies; Explosions[i] is the effect played for Enemies[i].
        /// </summary>
        GameObject[] Enemies = new GameObject[101];
        GameObject Terrain = new GameObject();
        /// <summary>
        /// Pool of 100 player missiles; FireMissile takes the first dead one, so while all 100 are
        /// in flight a shot simply doesn't happen.
        /// </summary>
        GameObject[] Missiles = new GameObject[100];
        /// <summary>
        /// Background sphere drawn in the menus and in play, turned by 0.001 per frame on all three
        /// axes.
        /// </summary>
        GameObject StarBall = new GameObject();

        /// <summary>
        /// Pickups follow one pattern in UpdateGame: they appear at height 80 over a random point 0
        /// to 299 on X and Z, sink one unit per frame to a resting height, and most spin and vanish
        /// after their 1300-frame Timer unless collected.
        /// </summary>
        GameObject HealthPowerUpSmall = new GameObject();
        GameObject HealthPowerUpLarge = new GameObject();
        GameObject RapidFire = new GameObject();
        /// <summary>
        /// Shield sphere drawn around the player while Invincible; UpdateGame copies the player's
        /// position into it each frame.
        /// </summary>
        GameObject Bubble = new GameObject();
        GameObject TeddyPickup = new GameObject();
        GameObject SonarPickup = new GameObject(); 
        GameObject RocketPickup = new GameObject();
        GameObject ShieldPickup = new GameObject();
        /// <summary>
        /// The player's lure bomb: while it is Alive, enemies, boss missiles and the boss steer
        /// toward it instead of the player, and after landing it explodes once TeddyTimer runs out.
        /// </summary>
        GameObject TeddyBomb = new GameObject();
        /// <summary>
        /// Expanding shock sphere centred on the player; it grows by 0.8 scale per frame from 0.1
        /// and dies once past 5, so it lasts seven frames (0.9, 1.7, 2.5, 3.3, 4.1, 4.9, 5.7).
        /// </summary>
        GameObject SonarBomb = new GameObject();
        /// <summary>
        /// The player's homing blade; it hunts enemy slots in order by Count and then, in boss
        /// mode, boss missile slots by Index.
        /// </summary>
        GameObject Cutter = new GameObject();
        GameObject TimerPickup = new GameObject();
        /// <summary>
        /// Explosion pool of 101 that grow from scale 0.1 and hide at 1. Index 0 marks the player's
        /// death, 1 to 99 follow the Enemies slots, 0 to 9 also serve BossMissiles, 97 to 99 serve
        /// boss attacks and 100 the teddy bomb, so some slots are shared.
        /// </summary>
        GameObject[] Explosions = new GameObject[102];
        /// <summary>
        /// The mode 5 boss; ResetGame gives it 1000 health, and it only takes damage while
        /// BossBubble is down.
        /// </summary>
        GameObject MotherShip = new GameObject();
        /// <summary>
        /// The boss shield: Alive means shielded. A teddy bomb blast that reaches the boss turns it
        /// off and sets Stunned until StunTimer runs out.
        /// </summary>
        GameObject BossBubble = new GameObject();
        GameObject BossTeddyBomb = new GameObject();
        GameObject BossCutter = new GameObject();

        /// <summary>
        /// Ten boss projectiles; in boss mode UpdateGame moves each toward the player on X, Y and
        /// Z, or toward the teddy bomb on X and Z while it is alive, by its Speed per axis.
        /// </summary>
        GameObject[] BossMissiles = new GameObject[10];
        
        /// <summary>
        /// Ambient light colour used for the terrain only; UpdateGame walks its green and blue
        /// channels between 0 and 2 to make the arena pulse slowly.
        /// </summary>
        Vector3 ArenaColour = Vector3.Zero;

        /// <summary>
        /// XACT audio objects created in LoadingScreen; the engine must get an Update call every
        /// frame for cues to play, which Update does in every state.
        /// </summary>
        AudioEngine AudioEngine;
        SoundBank SoundBank;
        WaveBank WaveBank;
        /// <summary>
        /// The current music cue. UpdateSound fetches a fresh cue from the sound bank each time the
        /// old one has stopped, since a cue that has been played can't be started again.
        /// </summary>
        Cue MusicCue;
        /// <summary>
        /// Two fonts: Font for most HUD and menu text, Font2 for the lives counter only.
        /// </summary>
        SpriteFont Font;
        SpriteFont Font2;

        /// <summary>
        /// Chooses which handler Update runs and what Draw shows; it is changed only by the
        /// handlers themselves.
        /// </summary>
        GameState currentGameState;

        /// <summary>
        /// Edge-trigger latch shared by every input handler: an action clears it and it is set
        /// again only in a frame where none of that handler's buttons are held, so a held button
        /// acts once and a press that changes screen doesn't also act on the next one.
        /// </summary>
        public bool CanPress = true;
        /// <summary>
        /// Set by the pause button or by a disconnected pad; while true, Update runs PauseMenuInput
        /// instead of advancing the game, and Draw overlays the pause menu.
        /// </summary>
        public bool Paused;
        public string MyFont = "FINE";
        /// <summary>
        /// Fire cooldown flag: cleared by a right-stick shot and set again by UpdateGame once
        /// DelayTime reaches DelayAmount.
        /// </summary>
        public bool CanFire = true;
        /// <summary>
        /// Tells TestCollision whether the object being tested is the player. UpdateGame raises it
        /// only around its own player test and lowers it right after, so tests of missiles see it
        /// false.
        /// </summary>
        public bool PlayerCollision = true;
        public bool SoundOn = true;
        public bool MusicOn = true;
        /// <summary>
        /// Shield state from respawning or the shield pickup; while set, contacts that would queue
        /// damage give score instead, and Draw shows Bubble around the ship.
        /// </summary>
        public bool Invincible;
        /// <summary>
        /// Teddy bomb flight phase: false while the bomb climbs, true once it has passed height 5
        /// and is coming down.
        /// </summary>
        public bool FallDown;
        
        /// <summary>
        /// Shared counter with two uses: during play it gains 0.1 per frame as the fire cooldown,
        /// and while the player is dead Respawn counts it up by 1 to 170 as a wait before
        /// recentring, then sets it back to 0.
        /// </summary>
        public float DelayTime;
        /// <summary>
        /// Life-up banner scale; set to 0 when a life is gained and raised by 1 per frame, so the
        /// banner is drawn at scales 1 to 5 and hidden once the value passes 5.
        /// </summary>
        public float Scale;
        public float Acceleration;
        /// <summary>
        /// Player movement per frame at full stick deflection; the camera moves by the same amount
        /// so it keeps its offset.
        /// </summary>
        public float Speed = 1.5f;
        /// <summary>
        /// Fire cooldown in DelayTime units: 1.2 normally, about 12 frames between shots at 0.1 per
        /// frame, and 0.5, about 5 frames, while RapidFireAmmo is above zero.
        /// </summary>
        public float DelayAmount = 1.2f;

        /// <summary>
        /// The 1-based highlighted item of whichever menu is open; each handler limits it to its
        /// own item count and sets it back to 1 when it changes screen.
        /// </summary>
        public int MenuChoice = 1;
        /// <summary>
        /// Exclusive upper bound for the enemy loops, which start at slot 1, so the value 3 means
        /// two enemies, slots 1 and 2. It grows by EnemiesAmount per level and stops at 100.
        /// </summary>
        public int MaxEnemies = 3;
        public int Level = 1;
        public int Lives = 3;
        /// <summary>
        /// Bomb stocks. ResetGame sets these and their matching Max values per difficulty, and each
        /// pickup adds one only while the stock is below its max.
        /// </summary>
        public int Teddies = 1;
        public int SonarBombs = 3;
        public int Cutters = 1;
        /// <summary>
        /// Shots left at the faster fire rate; FireMissile takes one per shot while it is above
        /// zero, and each rapid-fire pickup adds 200, capped at 999.
        /// </summary>
        public int RapidFireAmmo = 100;
        /// <summary>
        /// Pickup spawn odds: each frame UpdateGame tries a pickup when Random.Next(SpawnTime)
        /// returns 1, a 1 in SpawnTime chance, so 450 on NORMAL averages one try per 450 frames.
        /// Each level adds 5.
        /// </summary>
        public int SpawnTime = 700;

        /// <summary>
        /// 1 is default, 2 against the clock, 3 survival, 4 health drain and 5 boss battle,
        /// matching the names OptionsMenuInput shows.
        /// </summary>
        public int GameMode = 1;
        /// <summary>
        /// Frames the landed teddy bomb waits before it explodes; FireTeddy sets it to 300 on every
        /// throw.
        /// </summary>
        public int TeddyTimer = 300;
        /// <summary>
        /// The cutter's current enemy slot; it starts at 1 on each launch and moves on when its
        /// target dies or is found dead.
        /// </summary>
        public int Count = 1;

        /// <summary>
        /// Damage range per enemy or boss missile contact, drawn as Random.Next(MinDamage,
        /// MaxDamage) whose upper bound is exclusive, so NORMAL's 1 and 5 give 1 to 4 points.
        /// </summary>
        public int MinDamage = 1;
        public int MaxDamage = 5;
        /// <summary>
        /// Enemy slots added to MaxEnemies at each level-up; ResetGame sets it per difficulty.
        /// </summary>
        public int EnemiesAmount = 1;
        /// <summary>
        /// Health each enemy spawns with; at 25 per missile that is 4 hits on NORMAL (100), 8 on
        /// HARD (200) and 12 on EXTREME (300).
        /// </summary>
        public int FullHealth = 100;
        /// <summary>
        /// Carrying limits for the three bomb kinds; pickups of a kind don't spawn at the limit and
        /// aren't taken if touched there.
        /// </summary>
        public int MaxTeddies = 3;
        public int MaxCutters = 3;
        public int MaxSonars = 3;
        /// <summary>
        /// Kills needed for the current level, always MaxEnemies * Amount; UpdateTime levels up
        /// once KillsRequired is greater than it, so on NORMAL's start (3 * 2 = 6) the seventh kill
        /// finishes level 1.
        /// </summary>
        public int LevelTarget = 1;

        /// <summary>
        /// Per-difficulty multiplier in LevelTarget: 2 on NORMAL, 3 on HARD, 4 on EXTREME.
        /// </summary>
        public int Amount = 1;

        /// <summary>
        /// Last read state of the controlling pad; each input handler reads it afresh from the pad
        /// chosen by PlayerNum before acting.
        /// </summary>
        GamePadState gamePadState;

        /// <summary>
        /// Running score, reset by ResetGame and shown on the HUD and results screen.
        /// </summary>
        public long Score;
        /// <summary>
        /// Elapsed play clock; UpdateTime adds a second for every 1000 ms of unpaused, alive play
        /// and carries 60 seconds into a minute.
        /// </summary>
        public int Minutes;
        public int Seconds;
        /// <summary>
        /// Total kills for the HUD and results; KillsRequired is the separate per-level count used
        /// for levelling.
        /// </summary>
        public int Kills;

        /// <summary>
        /// Levels gained since the last extra life; UpdateTime adds one per level and UpdateGame
        /// turns 10 into a life outside survival mode. ResetGame sets it to 0.
        /// </summary>
        public int LifeUp = 1;

        /// <summary>
        /// Set by UpdateTime when the kill target is passed and consumed within the same call.
        /// </summary>
        public int LevelUp;
        /// <summary>
        /// While true, UpdateGame slides the level-up banner and Draw shows it.
        /// </summary>
        public bool DoRenderLevelUp;

        /// <summary>
        /// Frame count for the intro splash sequence; only UpdateSplashScreens uses it.
        /// </summary>
        public int Timer;

        public int LifeUpX;
        /// <summary>
        /// Screen position of the level-up banner; UpdateGame moves it and puts it back when it
        /// hides.
        /// </summary>
        public int LevelUpX;
        public int LevelUpY = 360;

        /// <summary>
        /// One of NORMAL, HARD or EXTREME; ResetGame switches on the exact string, so any other
        /// value would leave the previous tuning in place. EXTREME also stops sonar and rocket
        /// pickups.
        /// </summary>
        public string Difficulty = "NORMAL";
        /// <summary>
        /// Display names for the options and results screens, kept in step with GameMode,
        /// Difficulty, SoundOn and MusicOn by OptionsMenuInput.
        /// </summary>
        public string GameModeString = "DEFAULT";
        public string MusicString = "ON";
        public string SoundString = "ON";
        /// <summary>
        /// Shown on the options screen while boss mode is selected but not yet unlocked.
        /// </summary>
        public string BossString = "BOSS MODE LOCKED. REACH LEVEL 40 TO UNLOCK!";

        /// <summary>
        /// Play time since the last whole second; Update adds each frame's elapsed milliseconds and
        /// UpdateTime sets it to 0 at 1000 or more, dropping any overshoot.
        /// </summary>
        long Milliseconds =0;

        /// <summary>
        /// Frames of invincibility left: 180 after a respawn and 700 from a shield pickup.
        /// </summary>
        public int InvincibleTimer = 0;

        /// <summary>
        /// Last pickup kind rolled, so the next spawn attempt always picks a different one of the
        /// eight kinds.
        /// </summary>
        public int Prev = 0;

        /// <summary>
        /// Pad number 1 to 4 chosen on the press-start screen; every later input handler reads only
        /// that pad.
        /// </summary>
        public int PlayerNum = 0;

        /// <summary>
        /// Kills toward the next level; UpdateTime compares it with LevelTarget and sets it back to
        /// 0 on each level-up.
        /// </summary>
        public int KillsRequired;

        /// <summary>
        /// X of the HUD pulse sprite, sliding 7 pixels left per frame from 1280 and wrapping once
        /// below -400, which is 240 frames per sweep.
        /// </summary>
        public int PulsePosX = 1280;

        /// <summary>
        /// While true, UpdateGame grows Scale and Draw shows the life-up image.
        /// </summary>
        public bool DoRenderLifeUp = false;

        /// <summary>
        /// Set on reaching level 40; until then the options screen won't close while boss mode is
        /// selected.
        /// </summary>
        public bool BossModeUnlocked =false;

        /// <summary>
        /// Frames left in the boss's airborne phase; set to a random 600 to 999 when that attack
        /// starts.
        /// </summary>
        public int AirTimer = 600;
        /// <summary>
        /// Frames until the boss's next missile launch; set to 100 after each launch attempt.
        /// </summary>
        public int BossTimer = 120;

        /// <summary>
        /// True while a boss special attack is running; it blocks rolling another attack and stops
        /// the idle boss from sinking.
        /// </summary>
        public bool BossBusy;
        /// <summary>
        /// Boss airborne phase: it flies up and aside, and missile launches then come from the
        /// arena edges.
        /// </summary>
        public bool InTheAir = false;
        public bool FirePlayerLure = false;
        public bool FireBossCutter = false;
        /// <summary>
        /// Set by the boss's summon attack; the same UpdateBoss call fills the enemy slots and
        /// clears it.
        /// </summary>
        public bool SpawnEnemies = false;
        /// <summary>
        /// Stunned stops the boss from moving and launching missiles while its shield is down;
        /// StunTimer counts that time in frames.
        /// </summary>
        public bool Stunned = false;
        public int StunTimer = 300;

        /// <summary>
        /// The cutter's current boss missile slot, used after its walk over the enemy slots is
        /// finished.
        /// </summary>
        public int Index = 0;

        /// <summary>
        /// Countdown clock for mode 2, started at 4:00 by ResetGame and changed by UpdateTime and
        /// the timer pickup.
        /// </summary>
        public int Minutes2;
        public int Seconds2;

        /// <summary>
        /// Set when the boss dies so the results screen shows the boss message; ResetGame clears
        /// it.
        /// </summary>
        public bool BossDefeated;

        /// <summary>
        /// Last music track number started in play, so UpdateSound doesn't start the same track
        /// twice in a row.
        /// </summary>
        public int PrevTrack = 0;

        /// <summary>
        /// Set by Draw only around the terrain so DrawGameObject applies ArenaColour to that model
        /// alone.
        /// </summary>
        public bool IsTerrain = false;

        /// <summary>
        /// Pending damage and healing, applied one point per frame by UpdateGame, so a 25-point hit
        /// drains over 25 frames. Both queues keep emptying even while health sits at 0 or 100.
        /// </summary>
        public int HealthQueueDecrease = 0;
        public int HealthQueueIncrease = 0;

        /// <summary>
        /// Direction of the arena colour cycle: rising while true, falling while false.
        /// </summary>
        public bool GoUp = true;

        /// <summary>
        /// While true, Draw saves every frame it draws as a PNG; the left stick click toggles it.
        /// </summary>
        public bool TakeScreenShot = false;

        /// <summary>
        /// Number for the next screenshot file name; it only grows, so earlier files keep their
        /// names within a run.
        /// </summary>
        public int ScreenCount = 0;

        /// <summary>
        /// One random source for spawns, damage, boss choices and music.
        /// </summary>
        System.Random RandNum = new System.Random();

        /// <summary>
        /// Help overlay on the main menu; while shown, moving the selection and pressing A do
        /// nothing.
        /// </summary>
        public bool ShowHelp = false;

        /// <summary>
        /// Set when Quit is chosen; Update then calls UnloadContent after that frame's work.
        /// </summary>
        public bool QuittingGame = false;

        /// <summary>
        /// Screen textures loaded in LoadingScreen; the main, pause, results and options menus are
        /// swapped per frame for the image showing the highlighted item.
        /// </summary>
        Texture2D HUD,Pulse,HealthBar,BossHealthBar,MainMenu,PauseMenu,ResultsMenu,OptionsMenu,PressStartScreen,SplashScreen,LifeUpImage,LevelUpImage,HelpScreen;

        /// <summary>
        /// Asks for a 1280 by 720 back buffer, which the fixed HUD and menu coordinates in Draw are
        /// laid out for, and adds the gamer services component that the Guide checks need.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this); Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            graphics.PreferredBackBufferHeight=720;
            graphics.PreferredBackBufferWidth = 1280;
            Content.RootDirectory = "Content";
        }


        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
           
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }


        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            
                // Releases the scene objects, then disposes the audio, every screen texture, the
                // sprite batch and the graphics device; Update calls this itself when QuittingGame
                // is set.
                Player = null;
                Terrain = null;
                StarBall = null;

                HealthPowerUpLarge = null;
                HealthPowerUpSmall = null;
                RapidFire = null;
                TeddyPickup = null;
                TeddyBomb = null;
                SonarBomb = null;
                Cutter = null;
                SonarPickup = null;
                TimerPickup = null;
                ShieldPickup = null;
                RocketPickup = null;

                Bubble = null;
                MotherShip = null;
                BossBubble = null;
                BossTeddyBomb = null;
                BossCutter = null;

                for (int i = 1; i < 100; i++)
                {
                    Enemies[i] = null;
                    Missiles[i] = null;
                }

                for (int i = 1; i < 10; i++)
                {
                    BossMissiles[i] = null;
                }

                for (int i = 1; i < 101; i++)
                {
                    Explosions[i] = null;
                }

                Font = null;
                Font2 = null;


                // Audio goes cue first, then the two banks, then the engine both banks were
                // created against.
                MusicCue.Dispose();
                SoundBank.Dispose();
                WaveBank.Dispose();
                AudioEngine.Dispose();

                MainMenu.Dispose(); PauseMenu.Dispose(); HUD.Dispose(); HealthBar.Dispose(); BossHealthBar.Dispose(); Pulse.Dispose(); LifeUpImage.Dispose(); LevelUpImage.Dispose(); ResultsMenu.Dispose(); OptionsMenu.Dispose(); PressStartScreen.Dispose(); SplashScreen.Dispose(); HelpScreen.Dispose();
               
                spriteBatch.Dispose();

                GraphicsDevice.Dispose();
        }

        /// <summary>
        /// Keeps the camera aimed at the player while its position is moved elsewhere alongside the
        /// player; Update calls it every unpaused play frame, including during Respawn, so the view
        /// follows the recentring glide.
        /// </summary>
        void UpdateCamera()
        {
            CameraLookAt = Player.Position;
            
            CameraViewMatrix = Matrix.CreateLookAt(CameraPosition, CameraLookAt, Vector3.Up);
        }

        /// <summary>
        /// Builds the camera matrices, loads audio and all content, sets up every pooled object and
        /// moves to the intro state. Update calls it while the state is GSLoad, and because it ends
        /// by switching to GSIntro it runs once.
        /// </summary>
        void LoadingScreen()
        {
            CameraViewMatrix = Matrix.CreateLookAt(CameraPosition, CameraLookAt, Vector3.Up);
            // 45 degree field of view, aspect ratio from the viewport, and clip planes at 1 and
            // 10000 units.
            CameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), graphics.GraphicsDevice.Viewport.AspectRatio, 1.0f, 10000.0f);


            // XACT setup order: the engine settings file first, then the wave bank and the sound
            // bank, both tied to that engine.
            AudioEngine = new AudioEngine(@"Content\Audio\GameSounds.xgs");
            WaveBank = new WaveBank(AudioEngine, @"Content\Audio\Wave Bank.xwb");
            SoundBank = new SoundBank(AudioEngine, @"Content\Audio\Sound Bank.xsb");

            // The title music cue is only prepared here; UpdateSound starts it once the menu is
            // showing.
            MusicCue = SoundBank.GetCue("TitleTheme");

            MainMenu = Content.Load<Texture2D>(@"Menus\MainMenu1");
            PauseMenu = Content.Load<Texture2D>(@"Menus\PauseMenu1");
            HUD = Content.Load<Texture2D>(@"Images\HUD");
            HealthBar = Content.Load<Texture2D>(@"Images\ShipHealthBar");
            BossHealthBar = Content.Load<Texture2D>(@"Images\BossHealthBar");
            Pulse = Content.Load<Texture2D>(@"Images\Pulse");

            LifeUpImage = Content.Load<Texture2D>(@"Images\LifeUp");
            LevelUpImage = Content.Load<Texture2D>(@"Images\LevelUp");

            ResultsMenu = Content.Load<Texture2D>(@"Menus\Results1");
            OptionsMenu = Content.Load<Texture2D>(@"Menus\Options1");
            PressStartScreen = Content.Load<Texture2D>(@"Menus\PressStartScreen");
            SplashScreen = Content.Load<Texture2D>(@"Menus\SplashScreen1");

            HelpScreen = Content.Load<Texture2D>(@"Menus\Help");

            // The player starts at the arena centre, the same point ResetGame and Respawn return
            // it to.
            Player.Model = Content.Load<Model>(@"Models\Ship");
            Player.Position = new Vector3(150, 0, 150);
            Player.Scale = 0.3f;

            Terrain.Model = Content.Load<Model>(@"Models\Terrain");
            // The terrain sits 5 units below the play plane at Y 0 where the ship and enemies
            // move.
            Terrain.Position =new Vector3(150, -5, 150);

            StarBall.Model = Content.Load<Model>(@"Models\StarBall");
            StarBall.Position = new Vector3(150, 0, 150);
            StarBall.Scale =3;

            HealthPowerUpSmall.Model = Content.Load<Model>(@"Models\HealthModel");
            HealthPowerUpSmall.Rotation.X = 0.79f;
            HealthPowerUpSmall.Scale = 0.4f;

            HealthPowerUpLarge.Model = Content.Load<Model>(@"Models\HealthModel");
            HealthPowerUpLarge.Rotation.X = 0.79f;
            HealthPowerUpLarge.Scale = 0.7f;

            RapidFire.Model = Content.Load<Model>(@"Models\RapidFire");
            RapidFire.Position = new Vector3(150, 80, 150);
            RapidFire.Scale = 1.5f;

            TeddyPickup.Model = Content.Load<Model>(@"Models\TeddyBomb");
            TeddyPickup.Position = new Vector3(150, 80, 150);
            TeddyPickup.Rotation.X = 0;
            TeddyPickup.Scale =0.65f;

            TeddyBomb.Model = Content.Load<Model>(@"Models\TeddyBomb");
            TeddyBomb.Rotation = new Vector3(-2, 0, 1.57f);
            TeddyBomb.Scale = 0.7f;

            SonarBomb.Model = Content.Load<Model>(@"Models\Sonar");
            SonarBomb.Scale = 0.1f;

            Cutter.Model = Content.Load<Model>(@"Models\Cutter");
            Cutter.Scale =0.25f;

            SonarPickup.Model = Content.Load<Model>(@"Models\Sonar");
            SonarPickup.Scale = 0.5f;
            SonarPickup.Position = new Vector3(150, 80, 150);
            SonarPickup.Rotation.X = 1.57f;

            TimerPickup.Model = Content.Load<Model>(@"Models\TimerPickup");
            TimerPickup.Rotation.X = 0.79f;
            
            ShieldPickup.Model = Content.Load<Model>(@"Models\Sheild");
            ShieldPickup.Position = new Vector3(150, 80, 150);
            ShieldPickup.Rotation.X = -1.57f;
           
            // The rocket pickup reuses the cutter model at a smaller scale; collecting it adds a
            // cutter.
            RocketPickup.Model = Content.Load<Model>(@"Models\Cutter");
            RocketPickup.Scale = 0.1f;
            RocketPickup.Position = new Vector3(150, 80, 150);

            Bubble.Model = Content.Load<Model>(@"Models\Bubble");
            Bubble.Scale = 2;

            // The boss reuses the Alien3 enemy model at five times its scale.
            MotherShip.Model = Content.Load<Model>(@"Models\Alien3");
            MotherShip.Scale = 5;
            MotherShip.Rotation = new Vector3(-1.57f, 0f, 0f);
            MotherShip.Speed = 0.5f;

            BossBubble.Model = Content.Load<Model>(@"Models\Bubble");
            BossBubble.Scale = 9;
            

            BossTeddyBomb.Model = Content.Load<Model>(@"Models\TeddyBomb");
            BossTeddyBomb.Scale = 0.7f;
            

            BossCutter.Model = Content.Load<Model>(@"Models\Cutter");
            BossCutter.Scale = 0.25f;
            BossCutter.Speed = 0.7f;

            // Enemy objects start without a model; ResetGame gives each slot one before play, and
            // spawning replaces it by type.
            for (int i = 1; i < 100; i++)
            {
                Enemies[i] = new GameObject();
            }

            // One loop fills the 100 missiles and, for i below 10, the 10 boss missiles, each with
            // its own model and a quarter-turn yaw.
            for (int i = 0; i < 100; i++)
            {
                Missiles[i] = new GameObject();
                Missiles[i].Model = Content.Load<Model>(@"Models\Bullet");
                Missiles[i].Scale = 2;
                Missiles[i].Rotation.Y = 1.57f;

                if (i < 10)
                {
                    BossMissiles[i] = new GameObject();
                    BossMissiles[i].Model = Content.Load<Model>(@"Models\BossMissile");
                    

                    BossMissiles[i].Rotation.Y = 1.57f;
                    BossMissiles[i].ReSpawnTimer = 1000;
                }
            }

            // Every explosion reuses the sonar model and is grown from scale 0.1 when played.
            for (int i = 0; i < 101; i++)
            {
                Explosions[i] = new GameObject();
                Explosions[i].Model = Content.Load<Model>(@"Models\Sonar");
                Explosions[i].Scale = 0.1f;

            }
            
            
            Font = Content.Load<SpriteFont>("SpriteFont1");
            Font2 = Content.Load<SpriteFont>("SpriteFont2");
            currentGameState = GameState.GSIntro;
        }




        /// <summary>
        /// Turns the player's yaw and pitch into a firing vector: Vector3.Forward is rotated by yaw
        /// Rotation.Y + 1.55 and pitch Rotation.X, normalised, then scaled to MissilePower 5, or
        /// 3.5 while a teddy bomb is alive. GamePlayInput marks the bomb alive before FireTeddy
        /// calls this, so the bomb itself is always thrown at 3.5.
        /// </summary>
        Vector3 GetMissileMuzzleVelocity()
        {
            Matrix rotation;

            rotation = Matrix.CreateFromYawPitchRoll(Player.Rotation.Y + 1.55f, Player.Rotation.X , 0);

            if (!TeddyBomb.Alive == true)
            {
                return Vector3.Normalize(Vector3.Transform(Vector3.Forward, rotation)) * MissilePower;
            }
            else
            {
                return Vector3.Normalize(Vector3.Transform(Vector3.Forward, rotation)) * 3.5f;
            }
        }

        /// <summary>
        /// Start point LauncherHeadMuzzleOffest (7) units ahead of the player along the firing
        /// direction; the velocity is normalised again so its length of 5 or 3.5 doesn't change the
        /// offset.
        /// </summary>
        Vector3 GetMissileMuzzlePosition()
        {

            return Player.Position + Vector3.Normalize(GetMissileMuzzleVelocity()) * LauncherHeadMuzzleOffest;
        }


        /// <summary>
        /// Runs one boss-mode frame: spins the boss and keeps its shield on it, may start one of
        /// four special attacks, moves it, launches missiles on BossTimer and advances whichever
        /// attack is active. Each attack ends by clearing BossBusy, so only one runs at a time.
        /// </summary>
        void UpdateBoss()
        {
            MotherShip.Rotation.Y += 0.15f;
            BossBubble.Position = MotherShip.Position;

            int a;
            int b, c, d;

            // a == 1 out of 0 to 499 gives a 1 in 500 chance per frame of starting an attack, and
            // only when the boss is idle, not stunned and no player teddy bomb is out.
            a = RandNum.Next(500);

            if ((a == 1) && (BossBusy == false) && (Stunned == false) && (TeddyBomb.Alive == false))
            {
                BossBusy = true;

                // b chooses the attack: 0 the airborne phase, 1 a dropped bomb, 2 a cutter, 3 an
                // enemy summon.
                b = RandNum.Next(4);

                switch (b)
                {
                    case 0:
                        InTheAir = true;
                        AirTimer = RandNum.Next(600, 1000);
                        break;
                    case 1:
                        // Drops the boss bomb from height 120 at a random point 0 to 299 on X and
                        // Z and flashes Explosions[97] there at full size, which UpdateGame hides
                        // the next frame since its scale is already 1.
                        BossTeddyBomb.Position = new Vector3(RandNum.Next(300), 120, RandNum.Next(300));
                        BossTeddyBomb.Alive = true;
                        Explosions[97].Alive = true;
                        Explosions[97].Position = BossTeddyBomb.Position;
                        Explosions[97].Scale = 1;
                        if (SoundOn == true)
                        {
                            SoundBank.PlayCue("GameFinish");
                        }
                        break;
                    case 2:
                        BossCutter.Alive = true;
                        BossCutter.Position = new Vector3(350, 150, 150);
                        break;
                    case 3:
                        SpawnEnemies = true;
                        break;

                }
            }

            // The idle boss sinks 3.5 per frame while above the ground; stepping in fixed amounts
            // from 120 takes it to 1 after 34 frames and to -2.5 on the 35th.
            if ((BossBusy == false) && (MotherShip.Position.Y > 0))
            {
                MotherShip.Position.Y -= 3.5f;
            }

            // Ramming the player teleports the boss to a random point at height 120 and queues 25
            // damage, or gives 20 score while invincible.
            if (OtherCollisions(Player, MotherShip) == true)
            {

                MotherShip.Position = new Vector3(RandNum.Next(300), 120, RandNum.Next(300));
                
                if (Invincible == false)
                {
                    HealthQueueDecrease += 25;
                }
                else
                {
                    Score += 20;
                    
                }

            }

            // While the shield is down the stun counts down; at 0 the shield returns and the timer
            // is set to 500, so the first stun after launch lasts 300 frames and later ones 500.
            if (BossBubble.Alive == false)
            {
                StunTimer--;

                if (StunTimer == 0)
                {
                    BossBubble.Alive = true;
                    StunTimer = 500;
                    Stunned = false;
                }
            }

            // The boss chases the player on X and Z at its Speed of 0.5 only when no attack or
            // lure is active; a live teddy bomb pulls it instead, and while stunned it doesn't
            // move at all.
            if ((TeddyBomb.Alive == false) && (BossCutter.Alive == false) && (SpawnEnemies == false) && (BossTeddyBomb.Alive == false ) && (Stunned == false) )
            {
               
            if (MotherShip.Position.X > Player.Position.X)
            {
                MotherShip.Position.X -= MotherShip.Speed;
            }
            if (MotherShip.Position.X < Player.Position.X)
            {
                MotherShip.Position.X += MotherShip.Speed;
            }
            if (MotherShip.Position.Z < Player.Position.Z)
            {
                MotherShip.Position.Z += MotherShip.Speed;
            }
            if (MotherShip.Position.Z > Player.Position.Z)
            {
                MotherShip.Position.Z -= MotherShip.Speed;
            }
            }
            else if((TeddyBomb.Alive == true) && (Stunned == false))
            {
                if (MotherShip.Position.X > TeddyBomb.Position.X)
                {
                    MotherShip.Position.X -= MotherShip.Speed;
                }
                if (MotherShip.Position.X < TeddyBomb.Position.X)
                {
                    MotherShip.Position.X += MotherShip.Speed;
                }
                if (MotherShip.Position.Z < TeddyBomb.Position.Z)
                {
                    MotherShip.Position.Z += MotherShip.Speed;
                }
                if (MotherShip.Position.Z > TeddyBomb.Position.Z)
                {
                    MotherShip.Position.Z -= MotherShip.Speed;
                }
            }

            // Missile launch every 100 frames while not stunned and while the boss bomb and cutter
            // are both gone. In the air every dead slot is refilled at a random arena edge with
            // speed 0.5; on the ground only the first dead slot launches, from the boss at speed
            // 1, because of the break.
            if ((BossTimer <= 0) && (Stunned == false))
            {
                BossTimer = 100;

                for (c = 0; c < 10; c++)
                {

                    if ((BossMissiles[c].Alive == false) && (BossTeddyBomb.Alive == false) && (BossCutter.Alive == false))
                    {
                        BossMissiles[c].Alive = true;
                        BossMissiles[c].Health = 100;

                        if (InTheAir == true)
                        {
                            BossMissiles[c].Speed = 0.5f;
                            a = RandNum.Next(4);

                            if (a == 0)
                            {
                                // Edges sit at -60 or 360, outside the 0 to 300 square the player
                                // is clamped to, with the other coordinate random in -60 to 359.
                                BossMissiles[c].Position.X = -60;
                                BossMissiles[c].Position.Z = RandNum.Next(-60, 360);

                            }
                            else if (a == 1)
                            {
                                BossMissiles[c].Position.X = 360;
                                BossMissiles[c].Position.Z = RandNum.Next(-60, 360);

                            }
                            else if (a == 2)
                            {
                                BossMissiles[c].Position.X = RandNum.Next(-60, 360);
                                BossMissiles[c].Position.Z = -60;

                            }
                            else if (a == 3)
                            {
                                BossMissiles[c].Position.X = RandNum.Next(-60, 360);
                                BossMissiles[c].Position.Z = 360;

                            }
                        }
                        else
                        {
                            BossMissiles[c].Position = MotherShip.Position;
                            BossMissiles[c].Speed = 1;
                            break;
                            
                        }
                    }

                }

            }
            else
            {
                BossTimer--;
            }

            // Airborne phase: climb to 120 and drift toward X 360 at 3.5 per frame, and when
            // AirTimer reaches 0 the boss is freed and starts sinking again as an idle boss.
            if (InTheAir == true)
            {
                if (MotherShip.Position.Y < 120)
                {
                    MotherShip.Position.Y += 3.5f;
                }


                if (MotherShip.Position.X < 360)
                {
                    MotherShip.Position.X += 3.5f;
                }

                AirTimer--;

                if (AirTimer == 0)
                {
                    InTheAir = false;
                    BossBusy = false;
                }

            }

            // The boss bomb spins and falls 5 per frame to the ground, the boss retreats up and
            // aside, and the player and camera are dragged toward the bomb by the boss's Speed
            // each frame while GamePlayInput ignores the left stick.
            if (BossTeddyBomb.Alive == true)
            {
                BossTeddyBomb.Rotation.Y += 0.1f;

                if(BossTeddyBomb.Position.Y > 0)
                {
                    BossTeddyBomb.Position.Y -= 5;
                }

                if (MotherShip.Position.Y < 120)
                {
                    MotherShip.Position.Y += 3.5f;
                }


                if (MotherShip.Position.X < 360)
                {
                    MotherShip.Position.X += 3.5f;
                }


                if (BossTeddyBomb.Position.X > Player.Position.X)
                {
                    Player.Position.X += MotherShip.Speed;
                    CameraPosition.X += MotherShip.Speed;
                }
                if (BossTeddyBomb.Position.X < Player.Position.X)
                {
                    Player.Position.X -= MotherShip.Speed;
                    CameraPosition.X -= MotherShip.Speed;
                }
                if (BossTeddyBomb.Position.Z < Player.Position.Z)
                {
                    Player.Position.Z  -= MotherShip.Speed;
                    CameraPosition.Z -= MotherShip.Speed;
                }
                if (BossTeddyBomb.Position.Z > Player.Position.Z)
                {
                    Player.Position.Z += MotherShip.Speed;
                    CameraPosition.Z += MotherShip.Speed;
                }
                // Touching the boss bomb ends the attack and costs 50 health, or gives 20 score
                // while invincible, and restarts Explosions[97] small so it plays its growing
                // blast.
                if (OtherCollisions(Player, BossTeddyBomb) == true)
                {
                    BossTeddyBomb.Alive = false;
                    BossBusy = false;
                    
                    if (Invincible == false)
                    {
                        HealthQueueDecrease += 50;
                    }
                    else
                    {
                        Score += 20;
                    }

                    Explosions[97].Position = BossTeddyBomb.Position;
                    Explosions[97].Alive = true;
                    Explosions[97].Scale = 0.1f;
                }
            }

            // The boss cutter spins, drops 5 per frame from height 150 and chases the player on X
            // and Z at 0.7 per frame; contact costs 30 health, or gives 20 score while invincible,
            // and ends the attack.
            if (BossCutter.Alive == true)
            {
                BossCutter.Rotation.Y -= 0.2f;

                if (BossCutter.Position.Y > 0)
                {
                    BossCutter.Position.Y -= 5;
                }


                if (MotherShip.Position.Y < 120)
                {
                    MotherShip.Position.Y += 3.5f;
                }


                if (MotherShip.Position.X < 360)
                {
                    MotherShip.Position.X += 3.5f;
                }

                if (BossCutter.Position.X > Player.Position.X)
                {
                    BossCutter.Position.X -= BossCutter.Speed;
                }
                if (BossCutter.Position.X < Player.Position.X)
                {
                    BossCutter.Position.X += BossCutter.Speed;
                }
                if (BossCutter.Position.Z < Player.Position.Z)
                {
                    BossCutter.Position.Z += BossCutter.Speed;
                }
                if (BossCutter.Position.Z > Player.Position.Z)
                {
                    BossCutter.Position.Z -= BossCutter.Speed;
                }

                if (OtherCollisions(BossCutter, Player) == true)
                {
                    BossCutter.Alive = false;

                    if (Invincible == false)
                    {
                        HealthQueueDecrease += 30;
                    }
                    else
                    {
                        Score += 20;
                        
                    }
                    
                    BossBusy = false;
                }
            }

            // The summon fills every dead slot from 1 to 15 with a fresh Alien1 or Alien2 at an
            // arena edge and ends the attack in the same frame; UpdateEnemies doesn't respawn in
            // boss mode, so these are the only enemies there.
            if (SpawnEnemies == true)
            {
                if (MotherShip.Position.Y < 120)
                {
                    MotherShip.Position.Y += 3.5f;
                }


                if (MotherShip.Position.X < 360)
                {
                    MotherShip.Position.X += 3.5f;
                }

                for (d = 1; d < 16; d++)
                {
                    if (Enemies[d].Alive == false)
                    {
                        
                        Enemies[d].Alive = true;
                        // Speed is random from 0.1 up to just under 1.1 units per axis per frame.
                        Enemies[d].Speed = (float)RandNum.NextDouble() + 0.1f;
                        Enemies[d].Health = FullHealth;

                        a = RandNum.Next(2);

                        if (a == 0)
                        {
                            Enemies[d].Model = Content.Load<Model>(@"Models\Alien1");
                            Enemies[d].Type = 1;
                            Enemies[d].Scale = 1.5f;
                            Enemies[d].Rotation = Vector3.Zero;
                           
                        }
                        else if (a == 1)
                        {
                            Enemies[d].Model = Content.Load<Model>(@"Models\Alien2");
                            Enemies[d].Type = 2;
                            Enemies[d].Scale = 1;
                        }

                        a = RandNum.Next(4);

                        if (a == 0)
                        {
                            Enemies[d].Position.X = -60;
                            Enemies[d].Position.Z = RandNum.Next(-60, 360);

                        }
                        else if (a == 1)
                        {
                            Enemies[d].Position.X = 360;
                            Enemies[d].Position.Z = RandNum.Next(-60, 360);

                        }
                        else if (a == 2)
                        {
                            Enemies[d].Position.X = RandNum.Next(-60, 360);
                            Enemies[d].Position.Z = -60;

                        }
                        else if (a == 3)
                        {
                            Enemies[d].Position.X = RandNum.Next(-60, 360);
                            Enemies[d].Position.Z = 360;

                        }
                    }
                  
                }
              
                SpawnEnemies = false;
                BossBusy = false;
            }
        }

        /// <summary>
        /// Launches the first dead missile in the pool from the muzzle with the current firing
        /// vector; with all 100 alive nothing fires and no ammo is used. Each shot takes one
        /// rapid-fire round until the count reaches 0.
        /// </summary>
        void FireMissile()
        {
           


            foreach (GameObject aMissile in Missiles)
            {
                if (aMissile.Alive == false)
                {
                    if (RapidFireAmmo !=0)
                    {
                        RapidFireAmmo--;
                    }
                    aMissile.Velocity = GetMissileMuzzleVelocity() ;
                    aMissile.Position = GetMissileMuzzlePosition();
                    aMissile.Rotation = new Vector3(Player.Rotation.X, Player.Rotation.Y, -1.57f);
                    
                    aMissile.Alive = true;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MissileFire");
                    }
                    
                    break;
                }

            }




        }

        /// <summary>
        /// Advances the intro by frame count: the second splash at frame 200, the third at 380 and
        /// the press-start screen at 560, so at the default 60 updates per second each splash shows
        /// for roughly three seconds.
        /// </summary>
        void UpdateSplashScreens()
        {
            Timer++;

            switch (Timer)
            {
                case 0:
                    SplashScreen = Content.Load<Texture2D>(@"Menus\SplashScreen1");
                    break;
                case 200:
                    SplashScreen = Content.Load<Texture2D>(@"Menus\SplashScreen2");
                    break;
                case 380:
                    SplashScreen = Content.Load<Texture2D>(@"Menus\SplashScreen3");
                    break;
                case 560:
                    currentGameState = GameState.GSPressStart;
                    break;
            }
        }

        /// <summary>
        /// Moves each live missile by its velocity and kills it once it leaves the box from -200 to
        /// 500 on X and Z; otherwise it is tested against enemies and, in boss mode, against boss
        /// missiles, the boss or its shield, the boss bomb and the boss cutter.
        /// </summary>
        void UpdateMissiles()
        {
            int a;
            
            
            foreach (GameObject aMissile in Missiles)
            {
                if (aMissile.Alive == true)
                {
                    aMissile.Position += aMissile.Velocity;
                    if (aMissile.Position.Z < -200 || aMissile.Position.X < -200 || aMissile.Position.Z > 500 || aMissile.Position.X>500)
                    {
                        aMissile.Alive = false;
                    }
                    else
                    {
                        TestCollision(aMissile);
                        

                        if (GameMode == 5)
                        {
                            for (a = 0; a < 10; a++)
                            {
                                // Each hit takes 25 of a boss missile's 100 health, so four hits
                                // destroy it; its explosion uses the slot with the same index as
                                // the missile.
                                if ( (BossMissiles[a].Alive == true) && (OtherCollisions(aMissile, BossMissiles[a]) == true))
                                {
                                    aMissile.Alive = false;
                                    BossMissiles[a].Health -= 25;
                                    if (BossMissiles[a].Health <= 0)
                                    {
                                        BossMissiles[a].Alive = false;
                                        BossMissiles[a].ReSpawnTimer = 1000;
                                        BossMissiles[a].Health = 100;
                                        Score += 5;
                                        if (SoundOn == true)
                                        {
                                            SoundBank.PlayCue("EnemyDie");
                                        }
                                        Explosions[a].Alive = true;
                                        Explosions[a].Position = BossMissiles[a].Position;
                                        Explosions[a].Scale = 0.1f;
                                        Kills++;

                                    }
                                }
                            }

                            // Only the unshielded boss takes damage, 1 point and 1 score per
                            // missile, so 1000 hits are needed by missiles alone; with the shield
                            // up the missile is just absorbed.
                            if ((MotherShip.Alive == true) && (BossBubble.Alive == false))
                            {

                                if (OtherCollisions(aMissile, MotherShip) == true)
                                {
                                    MotherShip.Health--;

                                    Score++;

                                    if (SoundOn == true)
                                    {
                                        SoundBank.PlayCue("EnemyDie");
                                    }

                                    aMissile.Alive = false;

                                    // Boss defeat stops the music, adds a 100000 bonus and goes
                                    // straight to the results screen.
                                    if (MotherShip.Health <= 0)
                                    {

                                        MusicCue.Stop(AudioStopOptions.Immediate);
                                        if (SoundOn == true)
                                        {
                                            SoundBank.PlayCue("GameFinish");
                                        }
                                        Score += 100000;
                                        BossDefeated = true;
                                        currentGameState = GameState.GSResults;

                                       

                                    }
                                }
                            }
                            else if ((MotherShip.Alive == true) && (BossBubble.Alive == true) && (OtherCollisions(aMissile, BossBubble) == true))
                            {
                                aMissile.Alive = false;
                            }

                            // Each missile takes 10 from the boss bomb; when it falls to 0 or
                            // below the bomb is destroyed, its health is set back to 100 for next
                            // time and the attack ends.
                            if((BossTeddyBomb.Alive == true ) && (OtherCollisions(aMissile , BossTeddyBomb) == true))
                            {
                                aMissile.Alive = false;
                                BossTeddyBomb.Health -= 10;
                                if (BossTeddyBomb.Health <= 0)
                                {
                                    BossTeddyBomb.Alive = false;
                                    BossTeddyBomb.Health = 100;
                                    BossBusy = false;
                                    Score += 50;
                                    if (SoundOn == true)
                                    {
                                        SoundBank.PlayCue("EnemyDie");
                                    }
                                    Explosions[99].Alive = true;
                                    Explosions[99].Position = BossTeddyBomb.Position;
                                    Explosions[99].Scale = 0.1f;
                                }
                            }

                            // Each missile takes 5 from the boss cutter; at 100 health that is 20
                            // hits, after which the attack ends.
                            if ((BossCutter.Alive == true) && (OtherCollisions(aMissile, BossCutter) == true))
                            {
                                aMissile.Alive = false;
                                BossCutter.Health -= 5;
                                if (BossCutter.Health <= 0)
                                {
                                    BossCutter.Alive = false;
                                    BossCutter.Health = 100;
                                    BossBusy = false;
                                    Score += 50;
                                    if (SoundOn == true)
                                    {
                                        SoundBank.PlayCue("EnemyDie");
                                    }
                                    Explosions[98].Alive = true;
                                    Explosions[98].Position = BossCutter.Position;
                                    Explosions[98].Scale = 0.1f;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Throws the bomb from the muzzle at height 0.1, so UpdateGame's flight code, which runs
        /// while its height isn't exactly 0, picks it up; it also resets the climb phase and the
        /// 300-frame fuse and faces the bomb along the player's yaw.
        /// </summary>
        void FireTeddy()
        {
            TeddyBomb.Velocity = GetMissileMuzzleVelocity();
            TeddyBomb.Position = GetMissileMuzzlePosition();
            TeddyBomb.Position.Y = 0.1f;
            FallDown = false;
            TeddyTimer = 300;
            TeddyBomb.Rotation = new Vector3(0, Player.Rotation.Y, 0);
            if (SoundOn == true)
            {
                SoundBank.PlayCue("MissileFire");
            }
        }


        /// <summary>
        /// Gives control to whichever pad presses Start first, checked in order One to Four;
        /// PlayerNum then fixes which pad all later screens read.
        /// </summary>
        void PressStart()
        {
            GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
            GamePadState gamePadState2 = GamePad.GetState(PlayerIndex.Two);
            GamePadState gamePadState3 = GamePad.GetState(PlayerIndex.Three);
            GamePadState gamePadState4 = GamePad.GetState(PlayerIndex.Four);


            if (gamePadState.Buttons.Start == ButtonState.Pressed)
            {
                if (CanPress == true)
                {
                    CanPress = false;

                    PlayerNum = 1;
                    currentGameState = GameState.GSMenu;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuForward");
                    }
                }
            }
            else if (gamePadState2.Buttons.Start == ButtonState.Pressed)
            {
                if (CanPress == true)
                {
                    CanPress = false;

                    PlayerNum = 2;
                    currentGameState = GameState.GSMenu;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuForward");
                    }
                }
            }
            else if (gamePadState3.Buttons.Start == ButtonState.Pressed)
            {
                if (CanPress == true)
                {
                    CanPress = false;

                    PlayerNum = 3;
                    currentGameState = GameState.GSMenu;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuForward");
                    }
                }
            }
            else if (gamePadState4.Buttons.Start == ButtonState.Pressed)
            {
                if (CanPress == true)
                {
                    CanPress = false;

                    PlayerNum = 4;
                    currentGameState = GameState.GSMenu;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuForward");
                    }
                }
            }
            else
            {
                // The latch is re-armed only when no pad holds Start, so the press that opens the
                // main menu can't also act there.
                CanPress = true;
            }
        }

        /// <summary>
        /// Reads the controlling pad and applies one frame of play input: the left stick moves, the
        /// right stick aims and fires, and the else-if chain allows one button action per frame,
        /// pausing first.
        /// </summary>
        void GamePlayInput()
        {
            switch (PlayerNum)
            {
                case 1:
                    gamePadState = GamePad.GetState(PlayerIndex.One);
                    break;
                case 2:
                    gamePadState = GamePad.GetState(PlayerIndex.Two);
                    break;
                case 3:
                    gamePadState = GamePad.GetState(PlayerIndex.Three);
                    break;
                case 4:
                    gamePadState = GamePad.GetState(PlayerIndex.Four);
                    break;
            }

            // A disconnected pad pauses the game; the pause menu then waits for input from that
            // pad.
            if (!gamePadState.IsConnected)
            {
                Paused = true;
            }

            float L, R;

            L = gamePadState.Triggers.Left;
            R = gamePadState.Triggers.Right;

            // Movement is blocked while the boss bomb is pulling the player. Stick Y is applied to
            // Z with its sign flipped, so pushing up moves the ship toward lower Z, away from the
            // camera that sits 100 units behind at higher Z.
            if (gamePadState.ThumbSticks.Left.X != 0)
            {
                if (BossTeddyBomb.Alive == false)
                {
                    Player.Position.X += Speed * gamePadState.ThumbSticks.Left.X;
                    CameraPosition.X += Speed * gamePadState.ThumbSticks.Left.X;
                }
            }

            if (gamePadState.ThumbSticks.Left.Y != 0)
            {
                if (BossTeddyBomb.Alive == false)
                {
                    Player.Position.Z -= Speed * gamePadState.ThumbSticks.Left.Y;
                    CameraPosition.Z -= Speed * gamePadState.ThumbSticks.Left.Y;
                }
            }

            if ((gamePadState.ThumbSticks.Right.Y != 0) || (gamePadState.ThumbSticks.Right.X != 0))
            {
                // Any right-stick deflection turns the ship to the stick's direction, computed
                // with Atan2 plus a fixed offset, and fires a missile if the cooldown allows.
                Player.Rotation.Y = (float)Math.Atan2(gamePadState.ThumbSticks.Right.Y, gamePadState.ThumbSticks.Right.X) + 3.18f;
                if (CanFire == true)
                {
                    CanFire = false;

                    FireMissile();
                }
            }

            

            if ((gamePadState.Buttons.Start == ButtonState.Pressed) || (gamePadState.Buttons.BigButton == ButtonState.Pressed))
            {
                if (CanPress == true)
                {
                    CanPress = false;

                    Paused = true;
                    MusicCue.Pause();
                    MenuChoice = 1;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuForward");
                    }

                }
            }
            else if (R == 1)
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if ((TeddyBomb.Alive == false) && (Teddies > 0))
                    {

                        TeddyBomb.Alive = true;
                        Teddies--;

                        FireTeddy();
                    }
                }
            }
            else if ((L == 1))
            {
                if (CanPress == true)
                {
                    CanPress = false;

                    // The cutter launches from the player and restarts its target walk at enemy
                    // slot 1 and boss missile slot 0.
                    if ((Cutter.Alive == false) && (Cutters > 0))
                    {
                        Cutter.Alive = true;
                        Cutters--;
                        Cutter.Position = Player.Position;
                        Count = 1;
                        Index = 0;
                        if (SoundOn == true)
                        {
                            SoundBank.PlayCue("MissileFire");
                        }
                    }
                }
            }
            else if (gamePadState.Buttons.RightStick == ButtonState.Pressed)
            {

                if (CanPress == true)
                {
                    CanPress = false;

                    // The sonar restarts at scale 0.1; UpdateGame then keeps it centred on the
                    // player while it grows.
                    if ((SonarBomb.Alive == false) && (SonarBombs > 0))
                    {
                        SonarBomb.Alive = true;
                        SonarBombs--;
                        SonarBomb.Scale = 0.1f;

                        if (SoundOn == true)
                        {
                            SoundBank.PlayCue("SonarBomb");
                        }
                    }
                }
            }
            else if (gamePadState.Buttons.LeftStick == ButtonState.Pressed)
            {

                if (CanPress == true)
                {
                    CanPress = false;
                    // Toggles frame capture; while on, Draw saves every frame, not a single
                    // picture.
                    if (TakeScreenShot == false)
                    {
                        TakeScreenShot = true;
                    }
                    else
                    {
                        TakeScreenShot = false;
                    }

                   

                }
            }
            else
            {
                CanPress = true;
            }
        }

        /// <summary>
        /// Two items: 1 resumes, 2 leaves for the main menu. After input it picks the texture for
        /// the highlighted item every frame; the content manager returns its cached copy after the
        /// first load of each asset.
        /// </summary>
        void PauseMenuInput()
        {
            switch (PlayerNum)
            {
                case 1:
                    gamePadState = GamePad.GetState(PlayerIndex.One);
                    break;
                case 2:
                    gamePadState = GamePad.GetState(PlayerIndex.Two);
                    break;
                case 3:
                    gamePadState = GamePad.GetState(PlayerIndex.Three);
                    break;
                case 4:
                    gamePadState = GamePad.GetState(PlayerIndex.Four);
                    break;
            }

            if ((gamePadState.DPad.Down == ButtonState.Pressed) || (gamePadState.ThumbSticks.Left.Y < -0.5f))
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (MenuChoice < 2)
                    {
                        MenuChoice++;
                    }
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuSelect");
                    }
                }
            }
            else if ((gamePadState.DPad.Up == ButtonState.Pressed) || (gamePadState.ThumbSticks.Left.Y > 0.5f))
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (MenuChoice > 1)
                    {
                        MenuChoice--;
                    }
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuSelect");
                    }
                }
            }
            else if (gamePadState.Buttons.A == ButtonState.Pressed)
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuForward");
                    }
                    switch (MenuChoice)
                    {
                        case 1:
                            Paused = false;
                            MusicCue.Resume();
                            break;
                        case 2:
                            // Paused stays true on the way out; ResetGame clears it when the next
                            // game starts.
                            currentGameState = GameState.GSMenu;
                            MusicCue.Resume();
                            MusicCue.Stop(AudioStopOptions.Immediate);
                            MenuChoice = 1;
                            break;
                    }

                }
            }
            else
            {
                CanPress = true;

            }

            switch (MenuChoice)
            {
                case 1:
                    PauseMenu = Content.Load<Texture2D>(@"Menus\PauseMenu1");
                    break;

                case 2:
                    PauseMenu = Content.Load<Texture2D>(@"Menus\PauseMenu2");
                    break;
            }

        }

      

        /// <summary>
        /// Runs instead of the game while the player is dead: waits 170 frames, glides the camera
        /// back to X 150 and Z 250 and the player to X 150 and Z 150 one unit per frame, X before
        /// Z, then revives. From the corner (300, 300) that is 150 frames for X and 150 for Z after
        /// the wait.
        /// </summary>
        void Respawn()
        {
 
            if (DelayTime < 170)
            {
                DelayTime++;
               
            }
            else
            {
                

                //Adjust Camera to Center
                if (CameraPosition.X != 150)
                {
                    if (CameraPosition.X < 150)
                    {
                        CameraPosition.X += 1;

                        // Snaps to the exact target once within one unit, since positions after
                        // movement need not be whole numbers; for example 148.5 + 1 = 149.5 snaps
                        // to 150.
                        if ((CameraPosition.X > 149) && (CameraPosition.X < 151))
                        {
                            CameraPosition.X = 150;
                        }
                    }
                    else if (CameraPosition.X > 150)
                    {
                        CameraPosition.X -= 1;
                        if ((CameraPosition.X > 149) && (CameraPosition.X < 151))
                        {
                            CameraPosition.X = 150;
                        }
                    }
                }
                else if (CameraPosition.Z != 250)
                {

                    if (CameraPosition.Z < 250)
                    {
                        CameraPosition.Z += 1;
                        if ((CameraPosition.Z > 249) && (CameraPosition.Z < 251))
                        {
                            CameraPosition.Z = 250;
                        }
                    }
                    else if (CameraPosition.Z > 250)
                    {

                        CameraPosition.Z -= 1;

                        if ((CameraPosition.Z > 249) && (CameraPosition.Z < 251))
                        {
                            CameraPosition.Z = 250;
                        }
                    }
                }


                

                //Adjust Player Position Back to middle
                if (Player.Position.X != 150)
                {

                    if (Player.Position.X < 150)
                    {
                        Player.Position.X += 1;

                        if ((Player.Position.X > 149) && (Player.Position.X < 151))
                        {
                            Player.Position.X = 150;
                        }
                    }
                    else if (Player.Position.X > 150)
                    {
                        Player.Position.X -= 1;
                        
                        if ((Player.Position.X > 149) && (Player.Position.X < 151))
                        {
                            Player.Position.X = 150;
                        }
                    }

                }
                else if (Player.Position.Z != 150)
                {

                    if (Player.Position.Z < 150)
                    {
                        Player.Position.Z += 1;
                        
                        if ((Player.Position.Z > 149) && (Player.Position.Z < 151))
                        {
                            Player.Position.Z = 150;
                        }
                    }
                    else if (Player.Position.Z > 150)
                    {

                        Player.Position.Z -= 1;
                        
                        if ((Player.Position.Z > 149) && (Player.Position.Z < 151))
                        {
                            Player.Position.Z = 150;
                        }
                    }
                }

                


                else
                {
                    Player.Alive = true;
                    DelayTime = 0;

                    // Revives with 5 health plus 120 queued healing, which UpdateGame adds one
                    // point per frame up to the 100 cap, and with 180 frames of invincibility; any
                    // damage still queued is discarded.
                    Player.Health = 5;

                    HealthQueueDecrease = 0;
                    HealthQueueIncrease += 120;

                    // The life is spent here, at revival; UpdateGame has already ended the game
                    // when none was left.
                    Lives--;

                    Invincible = true;
                    InvincibleTimer = 180;



                }
            }
        }

        /// <summary>
        /// Main menu: three items, play, options and quit, with the right shoulder toggling the
        /// help overlay. It also turns the background sphere and picks the menu texture for the
        /// highlighted item before reading input.
        /// </summary>
        void MainMenuInput()
        {
            StarBall.Rotation.X += 0.001f;
            StarBall.Rotation.Y += 0.001f;
            StarBall.Rotation.Z += 0.001f;

            switch (MenuChoice)
            {
                case 1:
                    MainMenu = Content.Load<Texture2D>(@"Menus\MainMenu1");
                    break;
                case 2:
                    MainMenu = Content.Load<Texture2D>(@"Menus\MainMenu2");
                    break;
                case 3:
                    MainMenu = Content.Load<Texture2D>(@"Menus\MainMenu3");
                    break;
            }

            switch (PlayerNum)
            {
                case 1:
                    gamePadState = GamePad.GetState(PlayerIndex.One);
                    break;
                case 2:
                    gamePadState = GamePad.GetState(PlayerIndex.Two);
                    break;
                case 3:
                    gamePadState = GamePad.GetState(PlayerIndex.Three);
                    break;
                case 4:
                    gamePadState = GamePad.GetState(PlayerIndex.Four);
                    break;
            }

            if (((gamePadState.DPad.Down == ButtonState.Pressed) || (gamePadState.ThumbSticks.Left.Y < -0.5f)) && (ShowHelp == false))
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (MenuChoice < 3)
                    {
                        MenuChoice++;
                    }
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuSelect");
                    }
                }
            }
            else if (((gamePadState.DPad.Up == ButtonState.Pressed) || (gamePadState.ThumbSticks.Left.Y > 0.5f)) && (ShowHelp == false))
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (MenuChoice > 1)
                    {
                        MenuChoice--;
                    }
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuSelect");
                    }
                }
            }
            else if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed)
            {
                if (CanPress == true)
                {
                    CanPress = false;

                    if (ShowHelp == false)
                    {
                        ShowHelp = true;
                    }
                    else
                    {
                        ShowHelp = false;
                    }

                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuSelect");
                    }
                }
            }
            else
            {
                if ((gamePadState.Buttons.A == ButtonState.Pressed) && (ShowHelp == false))
                {
                    if (CanPress == true)
                    {
                        CanPress = false;
                        switch (MenuChoice)
                        {
                            case 1:
                                // ResetGame runs after the state change; it stops the music and
                                // resets every gameplay value, Level included, so each start is
                                // fresh.
                                currentGameState = GameState.GSPlay;
                                if (SoundOn == true)
                                {
                                    SoundBank.PlayCue("GameStart");
                                }
                                ResetGame();
                                break;
                            case 2:
                                currentGameState = GameState.GSOptions;
                                if (SoundOn == true)
                                {
                                    SoundBank.PlayCue("MenuForward");
                                }
                                MenuChoice = 1;
                                break;
                            case 3:
                                if (SoundOn == true)
                                {
                                    SoundBank.PlayCue("MenuForward");
                                }

                                // Exit ends the run loop, but this Update call still finishes, and
                                // QuittingGame makes it call UnloadContent at the end.
                                QuittingGame = true;
                                this.Exit();
                                break;
                        }
                    }
                }
                else
                {
                    CanPress = true;

                }
            }

        }

        /// <summary>
        /// Results screen: two items, 1 restarts with the same mode and difficulty, 2 returns to
        /// the main menu and stops the music.
        /// </summary>
        void ResultsInput()
        {
            switch (PlayerNum)
            {
                case 1:
                    gamePadState = GamePad.GetState(PlayerIndex.One);
                    break;
                case 2:
                    gamePadState = GamePad.GetState(PlayerIndex.Two);
                    break;
                case 3:
                    gamePadState = GamePad.GetState(PlayerIndex.Three);
                    break;
                case 4:
                    gamePadState = GamePad.GetState(PlayerIndex.Four);
                    break;
            }

            if ((gamePadState.DPad.Down == ButtonState.Pressed) || (gamePadState.ThumbSticks.Left.Y < -0.5f))
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (MenuChoice < 2)
                    {
                        MenuChoice++;
                    }
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuSelect");
                    }
                }
            }
            else if ((gamePadState.DPad.Up == ButtonState.Pressed) || (gamePadState.ThumbSticks.Left.Y > 0.5f))
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (MenuChoice > 1)
                    {
                        MenuChoice--;
                    }
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuSelect");
                    }
                }
            }
            else if (gamePadState.Buttons.A == ButtonState.Pressed)
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuForward");
                    }
                    switch (MenuChoice)
                    {
                        case 1:
                            ResetGame();
                            currentGameState = GameState.GSPlay;
                            if (SoundOn == true)
                            {
                                SoundBank.PlayCue("GameStart");
                            }
                            break;
                        case 2:
                            currentGameState = GameState.GSMenu;
                            MenuChoice = 1;
                            if (SoundOn == true)
                            {
                                SoundBank.PlayCue("MenuForward");
                            }

                            MusicCue.Stop(AudioStopOptions.Immediate);
                            break;
                    }
                }
            }
            else
            {
                CanPress = true;
            }

            switch (MenuChoice)
            {
                case 1:
                    ResultsMenu = Content.Load<Texture2D>(@"Menus\Results1");
                    break;
                case 2:
                    ResultsMenu = Content.Load<Texture2D>(@"Menus\Results2");
                    break;
            }

        }

        /// <summary>
        /// Per-frame world rules during play: fire cooldown, queued health, arena colour, banners,
        /// arena bounds, explosions, boss missiles, player contact, death, invincibility, pickups
        /// and the three player bombs. Update runs it after UpdateMissiles and before
        /// UpdateEnemies.
        /// </summary>
        void UpdateGame()
        {

            if (CanFire == false)
            {
                // Adds 0.1 per frame until DelayAmount; for 1.2 that is about 12 frames. Respawn
                // uses the same field while the player is dead and sets it to 0 on revival.
                DelayTime += 0.1f;
                if (DelayTime >= DelayAmount)
                {
                    CanFire = true;
                    DelayTime = 0;
                }
            }

            // Heals one point per frame while below 100; the queue still empties at the cap, so 30
            // queued at 90 health ends at 100 with the other 20 points lost.
            if (HealthQueueIncrease >0)
            {
                if (Player.Health < 100)
                {
                    Player.Health++;
                    
                   
                }
                HealthQueueIncrease--;

            }


            // Damage one point per frame, never below 0; death is checked further down once Health
            // reaches 0.
            if (HealthQueueDecrease > 0)
            {
                if (Player.Health > 0)
                {
                    Player.Health--;

                   


                   
                }
                HealthQueueDecrease--;
            }

            // Colour cycle: green rises by 0.001 per frame to 2, about 2000 frames, then blue does
            // the same, then GoUp flips and green and then blue are lowered back to 0 before it
            // rises again.
            if (GoUp == true)
            {
                if (ArenaColour.Y < 2)
                {
                    ArenaColour.Y += 0.001f;
                }
                else if (ArenaColour.Z < 2)
                {
                    ArenaColour.Z += 0.001f;
                }
                else
                {
                    GoUp = false;
                }
            }
            else
            {
                if (ArenaColour.Y > 0)
                {
                    ArenaColour.Y -= 0.001f;
                }
                else if (ArenaColour.Z > 0)
                {
                    ArenaColour.Z -= 0.0001f;
                }
                else
                {
                    GoUp = true;
                }
            }

            if (DoRenderLevelUp == true)
            {

                // Level-up banner slides right to X 500 and then up to Y 84, 8 pixels per frame,
                // before hiding. It reads its starting Y from LevelUpY, which is reset to 360, the
                // middle of the screen, when it hides.
                if (LevelUpX < 500)
                {
                    LevelUpX += 8;
                }
                else if (LevelUpY > 84)
                {
                    LevelUpY -= 8;
                }
                else
                {
                    LevelUpX = 0;
                    LevelUpY = 360;
                    DoRenderLevelUp = false;
                }
            }
            // The life-up image grows for a few frames and is then hidden.
            if (DoRenderLifeUp == true)
            {
                Scale++;

                if (Scale > 5)
                {
                    DoRenderLifeUp = false;
                }
            }

            // The HUD pulse loops: 1280 down to below -400 takes 240 frames, then it starts again
            // at the right edge.
            PulsePosX -= 7;

            if (PulsePosX < -400)
            {
                PulsePosX = 1280;
            }

            // Every ten level-ups earn a life outside survival mode, with a banner and a sound;
            // LifeUp is raised in UpdateTime.
            if ((LifeUp == 10) && (GameMode != 3))
            {
                LifeUp = 0;
                Lives++;
                Scale = 0;
                DoRenderLifeUp = true;

                if (SoundOn == true)
                {
                    SoundBank.PlayCue("GameStart");
                }

            }

            // Clamps the player to 0 to 300 on X and Z. Camera X is set to the player's, and
            // camera Z is set 100 past the player's clamped Z, 100 or 400, so the usual offset is
            // kept at the edges.
            if (Player.Position.X < 0)
            {
                Player.Position.X = 0;
                CameraPosition.X = 0;
            }
            if (Player.Position.X > 300)
            {
                Player.Position.X = 300;
                CameraPosition.X = 300;
            }

            if (Player.Position.Z < 0)
            {
                Player.Position.Z = 0;
                CameraPosition.Z = 100;
            }
            if (Player.Position.Z > 300)
            {
                Player.Position.Z = 300;
                CameraPosition.Z = 400;
            }

            // Explosions grow 0.15 per frame from 0.1 and hide once at 1 or more, so each shows
            // for about six frames.
            for (int c = 0; c < 101; c++)
            {
                if (Explosions[c].Alive == true)
                {
                    if (Explosions[c].Scale < 1)
                    {
                        Explosions[c].Scale += 0.15f;
                    }
                    else
                    {
                        Explosions[c].Alive = false;

                    }
                }
            }

            // Boss missiles home in by their Speed on each axis; the teddy bomb lures them on X
            // and Z only.
            if (GameMode == 5)
            {
                for (int i = 0; i < 10; i++)
                {
                    if (BossMissiles[i].Alive == true)
                    {
                        if (TeddyBomb.Alive == false)
                        {


                            if (BossMissiles[i].Position.X > Player.Position.X)
                            {
                                BossMissiles[i].Position.X -= BossMissiles[i].Speed;
                            }
                            if (BossMissiles[i].Position.X < Player.Position.X)
                            {
                                BossMissiles[i].Position.X += BossMissiles[i].Speed;
                            }
                            if (BossMissiles[i].Position.Z < Player.Position.Z)
                            {
                                BossMissiles[i].Position.Z += BossMissiles[i].Speed;
                            }
                            if (BossMissiles[i].Position.Z > Player.Position.Z)
                            {
                                BossMissiles[i].Position.Z -= BossMissiles[i].Speed;
                            }

                            if (BossMissiles[i].Position.Y < Player.Position.Y)
                            {
                                BossMissiles[i].Position.Y += BossMissiles[i].Speed;
                            }
                            if (BossMissiles[i].Position.Y > Player.Position.Y)
                            {
                                BossMissiles[i].Position.Y -= BossMissiles[i].Speed;
                            }
                        }
                        else
                        {
                            if (BossMissiles[i].Position.X > TeddyBomb.Position.X)
                            {
                                BossMissiles[i].Position.X -= BossMissiles[i].Speed;
                            }
                            if (BossMissiles[i].Position.X < TeddyBomb.Position.X)
                            {
                                BossMissiles[i].Position.X += BossMissiles[i].Speed;
                            }
                            if (BossMissiles[i].Position.Z < TeddyBomb.Position.Z)
                            {
                                BossMissiles[i].Position.Z += BossMissiles[i].Speed;
                            }
                            if (BossMissiles[i].Position.Z > TeddyBomb.Position.Z)
                            {
                                BossMissiles[i].Position.Z -= BossMissiles[i].Speed;
                            }

                        }


                        BossMissiles[i].Rotation.Y += 0.1f;

                        // Touching the player destroys the boss missile with an explosion and
                        // either queues random damage or, while invincible, gives 20 score.
                        if (OtherCollisions(Player, BossMissiles[i]) == true)
                        {
                            BossMissiles[i].Alive = false;
                            BossMissiles[i].ReSpawnTimer = 1000;

                            if (Invincible == false)
                            {
                                HealthQueueDecrease += RandNum.Next(MinDamage, MaxDamage);
                            }
                            else
                            {
                                Score += 20;
                            }

                            if (SoundOn == true)
                            {
                                SoundBank.PlayCue("EnemyDie");
                            }
                            Explosions[i].Alive = true;
                            Explosions[i].Position = BossMissiles[i].Position;
                            Explosions[i].Scale = 0.1f;
                        }
                    }

                }
            }
           

            StarBall.Rotation.X += 0.001f;
            StarBall.Rotation.Y += 0.001f;
            StarBall.Rotation.Z += 0.001f;

            // PlayerCollision is raised only for this call so TestCollision treats contacts as
            // hits on the player rather than missile hits.
            PlayerCollision = true;

            TestCollision(Player);

            PlayerCollision = false;

            // Death: health is held at 0, Explosions[0] plays at the ship, and Update runs Respawn
            // instead of the game while Player.Alive is false.
            if (Player.Health <= 0)
            {
                Player.Health = 0;
                Player.Alive = false;
                Explosions[0].Alive = true;
                Explosions[0].Position = Player.Position;
                Explosions[0].Scale = 0.1f;
                if (SoundOn == true)
                {
                    SoundBank.PlayCue("EnemyDie");
                }


                // Lives - 1 < 0 means no life is left to spend: starting with 3 the fourth death
                // ends the game, and survival mode's 0 lives end it on the first.
                if ((Lives - 1) < 0)
                {
                    currentGameState = GameState.GSResults;
                    MenuChoice = 1;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("GameFinish");
                    }

                    MusicCue.Stop(AudioStopOptions.Immediate);
                }
            }

            // Invincibility counts down each frame and keeps the shield sphere on the ship; it
            // ends when the timer reaches 0.
            if (Invincible == true)
            {
                InvincibleTimer--;
                Bubble.Position = Player.Position;
            }

            if (InvincibleTimer <= 0)
            {
                Invincible = false;
            }

            // Rapid fire shortens the cooldown to 0.5 only while rounds remain.
            if (RapidFireAmmo != 0)
            {
                DelayAmount = 0.5f;
            }
            else
            {
                DelayAmount = 1.2f;
            }

            int a;
            // One chance in SpawnTime per frame, and only below level 75. The do-while rerolls
            // until the kind differs from Prev; if the chosen kind's own condition fails, nothing
            // spawns on this try.
            if (RandNum.Next(SpawnTime) == 1)
            {
                if (Level < 75)
                {
                    do
                    {
                        a = RandNum.Next(8);
                    }
                    while (a == Prev);

                    Prev = a;
                    switch (a)
                    {
                        case 0:
                            // Large health only spawns below 50 health and small health below 75,
                            // so pickups match how hurt the player is.
                            if ((HealthPowerUpLarge.Alive == false) && (Player.Health < 50))
                            {
                                HealthPowerUpLarge.Alive = true;
                                HealthPowerUpLarge.Position.Y = 80;
                                HealthPowerUpLarge.Position.X = RandNum.Next(300);
                                HealthPowerUpLarge.Position.Z = RandNum.Next(300);
                                HealthPowerUpLarge.Timer = 1300;
                            }
                            break;
                        case 1:
                            if ((HealthPowerUpSmall.Alive == false) && (Player.Health < 75))
                            {
                                HealthPowerUpSmall.Alive = true;
                                HealthPowerUpSmall.Position.Y = 80;
                                HealthPowerUpSmall.Position.X = RandNum.Next(300);
                                HealthPowerUpSmall.Position.Z = RandNum.Next(300);
                                HealthPowerUpSmall.Timer = 1300;
                            }
                            break;
                        case 2:

                            if (RapidFire.Alive == false)
                            {
                                RapidFire.Alive = true;
                                RapidFire.Position.Y = 80;
                                RapidFire.Position.X = RandNum.Next(300);
                                RapidFire.Position.Z = RandNum.Next(300);
                                RapidFire.Timer = 1300;
                            }
                            break;
                        case 3:
                            if ((TeddyPickup.Alive == false) && (Teddies < MaxTeddies))
                            {
                                TeddyPickup.Alive = true;
                                TeddyPickup.Position.Y = 80;
                                TeddyPickup.Position.X = RandNum.Next(300);
                                TeddyPickup.Position.Z = RandNum.Next(300);
                                TeddyPickup.Timer = 1300;
                            }
                            break;
                        case 4:
                            if (ShieldPickup.Alive == false)
                            {
                                ShieldPickup.Alive = true;
                                ShieldPickup.Position.Y = 80;
                                ShieldPickup.Position.X = RandNum.Next(300);
                                ShieldPickup.Position.Z = RandNum.Next(300);
                                ShieldPickup.Timer = 1300;
                            }
                            break;
                        case 5:
                            // Sonar pickups don't appear on EXTREME or when the sonar stock is
                            // full.
                            if ((SonarPickup.Alive == false) && (SonarBombs < MaxSonars) && (Difficulty != "EXTREME"))
                            {

                                SonarPickup.Alive = true;
                                SonarPickup.Position.Y = 80;
                                SonarPickup.Position.X = RandNum.Next(300);
                                SonarPickup.Position.Z = RandNum.Next(300);
                                SonarPickup.Timer = 1300;
                            }
                            break;
                        case 6:
                            if ((RocketPickup.Alive == false) && (Cutters < MaxSonars) && (Difficulty != "EXTREME"))
                            {
                                RocketPickup.Alive = true;
                                RocketPickup.Position.Y = 80;
                                RocketPickup.Position.X = RandNum.Next(300);
                                RocketPickup.Position.Z = RandNum.Next(300);
                                RocketPickup.Timer = 1300;
                            }
                            break;
                        case 7:
                            
                            // The timer pickup is only offered in mode 2, the countdown mode it
                            // adds time to.
                            if ((TimerPickup.Alive == false) && (GameMode == 2))
                            {
                                TimerPickup.Alive = true;
                                TimerPickup.Position.Y = 80;
                                TimerPickup.Position.X = RandNum.Next(300);
                                TimerPickup.Position.Z = RandNum.Next(300);
                                TimerPickup.Timer = 1300;
                            }
                            break;
                    }
                }
               
            }
            // Large health sinks to height 10, spins, vanishes after 1300 frames and queues 100
            // healing on contact.
            if (HealthPowerUpLarge.Alive == true)
            {
                // Comparing with != stops the fall because the height starts at a whole 80 and
                // moves by whole units, reaching exactly 10.
                if (HealthPowerUpLarge.Position.Y != 10)
                {
                    HealthPowerUpLarge.Position.Y -= 1;
                }

                HealthPowerUpLarge.Rotation.Y += 0.03f;

                if (HealthPowerUpLarge.Timer != 0)
                {
                    HealthPowerUpLarge.Timer--;
                }
                else
                {
                    HealthPowerUpLarge.Alive = false;
                }



                    if (OtherCollisions(HealthPowerUpLarge, Player) == true)
                    {
                        HealthQueueIncrease += 100;
                
                    HealthPowerUpLarge.Alive = false;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("Pickup");
                    }
                    }
                
            }

            if (HealthPowerUpSmall.Alive == true)
            {
                if (HealthPowerUpSmall.Position.Y != 10)
                {
                    HealthPowerUpSmall.Position.Y -= 1;
                }
                HealthPowerUpSmall.Rotation.Y += 0.03f;

                if (HealthPowerUpSmall.Timer != 0)
                {
                    HealthPowerUpSmall.Timer--;
                }
                else
                {
                    HealthPowerUpSmall.Alive = false;
                }

                // Small health queues 30 healing on contact.
                if (OtherCollisions(HealthPowerUpSmall, Player) == true)
                {
                    HealthQueueIncrease += 30;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("Pickup");
                    }
                    
                    HealthPowerUpSmall.Alive = false;
                }
            }

            // Rapid fire sinks to the ground, spins faster than health, and adds 200 rounds capped
            // at 999.
            if (RapidFire.Alive == true)
            {
                if (RapidFire.Position.Y != 0)
                {
                    RapidFire.Position.Y -= 1;
                }

                RapidFire.Rotation.Y += 0.05f;

                if (RapidFire.Timer != 0)
                {
                    RapidFire.Timer--;
                }
                else
                {
                    RapidFire.Alive = false;
                }

                if (OtherCollisions(RapidFire, Player) == true)
                {
                    RapidFireAmmo += 200;
                    RapidFireAmmo = MathHelper.Clamp(RapidFireAmmo, 0, 999);
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("Pickup");
                    }
                    RapidFire.Alive = false;
                }
            }

            if (TeddyPickup.Alive == true)
            {
                if (TeddyPickup.Position.Y != 0)
                {
                    TeddyPickup.Position.Y -= 1;
                }

                if (TeddyPickup.Timer != 0)
                {
                    TeddyPickup.Timer--;
                }
                else
                {
                    TeddyPickup.Alive = false;
                }

                // At the teddy limit the pickup isn't taken and stays until its timer runs out.
                if ((OtherCollisions(TeddyPickup, Player) == true) && (Teddies < MaxTeddies))
                {
                    Teddies++;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("Pickup");
                    }
                    TeddyPickup.Alive = false;
                }
            }

            if (SonarPickup.Alive == true)
            {
                if (SonarPickup.Position.Y != 5)
                {
                    SonarPickup.Position.Y -= 1;
                }

                SonarPickup.Rotation.Y += 0.05f;

                if (SonarPickup.Timer != 0)
                {
                    SonarPickup.Timer--;
                }
                else
                {
                    SonarPickup.Alive = false;
                }

                // At the sonar limit the pickup isn't taken and stays until its timer runs out.
                if ((OtherCollisions(SonarPickup, Player) == true) && (SonarBombs < MaxSonars))
                {
                    SonarBombs++;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("Pickup");
                    }
                    SonarPickup.Alive = false;
                }
            }

            if (ShieldPickup.Alive == true)
            {
                if (ShieldPickup.Position.Y != 0)
                {
                    ShieldPickup.Position.Y -= 1;
                }

                ShieldPickup.Rotation.Y += 0.05f;

                if (ShieldPickup.Timer != 0)
                {
                    ShieldPickup.Timer--;
                }
                else
                {
                    ShieldPickup.Alive = false;
                }

                // The shield gives 700 frames of invincibility at once and places the bubble on
                // the ship.
                if (OtherCollisions(ShieldPickup, Player) == true)
                {
                    Invincible = true;
                    InvincibleTimer = 700;
                    Bubble.Position = Player.Position;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("Pickup");
                    }
                    ShieldPickup.Alive = false;
                }
            }

            if (RocketPickup.Alive == true)
            {
                if (RocketPickup.Position.Y != 0)
                {
                    RocketPickup.Position.Y -= 1;
                }


                RocketPickup.Rotation.Y += 0.05f;

                if (RocketPickup.Timer != 0)
                {
                    RocketPickup.Timer--;
                }
                else
                {
                    RocketPickup.Alive = false;
                }

                // At the cutter limit the pickup isn't taken and stays until its timer runs out.
                if ((OtherCollisions(RocketPickup, Player) == true) && (Cutters < MaxCutters))
                {
                    Cutters++;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("Pickup");
                    }

                    RocketPickup.Alive = false;
                }
            }

            if (TimerPickup.Alive == true)
            {
                TimerPickup.Rotation.Y += 0.05f;

                if (TimerPickup.Position.Y != 0)
                {
                    TimerPickup.Position.Y -= 1;
                }

                // Adds 40 seconds to the countdown. Overflow moves 60 seconds into a minute, so 30
                // + 40 = 70 becomes 10 seconds and one more minute.
                if (OtherCollisions(TimerPickup, Player) == true)
                {
                    Seconds2 += 40;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("Pickup");
                    }
                    TimerPickup.Alive = false;

                    if (Seconds2 > 59)
                    {
                        Seconds2 -= 60;
                        Minutes2++;
                    }
                }
            }

            // Teddy bomb flight runs while its height isn't exactly 0: it rises 0.3 per frame
            // until above 5, then falls until below 0.3 and snaps to 0. From 0.1 that is 17 frames
            // up and 17 down, so at 3.5 per frame it lands about 120 units from the muzzle.
            if (TeddyBomb.Alive == true)
            {
                if (TeddyBomb.Position.Y != 0)
                {
                    TeddyBomb.Position = TeddyBomb.Position + TeddyBomb.Velocity;

                    if (FallDown == false)
                    {
                        TeddyBomb.Position.Y += 0.3f;

                        if (TeddyBomb.Position.Y > 5)
                        {
                            FallDown = true;
                        }
                    }
                    else
                    {
                        TeddyBomb.Position.Y -= 0.3f;

                        if (TeddyBomb.Position.Y < 0.3f)
                        {
                            TeddyBomb.Position.Y = 0;
                        }
                    }
                }
                else
                {
                    // Landed: the bomb spins, its fuse counts down, and Explosions[100] is shown
                    // at full size on it each frame as a marker.
                    TeddyBomb.Rotation.Y += 0.1f;
                    TeddyTimer--;
                    Explosions[100].Alive = true;
                    Explosions[100].Scale = 1;
                    Explosions[100].Position = TeddyBomb.Position;

                    // Fuse out: the blast kills every live enemy its sphere touches, at the bomb's
                    // own scale, and in boss mode every touched boss missile; if it reaches the
                    // boss the shield drops and the boss is stunned.
                    if (TeddyTimer ==  0)
                    {
                        TeddyBomb.Alive = false;

                        if (SoundOn == true)
                        {
                            SoundBank.PlayCue("EnemyDie");
                        }

                        

                        Explosions[100].Alive = true;
                        Explosions[100].Position = TeddyBomb.Position;
                        Explosions[100].Scale = 0.1f;


                        for (int i = 1; i < MaxEnemies; i++)
                        {
                            if ((OtherCollisions(Enemies[i], TeddyBomb) == true) && (Enemies[i].Alive == true))
                            {
                                Enemies[i].Alive = false;
                                Enemies[i].ReSpawnTimer = 300;

                                if (SoundOn == true)
                                {
                                    SoundBank.PlayCue("EnemyDie");
                                }
                                Explosions[i].Alive = true;
                                Explosions[i].Position = Enemies[i].Position;
                                Explosions[i].Scale = 0.1f;
                                Score += 50;
                                Kills++;
                                KillsRequired++;
                            }
                        }

                        if (GameMode == 5)
                        {
                            for (int i = 0; i < 10; i++)
                            {
                                if ((OtherCollisions(BossMissiles[i], TeddyBomb) == true) && (BossMissiles[i].Alive == true))
                                {
                                    BossMissiles[i].Alive = false;
                                    BossMissiles[i].ReSpawnTimer = 300;

                                    if (SoundOn == true)
                                    {
                                        SoundBank.PlayCue("EnemyDie");
                                    }
                                    Explosions[i].Alive = true;
                                    Explosions[i].Position = BossMissiles[i].Position;
                                    Explosions[i].Scale = 0.1f;
                                    Score += 50;
                                    Kills++;

                                    
                                }
                            }

                            if (OtherCollisions(MotherShip, TeddyBomb) == true)
                            {
                                BossBubble.Alive = false;
                                Stunned = true;
                            }
                        }
                    }
                }
            }

            // The sonar sphere sits on the player and grows each frame, killing every live enemy
            // it touches for 50 points each.
            if (SonarBomb.Alive == true)
            {
                SonarBomb.Position = Player.Position;
                SonarBomb.Scale += 0.8f;

                for (int i = 1; i < MaxEnemies; i++)
                {
                    if ((OtherCollisions(Enemies[i], SonarBomb) == true) && (Enemies[i].Alive == true))
                    {
                        Enemies[i].Alive = false;
                        Enemies[i].ReSpawnTimer = 300;
                        Explosions[i].Alive = true;
                        Explosions[i].Position = Enemies[i].Position;
                        Explosions[i].Scale = 0.1f;
                        if (SoundOn == true)
                        {
                            SoundBank.PlayCue("EnemyDie");
                        }
                        Score += 50;
                        Kills++;
                        KillsRequired++;
                    }
                }

                if (GameMode == 5)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        if ((OtherCollisions(BossMissiles[i], SonarBomb) == true) && (BossMissiles[i].Alive == true))
                        {
                            BossMissiles[i].Alive = false;
                            BossMissiles[i].ReSpawnTimer = 300;
                            Explosions[i].Alive = true;
                            Explosions[i].Position = BossMissiles[i].Position;
                            Explosions[i].Scale = 0.1f;
                            if (SoundOn == true)
                            {
                                SoundBank.PlayCue("EnemyDie");
                            }
                            Score += 50;
                            Kills++;

                           
                        }
                    }

                    // In boss mode the sonar also destroys the boss cutter and boss bomb outright
                    // and ends that attack.
                    if ((BossCutter.Alive == true) && (OtherCollisions(SonarBomb, BossCutter) == true))
                    {
                        BossCutter.Alive = false;
                        BossCutter.Health = 100;
                        BossBusy = false;
                        Score += 50;
                        if (SoundOn == true)
                        {
                            SoundBank.PlayCue("EnemyDie");
                        }
                        Explosions[98].Alive = true;
                        Explosions[98].Position = BossCutter.Position;
                        Explosions[98].Scale = 0.1f;
                    }
                    if ((BossTeddyBomb.Alive == true) && (OtherCollisions(SonarBomb, BossTeddyBomb) == true))
                    {
                        BossTeddyBomb.Alive = false;
                        BossTeddyBomb.Health = 100;
                        BossBusy = false;
                        Score += 50;
                        if (SoundOn == true)
                        {
                            SoundBank.PlayCue("EnemyDie");
                        }
                        Explosions[98].Alive = true;
                        Explosions[98].Position = BossTeddyBomb.Position;
                        Explosions[98].Scale = 0.1f;
                    }

                    // A sonar touching the unshielded boss deals 50 and is used up, so 20 such
                    // hits would finish its 1000 health.
                    if ((MotherShip.Alive == true) && (OtherCollisions(MotherShip, SonarBomb) == true) && (BossBubble.Alive == false))
                    {
                        MotherShip.Health -= 50;
                        SonarBomb.Alive = false;
                        Score += 100;

                        if (MotherShip.Health <= 0)
                        {
                            MusicCue.Stop(AudioStopOptions.Immediate);
                            if (SoundOn == true)
                            {
                                SoundBank.PlayCue("GameFinish");
                            }
                            Score += 100000;
                            BossDefeated = true;
                            currentGameState = GameState.GSResults;
                        }
                    }
                }

                if (SonarBomb.Scale > 5)
                {
                    SonarBomb.Alive = false;
                }
            }

            // The cutter hunts one target at a time: Enemies[Count] from slot 1 up to MaxEnemies,
            // moving 1 unit per axis per frame and skipping a dead slot in one frame; then, in
            // boss mode, BossMissiles[Index] 0 to 9; then it disappears.
            if (Cutter.Alive == true)
            {
                Cutter.Rotation.Y -= 0.2f;

                if (Count <= MaxEnemies)
                {
                    if (Enemies[Count].Alive == true)
                    {
                        if (Enemies[Count].Position.X > Cutter.Position.X)
                        {
                            Cutter.Position.X += 1;
                        }
                        if (Enemies[Count].Position.X < Cutter.Position.X)
                        {
                            Cutter.Position.X -= 1;
                        }
                        if (Enemies[Count].Position.Z < Cutter.Position.Z)
                        {
                            Cutter.Position.Z -= 1;
                        }
                        if (Enemies[Count].Position.Z > Cutter.Position.Z)
                        {
                            Cutter.Position.Z += 1;
                        }

                        // On a kill the cutter moves to the next slot, and passed slots are not
                        // revisited; UpdateEnemies also kills any other enemy the cutter touches
                        // on its way.
                        if ((OtherCollisions(Cutter, Enemies[Count]) == true) && (Enemies[Count].Alive == true))
                        {
                            Enemies[Count].Alive = false;
                            if (SoundOn == true)
                            {
                                SoundBank.PlayCue("EnemyDie");
                            }
                            Explosions[Count].Alive = true;
                            Explosions[Count].Position = Enemies[Count].Position;
                            Explosions[Count].Scale = 0.1f;
                            Score += 20;
                            Kills++;
                            KillsRequired++;
                            Count++;
                        }
                    }
                    else
                    {
                        Count++;
                    }
                }
                else if ((GameMode == 5) && (Index < 10))
                {
                    if (BossMissiles[Index].Alive == true)
                    {
                        if (BossMissiles[Index].Position.X > Cutter.Position.X)
                        {
                            Cutter.Position.X += 1;
                        }
                        if (BossMissiles[Index].Position.X < Cutter.Position.X)
                        {
                            Cutter.Position.X -= 1;
                        }
                        if (BossMissiles[Index].Position.Z < Cutter.Position.Z)
                        {
                            Cutter.Position.Z -= 1;
                        }
                        if (BossMissiles[Index].Position.Z > Cutter.Position.Z)
                        {
                            Cutter.Position.Z += 1;
                        }

                        if ((OtherCollisions(Cutter, BossMissiles[Index]) == true) && (BossMissiles[Index].Alive == true))
                        {
                            BossMissiles[Index].Alive = false;
                            if (SoundOn == true)
                            {
                                SoundBank.PlayCue("EnemyDie");
                            }
                            Explosions[Index].Alive = true;
                            Explosions[Index].Position = BossMissiles[Index].Position;
                            Explosions[Index].Scale = 0.1f;
                            Score += 20;
                            Kills++;


                            Index++;
                        }
                    }
                    else
                    {
                        Index++;
                    }
                }
                else
                {
                    Cutter.Alive = false;
                }
            }
           
        }

        /// <summary>
        /// Sphere test between two objects: each uses its model's first mesh bounding sphere, moved
        /// to the object's position with the radius multiplied by Scale, so rotation and further
        /// meshes are ignored. Both objects need a loaded Model, and argument order doesn't matter.
        /// </summary>
        bool OtherCollisions(GameObject Entity1, GameObject Entity2)
        {
            // BoundingSphere is a struct, so changing this copy leaves the model's own sphere
            // untouched.
            BoundingSphere BoundingSphere3 = Entity1.Model.Meshes[0].BoundingSphere;
            BoundingSphere3.Center = Entity1.Position;
            BoundingSphere3.Radius *= Entity1.Scale;

           


            BoundingSphere BoundingSphere1 = Entity2.Model.Meshes[0].BoundingSphere;
            BoundingSphere1.Center = Entity2.Position;
            BoundingSphere1.Radius *= Entity2.Scale;


            if (BoundingSphere3.Intersects(BoundingSphere1) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Puts every gameplay value back to a new-game state for the current Difficulty and
        /// GameMode; the main menu and results screen call it before entering play.
        /// </summary>
        void ResetGame()
        {
            MusicCue.Stop(AudioStopOptions.Immediate);

            Paused = false;
            Player.Alive = true;
            Score = 0;
            Lives = 3;
            Minutes = 0;
            Seconds = 0;

            // The clock mode starts at 4:00.
            Minutes2 = 4;
            Seconds2 = 0;

            LifeUp = 0;

            HealthQueueIncrease = 0;
            HealthQueueDecrease = 0;

            Kills = 0;
            KillsRequired = 0;

            // Rapid fire starts empty, so the first shots use the slower 1.2 cooldown.
            RapidFireAmmo = 0;
            Player.Health = 100;
            MaxEnemies = 3;
            Player.Position = new Vector3(150, 0, 150);

            CameraPosition = new Vector3(150, 90, 250);

            StarBall.Rotation = Vector3.Zero;

            PulsePosX = 1280;

            ArenaColour = Vector3.Zero;


            Cutter.Alive = false;
            TeddyBomb.Alive = false;
            SonarBomb.Alive = false;
            HealthPowerUpLarge.Alive = false;
            HealthPowerUpSmall.Alive = false;
            RapidFire.Alive = false;
            TeddyPickup.Alive = false;
            ShieldPickup.Alive = false;
            SonarPickup.Alive = false;
            TimerPickup.Alive = false;
            RocketPickup.Alive = false;

            BossDefeated = false;

            

            // Every missile in flight is removed so none carry over into the new game.
            for (int i = 0; i < 100; i++)
            {
                if (Missiles[i].Alive == true)
                {
                    Missiles[i].Alive = false;

                }
            }

            for (int i = 0; i < 10; i++)
            {



                BossMissiles[i].Alive = false;
            }

            // Slots 1 to 99 are cleared with a 300-frame respawn wait, so the first enemies arrive
            // 300 frames in, and each gets a model because collision tests such as the teddy blast
            // read it before checking Alive.
            for (int i = 1; i < 100; i++)
            {
                Explosions[i].Alive = false;


                Enemies[i].Alive = false;
                Enemies[i].ReSpawnTimer = 300;
                Enemies[i].Model = Content.Load<Model>(@"Models\Alien1");
              
              
            }

            

            // Difficulty tuning: higher levels hit harder, try pickups less often, add more enemy
            // slots per level, give enemies more health and start with fewer bombs. HARD, for
            // example, deals 15 to 19 per contact, adds 3 slots per level, gives enemies 200
            // health and starts with no bombs.
            switch (Difficulty)
            {
               
                case "NORMAL":
                    MinDamage = 1;
                    MaxDamage = 5;
                    SpawnTime = 450;
                    EnemiesAmount = 1;
                    FullHealth = 100;
                    MaxTeddies = 3;
                    MaxSonars = 3;
                    MaxCutters = 3;
                    Teddies = 3;
                    SonarBombs = 3;
                    Cutters = 3;
                    Amount = 2;
                    break;
                case "HARD":
                    MinDamage = 15;
                    MaxDamage = 20;
                    SpawnTime = 1500;
                    EnemiesAmount = 3;
                    FullHealth = 200;
                    MaxTeddies = 1;
                    MaxSonars = 1;
                    MaxCutters = 1;
                    Teddies = 0;
                    SonarBombs = 0;
                    Cutters = 0;
                    Amount = 3;
                    break;
                case "EXTREME":
                    MinDamage = 60;
                    MaxDamage = 90;
                    SpawnTime = 2000;
                    EnemiesAmount = 4;
                    FullHealth = 300;
                    MaxTeddies = 1;
                    MaxSonars = 1;
                    MaxCutters = 1;
                    Teddies = 1;
                    SonarBombs = 1;
                    Cutters = 1;
                    Amount = 4;
                    break;

            }

            MusicCue.Stop(AudioStopOptions.Immediate);

            // NORMAL gives 3 * 2 = 6, so the seventh kill completes level 1.
            LevelTarget = MaxEnemies * Amount;


            // Survival mode starts with no spare lives.
            if (GameMode == 3)
            {
                Lives = 0;
            }

            // Boss mode: the boss returns at 1000 health behind its shield with every attack
            // cleared, 20 enemy slots are opened for its summons, Level shows 0 and the boss HUD
            // is used.
            if (GameMode == 5)
            {
                MotherShip.Alive = true;
                MotherShip.Health = 1000;
                BossBubble.Alive = true;

                BossCutter.Alive = false;
                BossBusy = false;
                InTheAir = false;

                Stunned = false;

                BossTeddyBomb.Alive = false;

                MaxEnemies = 20;
                MotherShip.Position = new Vector3(150, 150, 0);

                Level = 0;

                HUD = Content.Load<Texture2D>(@"Images\HUD2");
            }
            else
            {

                MotherShip.Alive = false;
                BossBubble.Alive = false;

                Level = 1;
                HUD = Content.Load<Texture2D>(@"Images\HUD");

            }




        }
        /// <summary>
        /// Tests one object against every live enemy in slots 1 to MaxEnemies - 1. For a missile
        /// the missile dies and the enemy loses 25, dying at 0 or below for 5 points; for the
        /// player the enemy always dies and the player takes random queued damage, or while
        /// invincible gains 5 points, a kill and 1 health.
        /// </summary>
        void TestCollision(GameObject Object)
        {
            BoundingSphere BoundingSphere3 = Object.Model.Meshes[0].BoundingSphere;
            BoundingSphere3.Center = Object.Position;
            BoundingSphere3.Radius *= Object.Scale;




            // The loop keeps going after a hit, so an object overlapping two enemies affects both
            // in the same frame.
            for (int i = 1; i < MaxEnemies; i++)
            {
                if (Enemies[i].Alive == true)
                {
                    BoundingSphere BoundingSphere1 = Enemies[i].Model.Meshes[0].BoundingSphere;
                    BoundingSphere1.Center = Enemies[i].Position;
                    BoundingSphere1.Radius *= Enemies[i].Scale;
                    if (BoundingSphere1.Intersects(BoundingSphere3) == true)
                    {
                        if (PlayerCollision == false)
                        {
                            Object.Alive = false;
                            Enemies[i].Health = Enemies[i].Health - 25;

                            if (Enemies[i].Health <=0)
                            {

                            Enemies[i].Alive = false;
                            Enemies[i].ReSpawnTimer = 300;
                            if (SoundOn == true)
                            {
                                SoundBank.PlayCue("EnemyDie");
                            } 
                            Explosions[i].Alive = true;
                            Explosions[i].Position = Enemies[i].Position;
                            Explosions[i].Scale = 0.1f;
                            Score += 5;
                            Kills++;
                            KillsRequired++;
                            }
                        }
                        else
                        {

                            if (Invincible == false)
                            {
                                HealthQueueDecrease += RandNum.Next(MinDamage, MaxDamage);
                            }
                            else
                            {
                                Score += 5 ;
                                Kills++;
                                KillsRequired++;

                                if (Player.Health != 100)
                                {
                                    Player.Health++;
                                }
                            }

                            if (SoundOn == true)
                            {
                            SoundBank.PlayCue("EnemyDie");
                            }
                            Explosions[i].Alive = true;
                            Explosions[i].Position = Enemies[i].Position;
                            Explosions[i].Scale = 0.1f;

                            Enemies[i].Alive = false;
                            Enemies[i].ReSpawnTimer = 300;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Respawns dead enemies once their wait runs out, except in boss mode, and moves live
        /// ones: sinking to the ground, spinning by type, jumping for type 5, and chasing the
        /// player or the teddy bomb on X and Z at their own Speed. The cutter kills any enemy it
        /// touches here too.
        /// </summary>
        void UpdateEnemies()
        {
            int a;

            for (int i = 1; i < MaxEnemies; i++)
            {
                if (Enemies[i].Alive == false)
                {
                    Enemies[i].ReSpawnTimer--;
                    if ((Enemies[i].ReSpawnTimer <= 0) && (GameMode != 5))
                    {
                        Enemies[i].Alive = true;
                        
                        Enemies[i].Speed = (float)RandNum.NextDouble() + 0.1f;
                        Enemies[i].Health = FullHealth;
                        Enemies[i].Position.Y = 0;

                        // Types 1 to 4 can always appear; from level 10 the jumping type 5 joins
                        // them, since Next(a) picks from 0 to a - 1.
                        a = 4;
                        if (Level > 9)
                        {
                            a = 5;
                        }

                        a = RandNum.Next(a);

                        if (a == 0)
                        {
                            Enemies[i].Model = Content.Load<Model>(@"Models\Alien1");
                            Enemies[i].Type = 1;
                            Enemies[i].Scale = 1.5f;
                            Enemies[i].Rotation = Vector3.Zero;
                        }
                        else if (a == 1)
                        {
                            Enemies[i].Model = Content.Load<Model>(@"Models\Alien2");
                            Enemies[i].Type = 2;
                            Enemies[i].Scale = 1;
                        }
                        else if (a == 2)
                        {
                            Enemies[i].Model = Content.Load<Model>(@"Models\Alien3");
                            Enemies[i].Type = 3;
                            Enemies[i].Rotation = new Vector3(-1.57f, 0f, 0f);
                            Enemies[i].Scale = 1.2f;
                        }
                        else if (a == 3)
                        {
                            Enemies[i].Model = Content.Load<Model>(@"Models\Alien5");
                            Enemies[i].Type = 4;
                            Enemies[i].Rotation = new Vector3(-1.57f, 0f, 0f);
                            Enemies[i].Scale = 1;
                        }
                        else if (a == 4)
                        {
                            Enemies[i].Model = Content.Load<Model>(@"Models\Alien4");
                            Enemies[i].Type = 5;
                            Enemies[i].Rotation = new Vector3(-1.57f, 0f, 0f);
                            Enemies[i].Scale = 1;
                            Enemies[i].CanJump = true;
                            Enemies[i].JumpSpeed = 3f;
                        }



                        // Each respawn picks one of the four arena edges, the same way UpdateBoss
                        // places summons.
                        a = RandNum.Next(4);

                        if (a == 0)
                        {
                            Enemies[i].Position.X = -60;
                            Enemies[i].Position.Z = RandNum.Next(-60, 360);

                        }
                        else if (a == 1)
                        {
                            Enemies[i].Position.X = 360;
                            Enemies[i].Position.Z = RandNum.Next(-60, 360);

                        }
                        else if (a == 2)
                        {
                            Enemies[i].Position.X = RandNum.Next(-60, 360);
                            Enemies[i].Position.Z = -60;

                        }
                        else if (a == 3)
                        {
                            Enemies[i].Position.X = RandNum.Next(-60, 360);
                            Enemies[i].Position.Z = 360;

                        }
                    }


                }
                else
                {
                    // Every type but 4 sinks 1 unit per frame while above ground, which also pulls
                    // type 5 down during its jump.
                    if ((Enemies[i].Type != 4 ) && (Enemies[i].Position.Y > 0))
                    {
                        Enemies[i].Position.Y -= 1;
                    }

                    
                    if ((Enemies[i].Type == 1) || (Enemies[i].Type == 3))
                    {
                        Enemies[i].Rotation.Y += 0.3f;
                    }
                    if (Enemies[i].Type == 4)
                    {
                        Enemies[i].Rotation.Y += 0.09f;
                    }
                    else if (Enemies[i].Type == 2)
                    {
                        Enemies[i].Rotation.Y += 0.09f;
                        Enemies[i].Rotation.X += 0.09f;
                    }
                    else if (Enemies[i].Type == 5)
                    {
                        Enemies[i].Rotation.Y += 0.3f;

                        // Jump: rise by JumpSpeed, which drops 0.1 per frame from 3, about 30
                        // frames up; then fall faster each frame until back on the ground, where
                        // the jump restarts at 3.
                        if (Enemies[i].CanJump == true)
                        {
                            Enemies[i].Position.Y += Enemies[i].JumpSpeed;
                            Enemies[i].JumpSpeed -= 0.1f;

                            if (Enemies[i].JumpSpeed <= 0)
                            {
                                Enemies[i].CanJump = false;
                            }
                        }
                        else if (Enemies[i].Position.Y > 0)
                        {
                            Enemies[i].Position.Y -= Enemies[i].JumpSpeed;
                            Enemies[i].JumpSpeed += 0.1f;
                        }
                        

                        else
                        {
                            Enemies[i].CanJump = true;
                            Enemies[i].JumpSpeed = 3;
                        }
                        
                    }


                    // The teddy bomb lures every live enemy while it exists, even before it lands.
                    if (TeddyBomb.Alive == false)
                    {
                        if (Enemies[i].Position.X > Player.Position.X)
                        {
                            Enemies[i].Position.X -= Enemies[i].Speed;
                        }
                        if (Enemies[i].Position.X < Player.Position.X)
                        {
                            Enemies[i].Position.X += Enemies[i].Speed;
                        }
                        if (Enemies[i].Position.Z < Player.Position.Z)
                        {
                            Enemies[i].Position.Z += Enemies[i].Speed;
                        }
                        if (Enemies[i].Position.Z > Player.Position.Z)
                        {
                            Enemies[i].Position.Z -= Enemies[i].Speed;
                        }
                    }
                    else
                    {
                        if (Enemies[i].Position.X > TeddyBomb.Position.X)
                        {
                            Enemies[i].Position.X -= Enemies[i].Speed;
                        }
                        if (Enemies[i].Position.X < TeddyBomb.Position.X)
                        {
                            Enemies[i].Position.X += Enemies[i].Speed;
                        }
                        if (Enemies[i].Position.Z < TeddyBomb.Position.Z)
                        {
                            Enemies[i].Position.Z += Enemies[i].Speed;
                        }
                        if (Enemies[i].Position.Z > TeddyBomb.Position.Z)
                        {
                            Enemies[i].Position.Z -= Enemies[i].Speed;
                        }
                    }


                    if ((OtherCollisions(Enemies[i],Cutter)==true) && (Cutter.Alive==true))
                    {
                        Enemies[i].Alive = false;
                        if (SoundOn == true)
                        {
                            SoundBank.PlayCue("EnemyDie");
                        }
                        Enemies[i].ReSpawnTimer = 300;
                        Explosions[i].Alive = true;
                        Explosions[i].Scale = 0.1f;
                        Explosions[i].Position = Enemies[i].Position;
                        Kills++;
                        KillsRequired++;
                        Score += 10;
                    }

                    // Slot i doubles as a boss missile index below 10, so this cutter check covers
                    // BossMissiles 1 to 9.
                    if (i < 10)
                    {
                        if ((GameMode == 5) && (Cutter.Alive == true) && (BossMissiles[i].Alive == true))
                        {
                            if (OtherCollisions(BossMissiles[i], Cutter) == true)
                            {
                                BossMissiles[i].Alive = false;
                                if (SoundOn == true)
                                {
                                    SoundBank.PlayCue("EnemyDie");
                                }
                                Explosions[i].Alive = true;
                                Explosions[i].Scale = 0.1f;
                                Explosions[i].Position = BossMissiles[i].Position;
                                Kills++;
                                Score += 10;
                            }
                        }
                    }
                }
                
                




            }
        }

        /// <summary>
        /// Turns accumulated milliseconds into the play clock and the mode rules, then handles
        /// level-ups. In mode 2 the countdown ticks each second and ends the game at 0:00; in mode
        /// 4 the player loses 1 health each second.
        /// </summary>
        void UpdateTime()
        {
            if (Milliseconds >= 1000)
            {
                Milliseconds = 0;
                Seconds++;
                if (Seconds == 60)
                {
                    Seconds = 0;
                    Minutes++;
                }

                if (GameMode == 2)
                {
                    // Borrow from minutes when seconds pass below zero: 4:00 becomes 3:59.
                    Seconds2--;
                    if (Seconds2 == -1)
                    {
                        Minutes2--;
                        Seconds2 = 59;
                    }
                }else if (GameMode ==4)
                {
                    Player.Health--;
                }
            }

            if ((GameMode == 2) && (Minutes2 == 0) && (Seconds2 == 0))
            {
                currentGameState = GameState.GSResults;
                MusicCue.Stop(AudioStopOptions.Immediate);
                if (SoundOn == true)
                {
                    SoundBank.PlayCue("GameFinish");
                }
            }

            // Levels are earned by kills outside boss mode; the kill count starts over for the
            // next level.
            if ((KillsRequired > LevelTarget) && (GameMode != 5))
            {
                LevelUp++;

                KillsRequired = 0;
            }

            if (LevelUp == 1)
            {
                LevelUp = 0;
                Level++;
                LifeUp++;
                DoRenderLevelUp = true;
                if (SoundOn == true)
                {
                    SoundBank.PlayCue("GameFinish");
                }

               
                // Each level adds EnemiesAmount active slots, up to 100 so indexes stay inside
                // Enemies (101 entries). LevelTarget then follows the new count.
                if (MaxEnemies + EnemiesAmount < 100)
                {
                    MaxEnemies += EnemiesAmount;
                }
                else
                {
                    MaxEnemies = 100;
                }
                LevelTarget = MaxEnemies * Amount;
                // Each level makes pickup tries a little rarer.
                SpawnTime += 5;

                // Reaching 100 slots ends the game with a 100000 bonus; on EXTREME, adding 4 per
                // level, slots go 3, 7, 11 up to 99, and the next level sets 100.
                if (MaxEnemies >= 100)
                {
                    currentGameState = GameState.GSResults;
                    MusicCue.Stop(AudioStopOptions.Immediate);
                    Score += 100000;
                }

                // In trial mode the game ends on reaching level 10.
                if ((Level == 10) && (Guide.IsTrialMode))
                {
                    currentGameState = GameState.GSResults;
                    MusicCue.Stop(AudioStopOptions.Immediate);
                }

                if (Level == 40)
                {
                    BossModeUnlocked = true;
                }
            }
        }

        /// <summary>
        /// Restarts music whenever the current cue has stopped: the title theme in the menu and
        /// options, a random track 1 to 7 in play, or the boss theme in mode 5. Update calls it
        /// every frame, twice in the options state, and it makes a new cue each time it starts one.
        /// </summary>
        void UpdateSound()
        {
            switch (currentGameState)
            {
                case GameState.GSMenu:
                    if (MusicOn == true)
                    {
                        if (MusicCue.IsPlaying == false)
                        {
                            MusicCue = SoundBank.GetCue("TitleTheme");
                            MusicCue.Play();
                        }
                    }
                    break;
                case GameState.GSOptions:
                    if (MusicOn == true)
                    {
                        if (MusicCue.IsPlaying == false)
                        {
                            MusicCue = SoundBank.GetCue("TitleTheme");
                            MusicCue.Play();
                        }
                    }
                    break;
                case GameState.GSPlay:
                    if (MusicOn == true)
                    {
                        if (MusicCue.IsPlaying == false)
                        {

                            

                            if (GameMode != 5)
                            {

                                // A track equal to the last one is not started; the cue is still
                                // stopped, so the next frame rolls again.
                                int track = RandNum.Next(7) + 1;

                                if (track != PrevTrack)
                                {
                                    switch (track)
                                    {
                                        case 1:
                                            MusicCue = SoundBank.GetCue("Track1");
                                            MusicCue.Play();
                                            break;
                                        case 2:
                                            MusicCue = SoundBank.GetCue("Track2");
                                            MusicCue.Play();
                                            break;
                                        case 3:
                                            MusicCue = SoundBank.GetCue("Track3");
                                            MusicCue.Play();
                                            break;
                                        case 4:
                                            MusicCue = SoundBank.GetCue("Track4");
                                            MusicCue.Play();
                                            break;
                                        case 5:
                                            MusicCue = SoundBank.GetCue("Track5");
                                            MusicCue.Play();
                                            break;
                                        case 6:
                                            MusicCue = SoundBank.GetCue("Track6");
                                            MusicCue.Play();
                                            break;
                                        case 7:
                                            MusicCue = SoundBank.GetCue("Track7");
                                            MusicCue.Play();
                                            break;
                                    }
                                }

                                PrevTrack = track;

                            }
                            else
                            {
                                MusicCue = SoundBank.GetCue("FinalBoss");
                                MusicCue.Play();
                            }


                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Options: four items. A cycles game mode 1 to 5 and difficulty NORMAL, HARD, EXTREME, or
        /// toggles sound or music; B returns to the main menu unless boss mode is chosen while
        /// locked, which plays a refusal sound instead.
        /// </summary>
        void OptionsMenuInput()
        {
            switch (PlayerNum)
            {
                case 1:
                    gamePadState = GamePad.GetState(PlayerIndex.One);
                    break;
                case 2:
                    gamePadState = GamePad.GetState(PlayerIndex.Two);
                    break;
                case 3:
                    gamePadState = GamePad.GetState(PlayerIndex.Three);
                    break;
                case 4:
                    gamePadState = GamePad.GetState(PlayerIndex.Four);
                    break;
            }

            if ((gamePadState.DPad.Down == ButtonState.Pressed) || (gamePadState.ThumbSticks.Left.Y < -0.5f))
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (MenuChoice < 4)
                    {
                        MenuChoice++;
                    }
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuSelect");
                    }
                }
            }
            else if ((gamePadState.DPad.Up == ButtonState.Pressed) || (gamePadState.ThumbSticks.Left.Y > 0.5f))
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (MenuChoice > 1)
                    {
                        MenuChoice--;
                    }
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuSelect");
                    }
                }
            }
            else if (gamePadState.Buttons.A == ButtonState.Pressed)
            {
                if (CanPress == true)
                {
                    CanPress = false;
                    if (SoundOn == true)
                    {
                        SoundBank.PlayCue("MenuForward");
                    }
                    switch (MenuChoice)
                    {
                        case 1:
                            // Mode 5 wraps back to 1.
                            if (GameMode + 1 == 6)
                            {
                                GameMode = 1;
                            }
                            else
                            {
                                GameMode++;
                            }
                            if (GameMode == 1)
                            {
                                GameModeString = "DEFAULT";
                            }
                            else if (GameMode == 2)
                            {
                                GameModeString = "AGAINST THE CLOCK";
                            }
                            else if (GameMode == 3)
                            {
                                GameModeString = "SURVIVAL";
                            }
                            else if (GameMode == 4)
                            {
                                GameModeString = "HEALTH DRAIN";
                            }
                            else if (GameMode == 5)
                            {
                                GameModeString = "BOSS BATTLE";
                            }

                            break;
                        case 2:
                            if (Difficulty == "NORMAL")
                            {
                                Difficulty = "HARD";
                            }
                            else if (Difficulty == "HARD")
                            {
                                Difficulty = "EXTREME";
                            }
                            else if (Difficulty == "EXTREME")
                            {
                                Difficulty = "NORMAL";
                            }
                            break;
                        case 3:
                            if (SoundOn == true)
                            {
                                SoundOn = false;
                                SoundString = "OFF";
                            }
                            else
                            {
                                SoundOn = true;
                                SoundString = "ON";
                            }
                            break;
                        case 4:
                            if (MusicOn == true)
                            {
                                MusicOn = false;
                                // Music stops at once when switched off, and UpdateSound won't
                                // start it again while MusicOn is false.
                                MusicCue.Stop(AudioStopOptions.Immediate);
                                MusicString = "OFF";
                            }
                            else
                            {
                                MusicOn = true;
                                MusicString = "ON";
                            }
                            break;
                    }


                }
            }
            else if (gamePadState.Buttons.B == ButtonState.Pressed)
            {
                if (CanPress == true)
                {
                    CanPress = false;

                    if ((GameMode == 5 ) && (BossModeUnlocked == false))
                    {

                        if (SoundOn == true)
                        {
                            SoundBank.PlayCue("EnemyDie");
                        }
                    }
                    else
                    {

                        currentGameState = GameState.GSMenu;
                        MenuChoice = 1;
                        if (SoundOn == true)
                        {
                            SoundBank.PlayCue("MenuBack");
                        }
                    }
                }
            }
            else
            {
                CanPress = true;
            }

            switch (MenuChoice)
            {
                case 1:
                    OptionsMenu = Content.Load<Texture2D>(@"Menus\Options1");
                    break;

                case 2:
                    OptionsMenu = Content.Load<Texture2D>(@"Menus\Options2");
                    break;

                case 3:
                    OptionsMenu = Content.Load<Texture2D>(@"Menus\Options3");
                    break;

                case 4:
                    OptionsMenu = Content.Load<Texture2D>(@"Menus\Options4");
                    break;

            }

        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Dispatches the frame by state. In play the world only advances while not paused and
            // the system Guide isn't open, in the order time, input, missiles, world, enemies,
            // boss, because later steps use flags and positions set earlier in the frame.
            switch (currentGameState)
            {
                case GameState.GSLoad:
                    LoadingScreen();
                    
                    break;
                case GameState.GSIntro:
                    UpdateSplashScreens();
                    break;
                case GameState.GSMenu:
                    MainMenuInput();
                    break;

                case GameState.GSPlay:

                    if ((Paused == false) && (Guide.IsVisible == false))
                    {

                            if (Player.Alive == true)
                            {
                                // Play time only accumulates while unpaused and alive, so pause
                                // and respawn don't count toward the clock or the mode 2
                                // countdown.
                                Milliseconds += (long)gameTime.ElapsedGameTime.TotalMilliseconds;
                                UpdateTime();
                                GamePlayInput();
                                UpdateMissiles();
                                UpdateGame();

                                UpdateEnemies();


                                if (GameMode == 5)
                                {
                                    UpdateBoss();
                                }

                            }
                            else
                            {
                                Respawn();

                            }
                            // The camera is aimed after movement and respawn glides so this
                            // frame's view uses the final positions.
                            UpdateCamera();
                    }
                    else
                    {

                        // Paused or Guide open: only the pause menu reads input, and the world
                        // stays frozen.
                        PauseMenuInput();
                    }
                    
                    break;
                case GameState.GSResults:

                    ResultsInput();
                    break;
                case GameState.GSOptions:
                    UpdateSound();
                    OptionsMenuInput();
                    break;
                case GameState.GSPressStart:
                    PressStart();
                    break;

            }
            // Audio runs every frame in every state; the engine must be updated each frame for
            // cues to keep playing.
            UpdateSound();
            AudioEngine.Update();

            if (QuittingGame == true)
            {
                UnloadContent();
            }

           
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Draws the 3D scene for the state, then a SpriteBatch overlay, then optionally saves
            // the frame.
            GraphicsDevice.Clear(Color.CornflowerBlue);

            // SpriteBatch.Begin changes the depth and blend states, so they are set back at the
            // start of every frame before any 3D drawing.
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            graphics.GraphicsDevice.BlendState = BlendState.AlphaBlend;

            switch (currentGameState)
            {
                case GameState.GSMenu:
                    DrawGameObject(StarBall);
                    break;
                case GameState.GSPressStart:
                    DrawGameObject(StarBall);
                    break;
                case GameState.GSOptions:
                    DrawGameObject(StarBall);
                    break;
                case GameState.GSPlay:

                    DrawGameObject(StarBall);

                    // The terrain draw is bracketed by IsTerrain so only it gets the ArenaColour
                    // ambient light.
                    IsTerrain = true;
                    DrawGameObject(Terrain);

                    IsTerrain = false;

                    if (MotherShip.Alive == true)
                    {
                        DrawGameObject(MotherShip);
                    }

                    if (TimerPickup.Alive == true)
                    {
                        DrawGameObject(TimerPickup);
                    }

                    if (HealthPowerUpLarge.Alive == true)
                    {
                        DrawGameObject(HealthPowerUpLarge);
                    }

                    if (HealthPowerUpSmall.Alive == true)
                    {
                        DrawGameObject(HealthPowerUpSmall);
                    }

                    if (RapidFire.Alive == true)
                    {
                        DrawGameObject(RapidFire);
                    }

                    if (TeddyPickup.Alive == true)
                    {
                        DrawGameObject(TeddyPickup);
                    }

                    if (BossTeddyBomb.Alive == true)
                    {
                        DrawGameObject(BossTeddyBomb);
                    }

                    if (SonarPickup.Alive == true)
                    {
                        DrawGameObject(SonarPickup);
                    }

                    if (RocketPickup.Alive == true)
                    {
                        DrawGameObject(RocketPickup);
                    }

                    if (ShieldPickup.Alive == true)
                    {
                        DrawGameObject(ShieldPickup);
                    }

                    if (TeddyBomb.Alive == true)
                    {
                        DrawGameObject(TeddyBomb);
                    }

                    if (Cutter.Alive == true)
                    {
                        DrawGameObject(Cutter);
                    }

                    if (BossCutter.Alive == true)
                    {
                        DrawGameObject(BossCutter);
                    }
                    if (SonarBomb.Alive == true)
                    {
                        DrawGameObject(SonarBomb);
                    }

                    if (Player.Alive == true)
                    {
                        DrawGameObject(Player);
                    }

                    // The shield bubble is drawn whenever Invincible is set, whatever its own
                    // Alive flag says.
                    if (Invincible == true)
                    {
                        DrawGameObject(Bubble);
                    }

                    if (BossBubble.Alive == true)
                    {
                        DrawGameObject(BossBubble);
                    }
                    



                    for (int c = 1; c < MaxEnemies; c++)
                    {
                        if (Enemies[c].Alive == true)
                        {
                            DrawGameObject(Enemies[c]);

                        }
                    }
                    // One loop draws all 101 explosions and, for its first 10 indexes, the boss
                    // missiles.
                    for (int c = 0; c < 101; c++)
                    {
                        if (Explosions[c].Alive == true)
                        {
                            DrawGameObject(Explosions[c]);

                        }

                        if (c < 10)
                        {

                            if (BossMissiles[c].Alive == true)
                            {

                                DrawGameObject(BossMissiles[c]);
                            }
                        }
                    }

                    foreach (GameObject aMissile in Missiles)
                    {
                        if (aMissile.Alive == true)
                        {
                            DrawGameObject(aMissile);
                        }
                    }


                    break;
            }

           
            spriteBatch.Begin();

            switch (currentGameState) 
            {
                case GameState.GSIntro:
                    spriteBatch.Draw(SplashScreen, Vector2.Zero, Color.White);
                    break;

                case GameState.GSMenu:
                    spriteBatch.Draw(MainMenu, Vector2.Zero, Color.White);

                    if (Guide.IsTrialMode)
                    {
                        spriteBatch.DrawString(Font, "TRIAL MODE. The Game will end at Level 10.", new Vector2(600, 200), Color.White);
                    }

                    if (ShowHelp == true)
                    {
                        spriteBatch.Draw(HelpScreen, Vector2.Zero, Color.White);
                    }

                    break;
                case GameState.GSPlay:

                    // Health bar: a full-width black copy as the background, then the white bar
                    // cropped to Health * 5 pixels, so 100 health shows 500 pixels and 40 shows
                    // 200.
                    spriteBatch.Draw(HealthBar, new Vector2(197,640), null, Color.Black);
                    spriteBatch.Draw(HealthBar, new Vector2(197,640), new Rectangle(0, 0, Player.Health * 5, HealthBar.Height), Color.White);
                    

                    if(GameMode == 5)
                    {
                        spriteBatch.Draw(BossHealthBar, new Vector2(197, 597), null, Color.Black);
                        // Boss bar: Health / 2 pixels wide, 500 at the boss's full 1000.
                        spriteBatch.Draw(BossHealthBar, new Vector2(197, 597), new Rectangle(0, 0, MotherShip.Health / 2, BossHealthBar.Height), Color.White);
                    }

                    
                    spriteBatch.Draw(HUD, Vector2.Zero, Color.White);

                    //Lives
                    spriteBatch.DrawString(Font2, Lives.ToString(), new Vector2(50, 550), Color.White);

                    //Level
                    spriteBatch.DrawString(Font, Level.ToString(), new Vector2(1140, 84), Color.White);

                    //Score
                    spriteBatch.DrawString(Font, Score.ToString(), new Vector2(210, 42), Color.White);

                    //Kills
                    spriteBatch.DrawString(Font, Kills.ToString(), new Vector2(210, 92), Color.White);

                    //Cutters
                    spriteBatch.DrawString(Font, Cutters.ToString(), new Vector2(1130, 565), Color.White);

                    //Teddies
                    spriteBatch.DrawString(Font, Teddies.ToString(), new Vector2(1130, 515), Color.White);

                    //Sonar Bombs
                    spriteBatch.DrawString(Font, SonarBombs.ToString(), new Vector2(1130, 465), Color.White);

                    //Ammo
                    if (RapidFireAmmo != 0)
                    {
                        spriteBatch.DrawString(Font, RapidFireAmmo.ToString(), new Vector2(1108, 615), Color.White);
                    }

                    //Time
                    switch (GameMode)
                    {
                        case 1:

                            if (Seconds <10)
                            {
                                spriteBatch.DrawString(Font, Minutes.ToString() + ":0" + Seconds.ToString(), new Vector2(1130, 35), Color.White);
                            }
                            else
                            {
                                spriteBatch.DrawString(Font, Minutes.ToString() + ":" + Seconds.ToString(), new Vector2(1130, 35), Color.White);
                            }

                            break;
                        case 2:
                            if (Seconds2 < 10)
                            {
                                spriteBatch.DrawString(Font, Minutes2.ToString() + ":0" + Seconds2.ToString(), new Vector2(1130, 35), Color.White);
                            }
                            else
                            {
                                spriteBatch.DrawString(Font, Minutes2.ToString() + ":" + Seconds2.ToString(), new Vector2(1130, 35), Color.White);
                            }    
                            break;
                        case 3:
                            if (Seconds < 10)
                            {
                                spriteBatch.DrawString(Font, Minutes.ToString() + ":0" + Seconds.ToString(), new Vector2(1130, 35), Color.White);
                            }
                            else
                            {
                                spriteBatch.DrawString(Font, Minutes.ToString() + ":" + Seconds.ToString(), new Vector2(1130, 35), Color.White);
                            }           
                            break;
                        case 4:
                            if (Seconds < 10)
                            {
                                spriteBatch.DrawString(Font, Minutes.ToString() + ":0" + Seconds.ToString(), new Vector2(1130, 35), Color.White);
                            }
                            else
                            {
                                spriteBatch.DrawString(Font, Minutes.ToString() + ":" + Seconds.ToString(), new Vector2(1130, 35), Color.White);
                            }           
                            break;
                        case 5:
                            if (Seconds < 10)
                            {
                                spriteBatch.DrawString(Font, Minutes.ToString() + ":0" + Seconds.ToString(), new Vector2(1130, 35), Color.White);
                            }
                            else
                            {
                                spriteBatch.DrawString(Font, Minutes.ToString() + ":" + Seconds.ToString(), new Vector2(1130, 35), Color.White);
                            }
                            break;
                    }

                    spriteBatch.Draw(Pulse, new Vector2(PulsePosX,0), Color.White);

                    if (DoRenderLevelUp == true)
                    {
                        spriteBatch.Draw(LevelUpImage, new Vector2(LevelUpX, LevelUpY), Color.White);
                    }

                    if (DoRenderLifeUp == true)
                    {
                        // The life-up image is scaled by Scale about its own centre, over the
                        // lives counter.
                        spriteBatch.Draw(LifeUpImage, new Vector2(55, 550), null, Color.White, 0, new Vector2(LifeUpImage.Width / 2, LifeUpImage.Height / 2), Scale, SpriteEffects.None, 1);
                    }

                    

                    // The pause menu is drawn last so it covers the HUD.
                    if (Paused == true)
                    {
                        spriteBatch.Draw(PauseMenu, Vector2.Zero, Color.White);
                    }
                    break;
                case GameState.GSResults:
                    spriteBatch.Draw(ResultsMenu, Vector2.Zero, Color.White);

                    if (Seconds < 10)
                    {
                        // The results lines use long runs of spaces to line the values up in one
                        // column.
                        spriteBatch.DrawString(Font, "TOTAL TIME:                                                             " + Minutes.ToString() + ":0" + Seconds.ToString(), new Vector2(210, 260), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(Font, "TOTAL TIME:                                                             " + Minutes.ToString() + ":" + Seconds.ToString(), new Vector2(210, 260), Color.White);
                    }

                    //Level
                    spriteBatch.DrawString(Font, "LEVEL REACHED:                                                     " + Level.ToString(), new Vector2(210, 300), Color.White);

                    //Score
                    spriteBatch.DrawString(Font, "SCORE:                                                                   " + Score.ToString(), new Vector2(210, 340), Color.White);

                    //Kills
                    spriteBatch.DrawString(Font, "ENEMIES DESTROYED:                                          " + Kills.ToString(), new Vector2(210, 380), Color.White);

                    //Difficulty
                    spriteBatch.DrawString(Font, "DIFFICULTY:                                                            " + Difficulty, new Vector2(210, 420), Color.White);

                    spriteBatch.DrawString(Font, "GAME MODE: " + GameModeString, new Vector2(700, 500), Color.White);

                    if (BossDefeated == true)
                    {
                        spriteBatch.DrawString(Font, "BOSS DEFEATED!", new Vector2(700, 600), Color.White);
                    }

                    break;
                


                case GameState.GSOptions:
                    spriteBatch.Draw(OptionsMenu, Vector2.Zero, Color.White);


                    spriteBatch.DrawString(Font, GameModeString, new Vector2(900, 300), Color.White);

                    spriteBatch.DrawString(Font, Difficulty, new Vector2(900, 380), Color.White);

                    spriteBatch.DrawString(Font, SoundString, new Vector2(900, 460), Color.White);

                    spriteBatch.DrawString(Font, MusicString, new Vector2(900, 540), Color.White);

                    // Warns that boss mode is locked while it is the selected mode.
                    if ((BossModeUnlocked == false) && (GameMode == 5))
                    {
                        spriteBatch.DrawString(Font, BossString, new Vector2(400, 620), Color.White);
                    }

                    break;
                case GameState.GSPressStart:
                    spriteBatch.Draw(PressStartScreen, Vector2.Zero, Color.White);
                    break;
                
            }

            spriteBatch.End();

            // While the switch is on, each drawn frame is saved as a numbered PNG in the folder
            // the game runs in.
            if (TakeScreenShot == true)
            {
                using (Texture2D Shot = new Texture2D(GraphicsDevice, GraphicsDevice.PresentationParameters.BackBufferWidth, GraphicsDevice.PresentationParameters.BackBufferHeight))
                using (System.IO.Stream File = System.IO.File.Create("ScreenShot" + ScreenCount.ToString() + ".png"))
                {
                    // The back buffer can't be saved directly, so its pixels are copied into a
                    // texture of the same size first.
                    Color[] Frame = new Color[Shot.Width * Shot.Height];
                    GraphicsDevice.GetBackBufferData(Frame);
                    Shot.SetData(Frame);
                    Shot.SaveAsPng(File, Shot.Width, Shot.Height);
                }
                ScreenCount++;
            }

            base.Draw(gameTime);
        }


        /// <summary>
        /// Draws every mesh of an object's model with its transform. The world matrix applies
        /// rotation (yaw Y, pitch X, roll Z) first, then uniform scale, then translation. Objects
        /// loaded from the same asset share effects through the content cache, so World, View and
        /// Projection are set right before each mesh.Draw; every effect must be a BasicEffect or
        /// the cast throws.
        /// </summary>
        private void DrawGameObject(GameObject gameobject)
        {
            foreach (ModelMesh mesh in gameobject.Model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    BasicEffect basEF;
                    basEF = (BasicEffect)effect;
                    // Default lighting is switched on at every draw; the terrain ambient colour is
                    // set after it because EnableDefaultLighting resets the ambient light.
                    basEF.EnableDefaultLighting();
                    basEF.PreferPerPixelLighting = true;

                    basEF.World = Matrix.CreateFromYawPitchRoll(gameobject.Rotation.Y, gameobject.Rotation.X, gameobject.Rotation.Z )* Matrix.CreateScale(gameobject.Scale) * Matrix.CreateTranslation(gameobject.Position);

                    if (IsTerrain == true)
                    {
                        basEF.AmbientLightColor = ArenaColour;
                    }

                    basEF.Projection = CameraProjectionMatrix;
                    basEF.View = CameraViewMatrix;
                }
                mesh.Draw();
            }
        }
        
    }
}
