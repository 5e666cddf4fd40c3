/*
 * Runs an XNA-style 3D game with a built-in level editor, keeping nearly all world, robot,
 * scenery, audio and display state in public static fields that the other game classes read and
 * write. Update drives a byte-valued mode state machine: values below 40 cover the splash, title
 * and loading stages, 81 to 100 the menus, and values above 100 the running game. Within the game,
 * modes 101 to 107 trigger one-off level load, save, reset and scenery shrink or expand jobs
 * before the per-frame AI, gun, lighting and editor steps. Draw follows the same mode values,
 * rendering opaque geometry first, then depth-read alpha-blended passes, then the gun, info bar
 * and 2D overlays. LoadContent fetches only the splash and title assets, and LoadRest fetches the
 * rest once Update sees mode 3. The draw methods reuse the shared mesh and effect fields and reset
 * most BasicEffect properties they rely on, because effect state persists on each model and
 * several methods draw through the same model.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace Androids
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Update and Draw both branch on this value: 0 is the splash, 2 the "PRESS START" screen,
        /// 3 to 39 the loading and intro steps passed to Save.DoIntroModes, 81 to 100 the menus,
        /// and anything above 100 the running game. Within the game, 101 to 107 each start a
        /// one-off job in Update. Draw can drop it back to 2 when sign-in is lost. Being a byte,
        /// every value must stay within 0 to 255.
        /// </summary>
        public static byte mode = 0;
        /// <summary>
        /// When true, LoadRest loads the "sc3" robot model instead of "sc1", mode 101 loads the
        /// level from the player container rather than the title container, and Draw skips the
        /// signed-in check that otherwise sends the game back to mode 2.
        /// </summary>
        public static bool isWindows = false;
        public static GraphicsDeviceManager graphics;
        public static SpriteBatch spriteBatch;
        
        
        
        /// <summary>
        /// 400 by 50 by 400 signed bytes, eight million elements (about 8 MB), allocated as soon as
        /// the class's static fields are initialised, before any level is loaded.
        /// </summary>
        public static sbyte[,,] gameGrid = new sbyte[400, 50, 400];

        /// <summary>
        /// Inclusive upper bound for DrawDebris, which visits indices 0 to 200, so the Gun debris
        /// arrays must hold at least 201 entries.
        /// </summary>
        public static byte debrisNum = 200;
        /// <summary>
        /// Inclusive upper bound for DrawBulletHoles, which visits indices 0 to 100, so the Gun
        /// bullet hole and Lighting BH arrays need at least 101 entries.
        /// </summary>
        public static byte bulletHoleNum = 100;
        /// <summary>
        /// Robot slots are 1-based: per-robot arrays are sized robots + 1 and every robot loop here
        /// runs from 1 to robots, leaving index 0 unused.
        /// </summary>
        public static byte robots = 6;
        /// <summary>
        /// Each robot owns part slots 0 to 29. The draw code here uses parts 0 to 21, with part 3
        /// drawn separately as the chest panel and parts 9 and 13 giving the anchor positions of
        /// the right and left guns.
        /// </summary>
        public static byte botsPerRobot = 29;
        /// <summary>
        /// Per-part tables indexed [robot, part]. DrawTheBots builds each part's world matrix from
        /// the scale, rotation and position entries and its colours from the diffuse and emissive
        /// entries.
        /// </summary>
        public static Vector3[,] botModelScale = new Vector3[robots + 1, botsPerRobot + 1];
        public static Vector3[,] botModelPosition = new Vector3[robots + 1, botsPerRobot + 1];
        public static Vector3[,] botModelSpeed = new Vector3[robots + 1, botsPerRobot + 1];
        public static Vector3[,] botModelDiffuseColour = new Vector3[robots + 1, botsPerRobot + 1];
        public static Vector3[,] botModelEmissiveColour = new Vector3[robots + 1, botsPerRobot + 1];
        public static float[,] botModelRotationX = new float[robots + 1, botsPerRobot + 1];
        /// <summary>
        /// DrawTheBots overwrites this for every drawn part from index 2 up, each frame, with the
        /// robot's head angle (parts 2 to 13) or feet angle (14 and above), in radians.
        /// </summary>
        public static float[,] botModelRotationY = new float[robots + 1, botsPerRobot + 1];
        public static float[,] botModelRotationZ = new float[robots + 1, botsPerRobot + 1];
        /// <summary>
        /// Parts flagged false are skipped by DrawTheBots; the flag for part 3 also decides whether
        /// the chest panel is drawn in DrawTheChestPanelsAndGrenades.
        /// </summary>
        public static bool[,] botObjectUsed = new bool[robots + 1, botsPerRobot + 1];
        public static Vector3[] robotPosition = new Vector3[robots + 1];
        /// <summary>
        /// World position of each robot's red scanner strip, drawn at the end of DrawTheBots; the
        /// editor preview sets robot 1's to 8.5 units along negative Z from part 1.
        /// </summary>
        public static Vector3[] eyeScannerPosition = new Vector3[robots + 1];

        /// <summary>
        /// One mesh shared by every robot part and every eye scanner; parts differ only in scale,
        /// rotation, position and colours set per draw.
        /// </summary>
        public static Model botModel;
        /// <summary>
        /// Shared by the robot chest panels, the grenades and the bullets, so those draw methods
        /// each reset texture, fog and colours before drawing.
        /// </summary>
        private static Model chestModel;
       
       

        /// <summary>
        /// Scenery arrays are sized numSceneryObjects + 1, so object indices run from 1 to 350. Slots 1 to 9
        /// hold editor objects and the player gun, and level scenery starts at index 10.
        /// </summary>
        public static short numSceneryObjects = 350;
        /// <summary>
        /// Number of LARA bot slots DrawLARA visits (0 to 99), so the LARA arrays must hold at
        /// least 100 entries.
        /// </summary>
        public static byte numLaraBots = 100;
        /// <summary>
        /// Slots 1 to 9 hold editor objects and the gun and are filled once by LoadRest; slots 10
        /// to 30 hold level models and are reloaded by the mode 103 reset. Slot 5 also serves as
        /// the cube for waypoints, transparent objects, indicators and LARA bots.
        /// </summary>
        public static Model[] sceneryModel = new Model[31];
        /// <summary>
        /// Asset number behind each model slot. Every drawing loop skips a slot whose value is 0 or
        /// less; for slots 10 to 30 the reset loads "Models\&lt;n&gt;" from each positive value,
        /// while for slots 1 to 8 the value only acts as a drawing flag.
        /// </summary>
        public static int[] loadModelnum = new int[31];
        public static Vector3[] sceneryObjectScale = new Vector3[numSceneryObjects + 1];
        public static Vector3[] sceneryObjectPosition = new Vector3[numSceneryObjects + 1];
        /// <summary>
        /// Diffuse colour per object; slot 9 tints the player gun and cyclone barrels, and glass
        /// shards copy the colour of the pane they are linked to.
        /// </summary>
        public static Vector3[] sceneryObjectcolour = new Vector3[numSceneryObjects + 1];
        public static float[] sceneryObjectRotationY = new float[numSceneryObjects + 1];
        public static bool[] sceneryObjectUsed = new bool[numSceneryObjects + 1];
        /// <summary>
        /// Which sceneryModel slot each object is drawn with. Drawing loops take the model
        /// outermost and the matching objects inside, so one effect setup serves all objects that
        /// share a model.
        /// </summary>
        public static byte[] sceneryModelNum = new byte[numSceneryObjects + 1];
        /// <summary>
        /// 0 draws the object untextured; any other value is an index into textureLibrary, which
        /// holds slots 1 to 50.
        /// </summary>
        public static byte[] sceneryTextureNum = new byte[numSceneryObjects + 1];
        /// <summary>
        /// DrawTheScenery draws an object only when this exceeds 0.99; the transparent, glass and
        /// shard passes feed the value straight into BasicEffect.Alpha.
        /// </summary>
        public static float[] sceneryAlpha = new float[numSceneryObjects + 1];
        public static byte[] sceneryObjectType = new byte[numSceneryObjects + 1];
        public static byte[] sceneryAdditionalData = new byte[numSceneryObjects + 1];
        public static float[] scenerySpecularPower = new float[numSceneryObjects + 1];
        /// <summary>
        /// Object numbers drawn by DrawTheTransparentObjects2, read from index 1 up to
        /// LevelEditor.maxNumTransObjects in the order stored.
        /// </summary>
        public static short[] renderListTrans = new short[numSceneryObjects + 1];
        


        //Menu
        public static int xCentre;
        /// <summary>
        /// Half the viewport height, set in Initialize; 360 at the 1280 by 720 back buffer.
        /// </summary>
        public static int yCentre;
        public static float camx = 1995;
        /// <summary>
        /// Initialize copies this starting height into Camera.camy2.
        /// </summary>
        public static float camy = 100;
        public static float camz = 1800;
        public static byte udlr = 0;
        public static float letterscale = 0;
        public static float letterscaleangle = 0;
        public static float alpha;
        

        public static bool musicplaying= true;

        public static float controlVolume = 0.5f;
        public static float destVolume = 0.5f;

        //Game DEBUG
        public static string[] outputStack = new string[11];
        public static bool gameSave = false;
        public static bool tempBypass = true;
      
        
        
        public static Model debris;
        private static Model bulletSmoke;
        private static Model glassPane;
        private static Model shardModel;
        private static Model cycloneBarrels;
        private static Model roboGun;
        private static Model skySphere;
        private static Model[] itemModel = new Model[15];
        public static Model[] gunModel = new Model[6];
        public static Model[] infoModels = new Model[7];
        public static Model[] numbers3D = new Model[10];
        public static Vector3[] infoModelPosition = new Vector3[7];
        public static Vector3[] infoModelColour= new Vector3[7];
        public static Vector3[] infoModelScale = new Vector3[7];

        /// <summary>
        /// While the player is dead or dying, Update adds this many degrees to the gun's X rotation
        /// every update, so the gun keeps tipping over for as long as the value is above zero,
        /// faster as it grows.
        /// </summary>
        public static byte deathCounter = 0;
        /// <summary>
        /// When set, Draw adds the end robot, its chest panel and guns, and switches to the
        /// end-sequence scenery pass, and Update calls LevelModifier.AnimateEndSequence while
        /// unpaused.
        /// </summary>
        public static bool endSequence = false;

        /// <summary>
        /// While set, every Update re-applies the fixed time step chosen from difficulty.
        /// </summary>
        public static bool difficultyChange = false;

        //Sound effects
        public static SoundEffect seldeLixSound;
        public static SoundEffect footstep;
        public static SoundEffect heartbeat;
        public static SoundEffect cycloneMotor;
        public static SoundEffect robotLaser;
        public static SoundEffect robotLaser2;
        public static SoundEffect walkWhirr;
        public static SoundEffect motionWhirr;
        public static SoundEffect jump;
        public static SoundEffect scanner;
        public static SoundEffect doorOpen;
        public static SoundEffect explosion;
        public static SoundEffect bombBleep;
        public static SoundEffect humanoid;
        public static SoundEffect target;
        public static SoundEffect intruder;
        public static SoundEffect die;
        public static SoundEffect killit;
        public static SoundEffect destroy;
        public static SoundEffect malfunction;
        public static SoundEffect repairing;
        public static SoundEffect reboot;
        public static SoundEffect powerUp;
        public static SoundEffect online;
        public static SoundEffect coverMeIwillAttack;
        public static SoundEffect kneelAttack;
        public static SoundEffect iSurrender;
        public static SoundEffect assistAssist;
        public static SoundEffect joinTheAttack;
        public static SoundEffect weObey;
        public static SoundEffect spark;
        public static SoundEffect reload;
        public static SoundEffect reloadReminder;
        public static SoundEffect playerHurtCry;
        public static SoundEffect playerBulletStrike;
        public static SoundEffect dying1;
        public static SoundEffect dying2;
        public static SoundEffect dying3;
        public static SoundEffect doorLock;
        public static SoundEffect doorUnlock;
        public static SoundEffect switchSound;
        public static SoundEffect tubeStart;
        public static SoundEffect glassSmash;
        public static SoundEffect glassHit;
        public static SoundEffect transmatAc;
        public static SoundEffect transmatOn;
        public static SoundEffect comp1;
        public static SoundEffect tmStart;
        public static SoundEffect tmLoop;
        public static SoundEffect destruct;
        public static SoundEffect alarm;
        public static SoundEffect tone;
        public static SoundEffect youhavewon;
        public static SoundEffect debrisSound;
        public static SoundEffect robCrash;

        /// <summary>
        /// Loaded in LoadContent rather than LoadRest, so it is available from the splash screen
        /// onward.
        /// </summary>
        public static Song AndroidTheme;
        
        /// <summary>
        /// Loaded in LoadContent so the splash in mode 0 can draw before the bulk of content
        /// exists.
        /// </summary>
        private static Texture2D SeldeLixScreen;
        private static Texture2D startScreen;
        public static Texture2D backgroundScreen;
        private static Texture2D gridTexture;
        public static Texture2D tempTexture;
        private static Texture2D bulletSmokeTexture;
        private static Texture2D smokeTexture;
        private static Texture2D debrisTexture;
        public static Texture2D help1;
        public static Texture2D help2;
        public static Texture2D help3;
        public static Texture2D controllerImage;

        /// <summary>
        /// Selected index per options row; Initialize sets all three to 1, so the rows start at
        /// MEDIUM, YES and NORMAL.
        /// </summary>
        public static byte[] optionsData = new byte[3];
        /// <summary>
        /// Only index 1 is set true in Initialize; every other level starts locked.
        /// </summary>
        public static bool[] levelUnlocked = new bool[10];
        public static string[,] optionsText = new string[3, 3];
        /// <summary>
        /// Update keeps the 30-per-second step while this is below 2 and switches to 32 per second
        /// at 2 or more, but only on updates where difficultyChange is set.
        /// </summary>
        public static byte difficulty = 1;
        public static byte oldDifficulty = 10;

        /// <summary>
        /// DrawBulletHoles draws index 3 fully emissive, so that texture ignores scene lighting;
        /// indices 0 to 2 take the per-hole lights.
        /// </summary>
        private static Texture2D[] bulletHoleTexture = new Texture2D[4];
        /// <summary>
        /// Index 0 doubles as the grenade flare texture; robot flares pick their index from
        /// RobotAI.robotRank, so every rank must stay within 0 to 4.
        /// </summary>
        private static Texture2D[] gunFlareTexture = new Texture2D[5];
        /// <summary>
        /// Index 0 holds "level 1" and index 7 holds "level 8"; LoadRest fills all eight.
        /// </summary>
        public static Texture2D[] levelImage = new Texture2D[8];
        /// <summary>
        /// Slots 1 to 50 are cleared and refilled from textureLoadNum on each level reset, and slot
        /// 1 is always reloaded with texture 1 even if the level does not use it.
        /// </summary>
        public static Texture2D[] textureLibrary = new Texture2D[51];
        private static Texture2D gunTexture;
        private static Texture2D chestTexture;
        private static Texture2D starsTexture;
        private static Texture2D LARAtexture;
        private static Texture2D shatGlass;
       
        /// <summary>
        /// Texture asset number per library slot; a value of 0 leaves that slot null after a reset.
        /// </summary>
        public static int[] textureLoadNum = new int[51];
       
        /// <summary>
        /// Marks which texture numbers, 0 to 861, the editor may pick; in edit mode LoadTextures
        /// steps past any number whose flag is false. Initialize sets the list of true entries.
        /// </summary>
        public static bool[] textureUsed = new bool[862];
       

        /// <summary>
        /// Draw builds viewMatrix from these two every frame, and DrawTheSky centres the sky on
        /// cameraPosition so it never gets nearer.
        /// </summary>
        public static Vector3 cameraPosition = new Vector3(0f, 50f, -50f);
        public static Vector3 cameraLookAt = Vector3.Zero;

        /// <summary>
        /// Fog start used while the player is alive: Update resets fogDestStart to this every
        /// update unless dead or dying, and fogStart then eases toward fogDestStart.
        /// </summary>
        public static short fogStartOrigin = 600;
        public static short fogDestStart = fogStartOrigin;
        public static short fogStart = fogStartOrigin;
        /// <summary>
        /// Far fog distance handed to every fogged effect; Update changes it only while dead or
        /// dying, where it tracks fogStart + 200.
        /// </summary>
        public static short fogEnd = 800;

        public static short drawDistance = 4000;
        public static short projectionDrawDistance = 4000;

        /// <summary>
        /// When false, every draw method that supports fog turns BasicEffect fog off instead of
        /// applying fogStart, fogEnd and fogColour.
        /// </summary>
        public static bool fogEnabled = true;
        public static Vector3 fogColour = new Vector3(1f);      //Current fog colour
        public static Vector3 fogDestColour = new Vector3(1f);  //Colour currently being faded to for fog 
        public static Vector3 fogOriginColour = new Vector3(1f);//Ie. colour to fade to normally

        /// <summary>
        /// Gates Camera.CameraClipping1 and CameraClipping2, which Update runs on the updates where
        /// currentBot is 3 and 4.
        /// </summary>
        public static bool clippingEnabled = true;
        public static short clipDistance = 2400;

        /// <summary>
        /// When true in play mode, scenery and bullet hole lighting are recomputed that update even
        /// if currentBot is not 6.
        /// </summary>
        public static bool lightChange = false;

        /// <summary>
        /// Chains an object to the next index in DrawTheScenery: when set on object i, object i + 1
        /// is drawn straight after with i's texture, colour, ambient, scale and rotation but its
        /// own lights and position, and the outer loop skips past it.
        /// </summary>
        public static bool[] objectRepeatDraw = new bool[numSceneryObjects+1];

        /// <summary>
        /// Multiplied into the world scale of scenery, robots, guns, glass and the player gun
        /// whenever playMode is false. It starts at 0, so until another class sets it those
        /// editor-mode draws have zero size.
        /// </summary>
        public static float sceneryOverallScale = 0f;

        /// <summary>
        /// When true, DrawTheSky runs first in the 3D pass, before any robot or scenery.
        /// </summary>
        public static bool skyEnabled = false;

        public static bool loopExitBool = false;

        /// <summary>
        /// Splash timer advanced once per Draw in mode 0; although a byte, it cannot wrap because
        /// mode leaves 0 when the count passes 230.
        /// </summary>
        private static byte startCounter = 0;

        public static bool playerDying = false;
        public static bool playerDead = false;
        /// <summary>
        /// Update checks this combined flag rather than the two separate ones: it picks
        /// DeadResponse over Response, stops the fog reset, skips the heartbeat and narrows fogEnd.
        /// </summary>
        public static bool playerDeadOrDying = false;
        public static bool gravityEnabled = true;

        /// <summary>
        /// Counts down by one per update; the device save fires on the update where it reaches 1.
        /// Set to 60, the save runs on the 59th update; set to 2 it runs on the next one; set to 1
        /// it drops straight to 0 and no save happens.
        /// </summary>
        public static byte gameDataSaveCountdownTimer = 0;

        public static SpriteFont fontB;
        /// <summary>
        /// Used for the grenade flare shapes and the LARA bot size jitter; robot flares draw from
        /// RobotAI.rand instead.
        /// </summary>
        private static Random rand = new Random();
        public static float aspectRatio;
        /// <summary>
        /// Built once in Initialize from Camera.zoom degrees, the viewport aspect ratio, a near
        /// plane of 1 and a far plane of 1000.
        /// </summary>
        public static Matrix projectionMatrix;
        public static Matrix viewMatrix;
        /// <summary>
        /// Holds the scale and rotation part of a scenery world matrix so the position can be added
        /// per object, including for chained repeat draws.
        /// </summary>
        private static Matrix drawMatrix;

        public static bool displayLoading = false;
        public static bool displayLevelImage = false;
        public static bool displayYouAreDead = false;
        public static bool displayTheEnd = false;
        public static bool displayAtoContinue = false;
        public static bool displayTrialMode = false;
     
        /// <summary>
        /// Angle in degrees, advanced by 4 per drawn frame on the title and loading screens and
        /// wrapped back below 360.
        /// </summary>
        public static short overlaySine = 0;
        private static float overlayAlpha;

        //draw stuff
        private static ModelMesh mesh;
        private static BasicEffect effect;
        
        
        /// <summary>
        /// True while the game simulation runs. When false, draws multiply in sceneryOverallScale
        /// and Update skips the AI, gun, switch, smoke and per-frame lighting steps.
        /// </summary>
        public static bool playMode = false;

        
        
        

        /// <summary>
        /// Indexed 1 to 5 to line up with gunModel; LoadRest leaves index 0 empty.
        /// </summary>
        public static SoundEffect[] gunSound = new SoundEffect[6];

        /// <summary>
        /// Eleven slots, but LoadRest fills only indices 0 to 5.
        /// </summary>
        public static SoundEffect[] rico = new SoundEffect[11];

        public static SoundEffect[] shutdown = new SoundEffect[5];

        /// <summary>
        /// All eleven slots are filled by LoadRest from the LARA Audio folder.
        /// </summary>
        public static SoundEffect[] LARAspeak = new SoundEffect[11];

        public static SoundEffect[] roboSqueal = new SoundEffect[5];
        /// <summary>
        /// Configured in Initialize and used by Draw for the smoke, gun flare and bullet smoke
        /// passes.
        /// </summary>
        private BlendState smokeAndFlareBlend = new BlendState();
        
        /// <summary>
        /// Creates the graphics device manager, asks for a 1280 by 720 multisampled back buffer and
        /// fixes the update rate. Because the device is created here by ApplyChanges, Initialize
        /// can read its viewport.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferMultiSampling = true;
            // MonoGame asks for 32 samples, more than drivers offer, so 4 are asked for. The
            // handler has to be in place before ApplyChanges creates the device.
            graphics.PreparingDeviceSettings += (sender, e) =>
                e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;

            graphics.ApplyChanges();
            // Registers the gamer services component needed by the Guide property set below and by
            // sign-in checks.
            Components.Add(new GamerServicesComponent(this));
            Content.RootDirectory = "Content";
            

            // 333333 ticks of 100 ns is 33.3333 ms, so Update is called about 30 times per second;
            // Update can switch to 312500 ticks (31.25 ms, 32 per second) at higher difficulty.
            this.IsFixedTimeStep = true;
            this.TargetElapsedTime = new System.TimeSpan(333333);

            // Keeps the simulated trial off, so the Guide reports the real licence state.
            Guide.SimulateTrialMode = false;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {

            //This blend state used to apply alpha values with transparent textures
            smokeAndFlareBlend.ColorSourceBlend = Blend.SourceColor;
            // With source factor SourceColor and destination factor InverseSourceColor, each
            // channel ends as src·src + dst·(1 − src): a black texel leaves the background
            // unchanged and a white one replaces it, so dark parts of smoke and flare textures act
            // as see-through. Alpha uses ordinary source-alpha blending.
            smokeAndFlareBlend.ColorDestinationBlend = Blend.InverseSourceColor;
            smokeAndFlareBlend.ColorBlendFunction = BlendFunction.Add;
            smokeAndFlareBlend.AlphaSourceBlend = Blend.SourceAlpha;
            smokeAndFlareBlend.AlphaDestinationBlend = Blend.InverseSourceAlpha;
            smokeAndFlareBlend.AlphaBlendFunction = BlendFunction.Add;
            

            // Fills the list of texture numbers the editor can cycle through; any index left false
            // is skipped by LoadTextures in edit mode, so adding a texture for editor use means
            // adding its number here.
            textureUsed[0] = true;
            textureUsed[1] = true;
            textureUsed[11] = true;
            textureUsed[12] = true;
            textureUsed[13] = true;
            textureUsed[14] = true;
            textureUsed[15] = true;
            textureUsed[16] = true;
            textureUsed[17] = true;
            textureUsed[113] = true;
            textureUsed[114] = true;
            textureUsed[126] = true;
            textureUsed[190] = true;
            textureUsed[191] = true;
            textureUsed[193] = true;
            textureUsed[195] = true;
            textureUsed[196] = true;
            textureUsed[206] = true;
            textureUsed[207] = true;
            textureUsed[208] = true;
            textureUsed[215] = true;
            textureUsed[219] = true;
            textureUsed[221] = true;
            textureUsed[223] = true;
            textureUsed[226] = true;
            textureUsed[23] = true;
            textureUsed[24] = true;
            textureUsed[25] = true;
            textureUsed[26] = true;
            textureUsed[27] = true;
            textureUsed[28] = true;
            textureUsed[29] = true;
            textureUsed[295] = true;
            textureUsed[30] = true;
            textureUsed[36] = true;
            textureUsed[39] = true;
            textureUsed[4] = true;
            textureUsed[47] = true;
            textureUsed[53] = true;
            textureUsed[548] = true;
            textureUsed[549] = true;
            textureUsed[554] = true;
            textureUsed[555] = true;
            textureUsed[558] = true;
            textureUsed[559] = true;
            textureUsed[56] = true;
            textureUsed[562] = true;
            textureUsed[566] = true;
            textureUsed[567] = true;
            textureUsed[570] = true;
            textureUsed[573] = true;
            textureUsed[574] = true;
            textureUsed[580] = true;
            textureUsed[596] = true;
            textureUsed[597] = true;
            textureUsed[60] = true;
            textureUsed[600] = true;
            textureUsed[601] = true;
            textureUsed[604] = true;
            textureUsed[609] = true;
            textureUsed[610] = true;
            textureUsed[614] = true;
            textureUsed[616] = true;
            textureUsed[626] = true;
            textureUsed[628] = true;
            textureUsed[629] = true;
            textureUsed[63] = true;
            textureUsed[637] = true;
            textureUsed[638] = true;
            textureUsed[640] = true;
            textureUsed[641] = true;
            textureUsed[643] = true;
            textureUsed[648] = true;
            textureUsed[655] = true;
            textureUsed[656] = true;
            textureUsed[657] = true;
            textureUsed[658] = true;
            textureUsed[659] = true;
            textureUsed[660] = true;
            textureUsed[661] = true;
            textureUsed[662] = true;
            textureUsed[668] = true;
            textureUsed[673] = true;
            textureUsed[674] = true;
            textureUsed[676] = true;
            textureUsed[677] = true;
            textureUsed[703] = true;
            textureUsed[708] = true;
            textureUsed[709] = true;
            textureUsed[710] = true;
            textureUsed[719] = true;
            textureUsed[721] = true;
            textureUsed[725] = true;
            textureUsed[743] = true;
            textureUsed[756] = true;
            textureUsed[760] = true;
            textureUsed[770] = true;
            textureUsed[771] = true;
            textureUsed[772] = true;
            textureUsed[773] = true;
            textureUsed[774] = true;
            textureUsed[775] = true;
            textureUsed[783] = true;
            textureUsed[790] = true;
            textureUsed[793] = true;
            textureUsed[798] = true;
            textureUsed[8] = true;
            textureUsed[804] = true;
            textureUsed[806] = true;
            textureUsed[808] = true;
            textureUsed[809] = true;
            textureUsed[810] = true;
            textureUsed[824] = true;
            textureUsed[826] = true;
            textureUsed[828] = true;
            textureUsed[847] = true;
            textureUsed[848] = true;
            textureUsed[857] = true;
            textureUsed[858] = true;
            textureUsed[859] = true;
            textureUsed[860] = true;
            textureUsed[87] = true;
            textureUsed[91] = true;
            textureUsed[92] = true;
            textureUsed[93] = true;
            textureUsed[95] = true;
            textureUsed[97] = true;
            textureUsed[98] = true;



            // The loop runs once, for index 1, so only the first level is unlocked at start.
            for (byte i = 1; i <= 1; i++) levelUnlocked[i] = true;

            
            
            // Sets up the editor's wall, floor and ceiling data before the editor object slots
            // below are filled.
            LevelEditor.InitializeWallsFloorCeiling();
            int i1;
           
            
           
            // The viewport already reflects the 1280 by 720 back buffer applied in the
            // constructor, giving an aspect ratio of about 1.78 for the projection.
            Microsoft.Xna.Framework.Graphics.Viewport viewport = graphics.GraphicsDevice.Viewport;
            
            aspectRatio = viewport.AspectRatio;


            

            // Object 1 uses model slot 1 at scale 20; DrawTheLevelEditorObjects draws it with the
            // grid texture at 50% alpha. It is the only object marked used here.
            sceneryModelNum[1] = 1;
            loadModelnum[1] = 1;
            sceneryObjectScale[1] = new Vector3(20f, 20f, 20f);
            sceneryObjectcolour[1] = new Vector3(1f);

            //Cursor
            sceneryModelNum[2] = 2;
            // The cursor object's negative Z scale mirrors the model along Z;
            // DrawTheLevelEditorObjects draws slot 2 with depth testing off and full white ambient
            // so it shows through scenery.
            loadModelnum[2] = 2;
            sceneryObjectScale[2] = new Vector3(1, 1, -1);
            sceneryObjectcolour[2] = new Vector3(1, 0, 0);

            //Object: levelSummaryText
            sceneryModelNum[3] = 3;
            // loadModelnum for slots 1 to 8 only acts as a greater-than-zero drawing flag, since
            // LoadRest loads slot 3 itself and the editor replaces it through LoadModels.
            sceneryObjectScale[3] = new Vector3(0.5f, 0.5f, 0.5f);
            loadModelnum[3] = 11;

            //Object: transparentObject
            loadModelnum[4] = 4;
            // Slot 4 gets a model number and a flag, but no object is marked used here.
            sceneryModelNum[4] = 4;

            //Grid cube
            loadModelnum[5] = 11;
            
            
            // Fills indices 0 to 10, the whole array.
            for (i1 = 0; i1 <= 10; i1++)
            {
                outputStack[i1] = " ";
            }
            
           
           
            

            //ITEMS

            //health
            CollectableItems.itemColour[0] = new Vector3(0.8f, 0f, 0f);
            //pistol clip
            CollectableItems.itemColour[1]= new Vector3(0.5f);
            //Pistol grenades
            CollectableItems.itemColour[2] = new Vector3(0.7f, 0.3f, 0f);
            //gun wall
            CollectableItems.itemColour[3] = new Vector3(0.05f);
            //clip wall
            CollectableItems.itemColour[4] = new Vector3(0.05f, 0.05f, 0.2f);
            //AR clip wall
            CollectableItems.itemColour[5] = new Vector3(0.16f, 0.16f, 0.2f);
            //AR clip
            CollectableItems.itemColour[6] = new Vector3(0.15f);
            //shotgun clip
            CollectableItems.itemColour[7] = new Vector3(0.1f);
            //AR grenades
            CollectableItems.itemColour[8] = new Vector3(0f, 0.6f, 0f);
            //hydrofex clip
            CollectableItems.itemColour[9] = new Vector3(0f, 0f, 1f);
            //grappling gun wall
            CollectableItems.itemColour[10] = new Vector3(0.2f);
            //shotgun shell
            CollectableItems.itemColour[11] = new Vector3(0.7f, 0.3f, 0f);
            //Cyclone clip
            CollectableItems.itemColour[12] = new Vector3(0f, 0.8f, 0f);



            // Screen centre in pixels, 640 by 360 at the requested back buffer size.
            xCentre = GraphicsDevice.Viewport.Width / 2;
            yCentre = GraphicsDevice.Viewport.Height / 2;

            Camera.camy2 = camy;

            // Only object 1 is visible at start; other objects appear when a level or editor marks
            // them used.
            sceneryObjectUsed[1] = true;

            // Must run after the per-part arrays exist, which static field initialisers guarantee.
            Robot.InitializeRobot();

            // Waypoint 0 starts at this fixed point; DrawWaypoints shows it in yellow and the
            // others in green.
            RobotAI.waypointPosition[0] = new Vector3(2000, 35f, 2000);
            
            

            // Info bar parts: 0 is the background, 1 the health bar (negative X scale mirrors it),
            // 2 to 4 the health digits at 0.15, and 5 and 6 the weapon displays at 0.005.
            // DrawInfoBar uses these colours as emissive only.
            infoModelScale[0] = new Vector3(0.07f, 0.035f, 1f);
            infoModelColour[0] = new Vector3(0f, 0f, 0.2f);
            infoModelScale[1] = new Vector3(-0.3f, 0.25f, 1f);
            infoModelColour[1] = new Vector3(0f, 0.75f, 0f);
            infoModelScale[2] = new Vector3(0.15f, 0.15f, 1f);
            infoModelColour[2]= new Vector3(0.75f, 0f, 0f);
            infoModelScale[3] = new Vector3(0.15f, 0.15f, 1f);
            infoModelColour[3] = new Vector3(0.75f, 0f, 0f);
            infoModelScale[4] = new Vector3(0.15f, 0.15f, 1f);
            infoModelColour[4] = new Vector3(0.75f, 0.37f, 0f);
            infoModelScale[5] = new Vector3(0.005f, 0.005f, 1f);
            infoModelColour[5] = new Vector3(0.75f, 0.75f, 0f);
            infoModelScale[6] = new Vector3(0.005f, 0.005f, 1f);
            infoModelColour[6] = new Vector3(0.75f, 0.75f, 0f);


            // Camera.zoom is taken as degrees and converted; the far plane of 1000 cuts off
            // anything farther from the camera.
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(
               MathHelper.ToRadians(Camera.zoom), aspectRatio, 1, 1000);
            // Marks light slots 97 to 99 as present in the scene from the start.
            Lighting.lightInScene[97] = true;
            Lighting.lightInScene[98] = true;
            Lighting.lightInScene[99] = true;



            // Each row has a selected index in optionsData and up to three labels in optionsText;
            // row 1 has only two real choices, and its third label is a single space.
            optionsData[0] = 1;
            optionsText[0, 0] = "LOW";
            optionsText[0, 1] = "MEDIUM";
            optionsText[0, 2] = "HIGH";
            optionsData[1] = 1;
            optionsText[1, 0] = "NO";
            optionsText[1, 1] = "YES";
            optionsText[1, 2] = " ";
            optionsData[2] = 1;
            optionsText[2, 0] = "EASY";
            optionsText[2, 1] = "NORMAL";
            optionsText[2, 2] = "HARD";

            // Called after optionsData and optionsText are filled, since it works from the chosen
            // options.
            Modes.SetOptions();

            
            // In XNA this initialises the components and then calls LoadContent, so LoadContent
            // runs after everything above.
            base.Initialize();
        }


        /// <summary>
        /// Loads the bulk of textures, sounds and models when Update first sees mode 3, then hands
        /// over to mode 35. All loads go through the game's Content manager, so the same asset name
        /// yields the same cached instance.
        /// </summary>
        protected void LoadRest()
        {
            // The grid texture is applied to editor object 1; tempTexture starts as texture 1 and
            // is later replaced by the editor's current texture.
            gridTexture = Content.Load<Texture2D>("Textures\\grid");
            tempTexture = Content.Load<Texture2D>("Textures\\1");
            bulletHoleTexture[0] = Content.Load<Texture2D>("Textures\\bulletHole");
            bulletHoleTexture[1] = Content.Load<Texture2D>("Textures\\bulletHole2");
            bulletHoleTexture[2] = Content.Load<Texture2D>("Textures\\bulletHole3");
            bulletHoleTexture[3] = Content.Load<Texture2D>("Textures\\crack3");
            debrisTexture = Content.Load<Texture2D>("Textures\\debris2");
            bulletSmokeTexture = Content.Load<Texture2D>("Textures\\bulletSmoke");
            smokeTexture = Content.Load<Texture2D>("Textures\\smoke4");
            gunFlareTexture[1] = Content.Load<Texture2D>("Textures\\yellowflare");
            gunFlareTexture[0] = Content.Load<Texture2D>("Textures\\flare2");
            gunFlareTexture[2] = Content.Load<Texture2D>("Textures\\blueflare");
            gunFlareTexture[3] = Content.Load<Texture2D>("Textures\\zapFlare");
            gunFlareTexture[4] = Content.Load<Texture2D>("Textures\\redflare3");
            gunTexture = Content.Load<Texture2D>("Textures\\gunTexture");
            chestTexture = Content.Load<Texture2D>("Textures\\597");
            starsTexture = Content.Load<Texture2D>("Textures\\63");
            LARAtexture = Content.Load<Texture2D>("Textures\\bottex");
            shatGlass = Content.Load<Texture2D>("Textures\\shatGlass");

            // i runs 1 to 8, so "level 1" lands in index 0 and "level 8" in index 7.
            for (byte i = 1; i <= 8; i++)
            {
                levelImage[i-1] = Content.Load<Texture2D>("Textures\\level " + Convert.ToString(i));
            }

            help1 = Content.Load<Texture2D>("Textures\\help1");
            help2 = Content.Load<Texture2D>("Textures\\help2");
            help3 = Content.Load<Texture2D>("Textures\\help3");
            backgroundScreen = Content.Load<Texture2D>("Textures\\background");

            controllerImage = Content.Load<Texture2D>("Textures\\con3");

           

           

            // Loaded into slots 1 to 5 to match the gun model numbering.
            gunSound[1] = Content.Load<SoundEffect>("Audio/gun16");
            gunSound[2] = Content.Load<SoundEffect>("Audio/newgun4");
            gunSound[3] = Content.Load<SoundEffect>("Audio/gun2");
            gunSound[4] = Content.Load<SoundEffect>("Audio/pulserifle");
            gunSound[5] = Content.Load<SoundEffect>("Audio/gun17");

            cycloneMotor = Content.Load<SoundEffect>("Audio/cycmotor");

            robotLaser = Content.Load<SoundEffect>("Audio/laser3");
            robotLaser2 = Content.Load<SoundEffect>("Audio/laser4");

            footstep = Content.Load<SoundEffect>("Audio/footstep");

            // Only slots 0 to 5 of the eleven-element array are loaded.
            rico[0] = Content.Load<SoundEffect>("Audio/rico1");
            rico[1] = Content.Load<SoundEffect>("Audio/rico2");
            rico[2] = Content.Load<SoundEffect>("Audio/rico3");
            rico[3] = Content.Load<SoundEffect>("Audio/rico4");
            rico[4] = Content.Load<SoundEffect>("Audio/ting1");
            rico[5] = Content.Load<SoundEffect>("Audio/ting2");

            shutdown[0] = Content.Load<SoundEffect>("Audio/shutdown");
            shutdown[1] = Content.Load<SoundEffect>("Audio/shutdown2");
            shutdown[2] = Content.Load<SoundEffect>("Audio/shutdown3");
            shutdown[3] = Content.Load<SoundEffect>("Audio/shutdown4");
            shutdown[4] = Content.Load<SoundEffect>("Audio/shutdown5");

            walkWhirr = Content.Load<SoundEffect>("Audio/robotfootstep");
            motionWhirr = Content.Load<SoundEffect>("Audio/whirr2");

            jump = Content.Load<SoundEffect>("Audio/jump");

            scanner = Content.Load<SoundEffect>("Audio/scanner2");

            doorOpen = Content.Load<SoundEffect>("Audio/dooropen3");

            explosion = Content.Load<SoundEffect>("Audio/mortar");
            bombBleep = Content.Load<SoundEffect>("Audio/bombbleep");


            humanoid = Content.Load<SoundEffect>("Audio/humanoid");
            target = Content.Load<SoundEffect>("Audio/target");
            intruder = Content.Load<SoundEffect>("Audio/intruder");
            die = Content.Load<SoundEffect>("Audio/die");
            killit = Content.Load<SoundEffect>("Audio/killit");
            destroy = Content.Load<SoundEffect>("Audio/destroy");
            malfunction = Content.Load<SoundEffect>("Audio/malfunction");
            repairing = Content.Load<SoundEffect>("Audio/repairing");
            reboot = Content.Load<SoundEffect>("Audio/reboot");
            powerUp = Content.Load<SoundEffect>("Audio/powerup");
            online = Content.Load<SoundEffect>("Audio/online");
            coverMeIwillAttack = Content.Load<SoundEffect>("Audio/covermeiwill");
            kneelAttack = Content.Load<SoundEffect>("Audio/kneelattack");
            iSurrender = Content.Load<SoundEffect>("Audio/surrender");
            assistAssist = Content.Load<SoundEffect>("Audio/assistassist");
            joinTheAttack = Content.Load<SoundEffect>("Audio/jointheattack");
            weObey = Content.Load<SoundEffect>("Audio/weobey");
            spark = Content.Load<SoundEffect>("Audio/spark");
            reload = Content.Load<SoundEffect>("Audio/reload");
            playerHurtCry = Content.Load<SoundEffect>("Audio/ahh");
            playerBulletStrike = Content.Load<SoundEffect>("Audio/hit");
            reloadReminder = Content.Load<SoundEffect>("Audio/tone");
            dying1 = Content.Load<SoundEffect>("Audio/dying1");
            dying2 = Content.Load<SoundEffect>("Audio/dying2");
            dying3 = Content.Load<SoundEffect>("Audio/dying3");
            doorLock = Content.Load<SoundEffect>("Audio/doorlock");
            doorUnlock = Content.Load<SoundEffect>("Audio/doorunlock");
            switchSound = Content.Load<SoundEffect>("Audio/press");
            glassSmash = Content.Load<SoundEffect>("Audio/glass2");
            glassHit = Content.Load<SoundEffect>("Audio/glassHit");
            tubeStart = Content.Load<SoundEffect>("Audio/tubestart");
            transmatOn = Content.Load<SoundEffect>("Audio/transmaton");
            transmatAc = Content.Load<SoundEffect>("Audio/transmatac");
            comp1 = Content.Load<SoundEffect>("Audio/comp1");
            tmStart = Content.Load<SoundEffect>("Audio/tmstart");
            tmLoop = Content.Load<SoundEffect>("Audio/tmloop");
            destruct = Content.Load<SoundEffect>("Audio/destruct");
            alarm = Content.Load<SoundEffect>("Audio/alarm2");
            tone = Content.Load<SoundEffect>("Audio/tone2");

            LARAspeak[0] = Content.Load<SoundEffect>("Audio/LARA Audio/destroyhim");
            LARAspeak[1] = Content.Load<SoundEffect>("Audio/LARA Audio/destroythehuman");
            LARAspeak[2] = Content.Load<SoundEffect>("Audio/LARA Audio/humans");
            LARAspeak[3] = Content.Load<SoundEffect>("Audio/LARA Audio/iwill");
            LARAspeak[4] = Content.Load<SoundEffect>("Audio/LARA Audio/machines");
            LARAspeak[5] = Content.Load<SoundEffect>("Audio/LARA Audio/myplague");
            LARAspeak[6] = Content.Load<SoundEffect>("Audio/LARA Audio/sentinelskill");
            LARAspeak[7] = Content.Load<SoundEffect>("Audio/LARA Audio/soon");
            LARAspeak[8] = Content.Load<SoundEffect>("Audio/LARA Audio/weshallrule");
            LARAspeak[9] = Content.Load<SoundEffect>("Audio/LARA Audio/idont");
            LARAspeak[10] = Content.Load<SoundEffect>("Audio/LARA Audio/arrrrr");

            roboSqueal[0] = Content.Load<SoundEffect>("Audio/squeal1");
            roboSqueal[1] = Content.Load<SoundEffect>("Audio/squeal2");
            roboSqueal[2] = Content.Load<SoundEffect>("Audio/squeal3");
            roboSqueal[3] = Content.Load<SoundEffect>("Audio/squeal4");
            roboSqueal[4] = Content.Load<SoundEffect>("Audio/squeal5");

            youhavewon = Content.Load<SoundEffect>("Audio/youhavewon");
            heartbeat = Content.Load<SoundEffect>("Audio/heartbeat");

            debrisSound = Content.Load<SoundEffect>("Audio/deb1");
            robCrash = Content.Load<SoundEffect>("Audio/robCrash");
            
           

            // Windows builds use a different robot part model; every robot part and the eye
            // scanner are drawn from whichever is loaded.
            if (isWindows)
            {
                botModel = Content.Load<Model>("Models\\sc3");
            }
            else
            {
                botModel = Content.Load<Model>("Models\\sc1");
            }
            
            chestModel = Content.Load<Model>("Models\\24");

            roboGun = Content.Load<Model>("Models\\robgun");

            // Slots 1 to 5, 8 and 9 are filled here; slots 6 and 7 stay null, but only slots with
            // a positive loadModelnum are drawn.
            sceneryModel[1] = Content.Load<Model>("Models\\1");
            sceneryModel[2] = Content.Load<Model>("Models\\2");
            sceneryModel[3] = Content.Load<Model>("Models\\12");
            sceneryModel[4] = Content.Load<Model>("Models\\4");
            // Slot 5 and glassPane below are loaded from the same asset name, so the content cache
            // returns one Model and they share one effect; DrawTheGlass,
            // DrawTheTransparentObjects2, DrawWaypoints and DrawLARA each reset its properties for
            // that reason.
            sceneryModel[5] = Content.Load<Model>("Models\\11");
            sceneryModel[8] = Content.Load<Model>("Models\\13");
            
            
            bulletSmoke = Content.Load<Model>("Models\\blltsmk");

            glassPane = Content.Load<Model>("Models\\11");

            gunModel[1] = Content.Load<Model>("Models\\gun5");
            gunModel[2] = Content.Load<Model>("Models\\PAR2");
            gunModel[3] = Content.Load<Model>("Models\\gun4");
            gunModel[4] = Content.Load<Model>("Models\\cycbody");
            gunModel[5] = Content.Load<Model>("Models\\gun6");
            

            cycloneBarrels = Content.Load<Model>("Models\\cycbarr");
            // DrawTheGun always draws slot 9, which starts as the first gun model.
            sceneryModel[9] = gunModel[1];

            debris = Content.Load<Model>("Models\\25");
            shardModel = Content.Load<Model>("Models\\shardModel");

            skySphere = Content.Load<Model>("Models\\23");

            //Items
            itemModel[1] = Content.Load<Model>("Models\\ammoclip");
            itemModel[2] = Content.Load<Model>("Models\\grenade");
            itemModel[3] = Content.Load<Model>("Models\\pickUpGun1");
            itemModel[4] = Content.Load<Model>("Models\\pickUpGun2");
            itemModel[5] = Content.Load<Model>("Models\\pickUpGun3");
            itemModel[6] = Content.Load<Model>("Models\\pickUpGun4");
            itemModel[7] = Content.Load<Model>("Models\\pickUpGun10");
            itemModel[8] = Content.Load<Model>("Models\\shells");
            itemModel[9] = Content.Load<Model>("Models\\powerCell");
            itemModel[10] = Content.Load<Model>("Models\\cycAmmo");
            // Health is index 0; indices 11 and 12 reuse the same model, and DrawCollectableItems
            // draws types 0 and 11 and up a second time rotated a quarter turn.
            itemModel[0] = Content.Load<Model>("Models\\health");
            itemModel[11] = itemModel[0];
            itemModel[12] = itemModel[0];

            //3D info bar numbers
            for (byte i = 0; i <= 9; i++)
            {
                numbers3D[i] = Content.Load<Model>("Models\\" + Convert.ToString(i + 320));
            }
            // The background and both weapon displays share slot 8's model, and the three health
            // digits start as digit 0; all of them then share one effect per model.
            infoModels[0] = sceneryModel[8];
            infoModels[1] = Content.Load<Model>("Models\\healthbar");
            infoModels[2] = numbers3D[0];
            infoModels[3] = numbers3D[0];
            infoModels[4] = numbers3D[0];
            //weapon 1 and 2
            infoModels[5] = sceneryModel[8];
            infoModels[6] = sceneryModel[8];

            // Setting mode to 35 keeps the game in the intro range below 40, and since mode 3 is
            // left, LoadRest runs only once.
            LevelEditor.loadLevelNum = 11;
            mode = 35;
        }

        /// <summary>
        /// Loads "Models\&lt;LevelEditor.modelNum&gt;", so callers set modelNum first: the reset
        /// loop per slot, and the editor when modelChange is set. Each call builds a new
        /// ContentManager, so the result is a separate Model instance with its own effects, not the
        /// cached copy in Content.
        /// </summary>
        public Model LoadModels()
            {
                //data is the 3d model to be loaded

                string fileName = Convert.ToString(LevelEditor.modelNum);
                Model data = null;
               
                ContentManager cm = new ContentManager(this.Services, "Content");
                // Unload on a freshly created manager has nothing loaded to release.
                cm.Unload();

                data = null;
                data = cm.Load<Model>("Models\\" + fileName);

                return data;
            }

        /// <summary>
        /// Loads "Textures\&lt;LevelEditor.textureNum&gt;" through a new ContentManager, like
        /// LoadModels. In edit mode it first moves textureNum by textureDirection until textureUsed
        /// is true: at 2 with direction +1 it tries 2 and 3, stops at 4 and loads "Textures\4",
        /// leaving textureNum at 4.
        /// </summary>
        public Texture2D LoadTextures()
        {
            //data is the texture 2d to be loaded
            Texture2D data = null;
            ContentManager cm = new ContentManager(this.Services, "Content");
            cm.Unload();
            
            data = null;

            if (LevelEditor.editMode)
            {
                // The search writes back into LevelEditor.textureNum, so the editor's selection
                // follows the skip; it also applies during a level reset if edit mode is on.
                while (true)
                {
                    if (textureUsed[LevelEditor.textureNum]) break;
                    LevelEditor.textureNum += LevelEditor.textureDirection;
                }
            }

            string fileName = Convert.ToString(LevelEditor.textureNum);
            data = cm.Load<Texture2D>("Textures\\" + fileName);
            return data;
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Only the splash, title, font and theme load here, so mode 0 can draw at once;
            // everything else waits for LoadRest.
            SeldeLixScreen = Content.Load<Texture2D>("Textures\\SeldeLix 2");



            startScreen = Content.Load<Texture2D>("Textures\\title");
            
            fontB = Content.Load<SpriteFont>("FontB");
            
            seldeLixSound = Content.Load<SoundEffect>("Audio//seldelix");

            AndroidTheme = Content.Load<Song>("Audio/AndroidTheme");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

      

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // The step is 333333 ticks (30 per second) below difficulty 2 and 312500 ticks (32 per
            // second) from 2 up, so harder settings run the whole simulation about 7% faster.
            if (difficultyChange)
            {
                if (difficulty < 2)
                {
                    this.TargetElapsedTime = new System.TimeSpan(333333);
                }
                else
                {
                    this.TargetElapsedTime = new System.TimeSpan(312500);
                }
                
            }
                
            // Input is read first so every later step in this update sees the same state.
            Kboard.UpdateInput();

            

            // See gameDataSaveCountdownTimer for how the save update is picked.
            if (gameDataSaveCountdownTimer > 0)
            {
                gameDataSaveCountdownTimer--;
                if (gameDataSaveCountdownTimer == 1) Save.GetDeviceSave();
            }

            // Each mode job below is a separate if rather than an else chain, so a job that
            // switches mode to a value checked further down lets that job also run in the same
            // update.
            if (mode > 100) //we are in the game
            {
                
                
                if (Kboard.controllerEnabled)
                {
                    
                        // When the player is alive and the game is not paused, normal control
                        // handling runs; otherwise only the dead or paused handler runs.
                        if (!playerDeadOrDying && !Kboard.pause) Kboard.Response(); else Kboard.DeadResponse();
                    
                }
                
                

                //first time loading a level
                if (mode == 104)
                {
                    // Mode 104 is polled each update until Modes.CheckForLevelStart moves on.
                    Modes.CheckForLevelStart();
                }

                //shrink scenery
                if (mode == 105)
                {
                    LevelModifier.ShrinkScenery();

                }

                //shrink scenery then reset (ie. fire save window)
                if (mode == 106)
                {
                    LevelModifier.ShrinkSceneryThenReset();
                }

                //expand scenery (ie destruct finished)
                if (mode == 107)
                {
                    LevelModifier.ExpandScenery();
                }

                //Save level container to playerContainer
                if (mode == 102)
                {
                    // Mode 102 writes the level to the player container.
                    Save.DoSaveLevelPlayerContainer();
                }

                //Load level from playerContainer
                if (mode == 101)
                {
                    // Windows reads the level from the player container; other platforms read it
                    // from the title container.
                    if (isWindows) Save.DoLoadLevelPlayerContainer(); else Save.DoLoadLevelTitleContainer();
                    
                }
                //Resetting the Level
                if (mode == 103)
                {
                    //Reset any textures we will need for the level
                    LevelEditor.textureCounter = 0;
                    // Clears all fifty library slots and reloads only those with a positive asset
                    // number, counting them in textureCounter. The loads must finish before
                    // WriteCollision and ResetLevel below.
                    for (byte i = 1; i < 51; i++)
                    {
                        textureLibrary[i] = null;
                        if (textureLoadNum[i] > 0)
                        {
                            LevelEditor.textureCounter++;
                            LevelEditor.textureNum = textureLoadNum[i];
                            textureLibrary[i] = LoadTextures();
                        }
                    }
                    //Need to reload the main texture even if not required for the level
                    LevelEditor.textureNum = 1;
                    // Slot 1 is forced to texture 1 even when the level does not ask for it, and
                    // tempTexture is pointed at it so the editor starts on that texture.
                    textureLibrary[1] = LoadTextures();
                    tempTexture = textureLibrary[1];

                    // modelCounter starts at 9 and ends at 9 plus the number of level models
                    // loaded; with slots 10 to 12 filled it ends at 12.
                    LevelEditor.modelCounter = 9;
                    for (byte i = 10; i < 31; i++)
                    {
                        sceneryModel[i] = null;
                        if (loadModelnum[i] > 0)
                        {
                            LevelEditor.modelCounter++;
                            LevelEditor.modelNum = loadModelnum[i];
                            sceneryModel[i] = LoadModels();
                        }
                    }
                    


                    // Editor objects are hidden before the collision grid is written.
                    LevelEditor.HideEditorObjects();

                    // Restores the grid cube flag, since the reset may have cleared slot 5's
                    // number.
                    loadModelnum[5] = 11;
                    //Store current collectable positions to initialPositions
                    for (byte i = 0; i < 40; i++)
                    {
                        // Copies the current item types into itemInitialType for all 40 item
                        // slots, recording the layout the level starts with.
                        CollectableItems.itemInitialType[i] = CollectableItems.itemType[i];
                    }
                    //and write collision grid
                    LevelEditor.WriteCollision();
                    // Runs after WriteCollision, so the reset works on a collision grid that
                    // matches the newly loaded scenery.
                    LevelEditor.ResetLevel();



                }
                
                // While alive, the fog targets snap back to their origins every update; while
                // dying, other code's targets are left alone so the fog can close in.
                if (!playerDeadOrDying)
                {
                    fogDestColour = fogOriginColour;
                    fogDestStart = fogStartOrigin;
                }


                // The normal camera runs unless spaceCam is on, in which case the space view takes
                // over, rumble is silenced and the level modifier logic runs here.
                if (!LevelModifier.spaceCam)
                {
                    Camera.Position();
                }
                else
                {
                    Camera.SpaceViewCamera();
                    Kboard.leftBigMotorSpeed = 0;
                    Kboard.rightSmallMotorSpeed = 0;
                    LevelModifier.LevelModifications();
                }

                if (endSequence && (!Kboard.pause)) LevelModifier.AnimateEndSequence();

                // Picks currentBot before the AI and the staggered tasks below read it.
                RobotAI.setCurrentRobot();

                // Applied every update while dead or dying, so the gun rolls further each frame by
                // deathCounter degrees.
                if (playerDeadOrDying) Gun.gunRotationX += MathHelper.ToRadians(deathCounter);

                //Disable robot flare lights
                if (playMode && !Kboard.pause) 
                {
                    // Runs only while playing and unpaused: camera rotation first, then robot
                    // flare lights off, trail data, AI, the player gun, robot gun angles and
                    // grenades.
                    Camera.CalculateCameraRotationMatrix();
                    Lighting.TurnOffRobotFlareLights();
                    LevelEditor.WriteOnFlyPaperTrailData();
                    RobotAI.MainAILoop();
                    Gun.MainGunLoop();
                    Gun.CalculateRobotsGunRotationAngles();

                    Grenade.MainGrenadeLoop();
                    
                }
                else if (!LevelEditor.editMode) Gun.PositionGunDuringLoad();

                if (playMode && !Kboard.pause)
                {
                    // Switches, doors, items, smoke, glass, overlay flicker, level modifications
                    // and lighting all stop while paused or outside play mode.
                    Switches.MainSwitchLoop();

                    //Update door positions
                    if (Doors.DoorsEnabled)
                    {
                        Doors.OperateDoors();
                    }



                    // Heavy jobs are tied to the value of currentBot: light counting at 1, the two
                    // camera clipping passes at 3 and 4, bullet hole visibility at 5 and scenery
                    // lighting at 6, so each runs only on updates where currentBot has that value.
                    if (RobotAI.currentBot == 1) Lighting.GetNumberOfLightsInScene();
                    if (RobotAI.currentBot == 3 && clippingEnabled) Camera.CameraClipping1();
                    if (RobotAI.currentBot == 4 && clippingEnabled) Camera.CameraClipping2();
                    if (RobotAI.currentBot == 5) Gun.CheckIfBulletHolesAreVisible();

                    CollectableItems.MainItemsLoop();

                    Smoke.MainSmokeLoop();

                    Glass.AnimateTheGlassShards();

                    OverlayDisplay.FlickerinfoDisplay();

                    LevelModifier.LevelModifications();

                    Lighting.LightingVariation();
                    Lighting.DetectLightChange();
                    // Scenery and bullet hole lighting normally refresh only when currentBot is 6,
                    // but a detected light change forces a refresh on the same update.
                    if (RobotAI.currentBot == 6 || lightChange) 
                    {
                        Lighting.CalculateSceneryLighting();
                        Lighting.CalculateBulletHoleLighting();
                    }
                    // Robot and gun lighting are recomputed on every playing update, since robots
                    // and the gun move every frame.
                    Lighting.CalculateRobotlighting();
                    Lighting.CalculateGunLighting();

                    Gun.CalculateTheGunRotationMatrix();
                    OverlayDisplay.CalculateTheInfoBarPosition();

                    // The heartbeat stops once the player is dead or dying.
                    if (!playerDeadOrDying) Audio.PlayHeartBeat();



                }

                // Checked whether or not the game is paused, so the restart path works from the
                // death and end screens.
                if (playerDead || displayTheEnd)
                {
                    Modes.CheckForLevelRestart();
                }

                // The editor path repeats the door, light counting and clipping steps, so the
                // editor view stays lit and clipped without play mode.
                if (LevelEditor.editMode)
                {

                    LevelEditor.Editor();

                    // modelChange makes the editor's model slot 3 reload from
                    // LevelEditor.modelNum, and the flag is cleared so it loads once.
                    if (LevelEditor.modelChange)
                    {
                        sceneryModel[3] = LoadModels();
                        LevelEditor.modelChange = false;
                        
                    }
                    if (LevelEditor.textureChange)
                    {
                        // tempTexture holds the editor's current texture; LoadTextures may move
                        // textureNum past unused numbers first.
                        tempTexture = LoadTextures();

                        LevelEditor.textureChange = false;

                      
                        
                    }

                    //Update door positions
                    if (Doors.DoorsEnabled)
                    {
                        Doors.OperateDoors();
                    }


                    if (RobotAI.currentBot == 1) Lighting.GetNumberOfLightsInScene();
                    if (RobotAI.currentBot == 3 && clippingEnabled) Camera.CameraClipping1();
                    if (RobotAI.currentBot == 4 && clippingEnabled) Camera.CameraClipping2();
                    if (RobotAI.currentBot == 6) Lighting.CalculateSceneryLighting();

                    // Edit modes above 39 show robot 1 alone: its rotations, upper rotation and
                    // chest tilt are zeroed, the scanner is lit fully and set 8.5 units in front
                    // of part 1, and robots 2 to 6 are marked not operational before the robot is
                    // animated and lit.
                    if (LevelEditor.editModeNum > 39)
                    {
                        RobotAI.currentBot = 1;
                        RobotAI.robotInCameraRange[1] = true;
                        RobotAI.robotOperational[1] = true;
                        Robot.robotUpperRotation[1] = 0;
                        botModelRotationX[1, 3] = 0;
                        RobotAI.eyeScannerBrightness[1] = 1;
                        eyeScannerPosition[1] = botModelPosition[1, 1] + new Vector3(0, 0, -8.5f);
                        botModelRotationX[1, 1] = 0;
                        botModelRotationY[1, 1] = 0;
                        botModelRotationZ[1, 1] = 0;
                        botModelRotationX[1, 0] = 0;
                        botModelRotationY[1, 0] = 0;
                        botModelRotationZ[1, 0] = 0;

                      

                        for (byte i = 2; i <= robots; i++)
                        {
                            RobotAI.robotOperational[i] = false;
                        }
                        Robot.RobotAnimator();
                        Gun.CalculateRobotsGunRotationAngles();
                        Lighting.CalculateRobotlighting();
                    }

                    // Edit mode 45 runs the walk animation on the previewed robot.
                    if (LevelEditor.editModeNum == 45) RobotAI.WalkAnimation();

                    
                }

                // Runs in every in-game mode, paused or not, editor or play.
                OverlayDisplay.ScrollInfo();

                

                // Fog eases 10% of the remaining gap per update: fogStart 600 heading for 200 goes
                // 560, 524, 491 and so on, and the colour moves the same way.
                fogColour = Vector3.Lerp(fogColour, fogDestColour, 0.1f);
                fogStart = (short)MathHelper.Lerp(fogStart, fogDestStart, 0.1f);



                if (playerDeadOrDying)
                {
                    // While dead or dying the fog band is only 200 units deep, and the flare and
                    // on-screen messages are switched off so they do not show on the death screen.
                    fogEnd = (short)(fogStart + 200);
                    Gun.gunFlareEnabled = false;
                    CollectableItems.displayWeaponSwapMessage = false;
                    RobotAI.displayRobotShutdown = false;
                    Switches.displaySwitchMessage = false;
                }

            }
            else if (mode < 40)//opening screen
            {
                if (mode == 3)
                {
                    // LoadRest sets mode to 35, so it runs on one update only, and DoIntroModes
                    // then sees mode 35 in the same update.
                    LoadRest();
                }
                Save.DoIntroModes();
            }

            if (Kboard.exit)
            {
                // Music stops before exit; UnloadContent does nothing here, so content is released
                // when the game shuts down.
                MediaPlayer.Stop();
                UnloadContent();
                this.Exit();
            }

            Music.PlayMusic();

            // padNo 0 to 3 maps to player indices One to Four; any other value sends no vibration.
            if (Modes.padNo == 0) GamePad.SetVibration(PlayerIndex.One, Kboard.leftBigMotorSpeed, Kboard.rightSmallMotorSpeed);
            if (Modes.padNo == 1) GamePad.SetVibration(PlayerIndex.Two, Kboard.leftBigMotorSpeed, Kboard.rightSmallMotorSpeed);
            if (Modes.padNo == 2) GamePad.SetVibration(PlayerIndex.Three, Kboard.leftBigMotorSpeed, Kboard.rightSmallMotorSpeed);
            if (Modes.padNo == 3) GamePad.SetVibration(PlayerIndex.Four, Kboard.leftBigMotorSpeed, Kboard.rightSmallMotorSpeed);
            // Only the right motor decays here, to 80% each update: 1 becomes 0.8, then 0.64, then
            // 0.512. The left motor keeps whatever value other code sets.
            Kboard.rightSmallMotorSpeed *= 0.8f;

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {

            // Past mode 3 the sign-in check runs every drawn frame; on platforms other than
            // Windows, losing sign-in stops play and returns to the "PRESS START" screen.
            if (mode > 3)
            {
                Save.CheckSignIn();

                if (!Save.signedIn && !isWindows)
                {
                  
                    playMode = false;
                    mode = 2;

                        
                }
            }

            // Clearing to the current fog colour makes the background match fully fogged geometry.
            graphics.GraphicsDevice.Clear(new Color(fogColour.X, fogColour.Y, fogColour.Z));
            if (mode > 100)
            {
                // SpriteBatch.Begin switches the device to alpha blending with no depth test, so
                // the 3D pass restores opaque blending and the default depth state first.
                GraphicsDevice.BlendState = BlendState.Opaque;
                
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                
                
                
                // The up vector tilts by Camera.lookVectorX and lookVectorZ, which leans the view
                // sideways.
                viewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, new Vector3(Camera.lookVectorX, 1, Camera.lookVectorZ));

                if (skyEnabled)
                {
                    DrawTheSky();
                }

                // Robots, chest panels and robot guns draw during play and during the scenery
                // shrink modes 105 and 106.
                if (playMode || mode == 105 || mode == 106)
                {
                    DrawTheBots();


                    //Draw the chest panels
                    DrawTheChestPanelsAndGrenades();
                    DrawRobotGuns();
                    // LARA bots draw only on level 11 while gameLogic[3] is set.
                    if (LevelEditor.loadLevelNum == 11 && LevelModifier.gameLogic[3]) DrawLARA();

                }

                if (endSequence)
                {

                    DrawTheEndBot();
                    DrawTheEndChestPanel();
                    DrawEndRobotGuns();
                    
                }


                 // The space camera and the end sequence use the end-sequence scenery pass in
                 // place of the normal one.
                 if (LevelModifier.spaceCam || endSequence) DrawTheEndSequenceScenery(); else
                
                DrawTheScenery();

                if (LevelEditor.editMode)
                {
                    DrawTheLevelEditorObjects();
                    DrawWaypoints();
                    DrawRespawnPoints();
                    // Glass and transparent objects are drawn with depth reads only, so they are
                    // hidden by nearer opaque geometry but do not hide anything drawn after them.
                    GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
                    GraphicsDevice.BlendState = BlendState.AlphaBlend;
                    DrawTheGlass();
                    DrawTheTransparentObjects2();
                    GraphicsDevice.BlendState = BlendState.Opaque;
                    GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                    if (LevelEditor.editModeNum == 29) DrawTheCollectablesIndicator();

                    // Items are drawn here only when editing outside play; in play they come from
                    // the block below.
                    if (!playMode) DrawCollectableItems();
                }


                if (playMode || endSequence)
                {
                    DrawBullets();
                    DrawDebris();
                    
                    
                }

                // Play mode and the expand mode 107 draw items, then the see-through effects under
                // DepthRead: alpha-blended bullet holes, glass, shards and transparent objects,
                // then smoke and flares with the custom blend.
                if (playMode || mode == 107)
                {
                    DrawCollectableItems();

                    GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
                    GraphicsDevice.BlendState = BlendState.AlphaBlend;
                    DrawBulletHoles();
                    DrawTheGlass();
                    DrawGlassShards();
                    DrawTheTransparentObjects2();
                    GraphicsDevice.BlendState = smokeAndFlareBlend;
                    DrawTheSmoke();
                    DrawGunFlares();
                    DrawBulletHoleSmoke();
                    GraphicsDevice.BlendState = BlendState.Opaque;
                    GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                    // Opaque blending and full depth are restored before the gun so it writes
                    // depth normally.
                    DrawTheGun();

                    GraphicsDevice.BlendState = BlendState.AlphaBlend;
                    DrawInfoBar();
                    
                    
                    

                    // The gun sight is drawn with no depth test, so scenery never hides it.
                    GraphicsDevice.DepthStencilState = DepthStencilState.None;
                    GraphicsDevice.BlendState = BlendState.Opaque;
                    if (Gun.drawGunSight) DrawTheGunSight();
                    GraphicsDevice.DepthStencilState = DepthStencilState.Default;

                    // Status messages are suppressed once the player is dead.
                    if (!playerDead)
                    {
                        OverlayDisplay.DisplayInfo();
                        
                        if (Camera.wallDetected || Kboard.leanLatch) OverlayDisplay.DisplayCoverMessage();

                        if (CollectableItems.displayWeaponSwapMessage) OverlayDisplay.DisplayWeaponSwapMessage();

                        if (RobotAI.displayRobotShutdown) OverlayDisplay.DisplayRobotShutdownMessage();

                        if (Switches.displaySwitchMessage) OverlayDisplay.DisplaySwitchMessage();

                        if (LevelEditor.loadLevelNum == 11 && LevelModifier.gameLogic[4]) OverlayDisplay.DisplayDestructCountdown();
                    }

                }

                   
                

                

                if (displayYouAreDead) OverlayDisplay.DisplayYouAreDead();

                if (displayTheEnd) OverlayDisplay.DisplayTheEnd();
                
                // The destruct countdown also shows while the space camera is on before the end
                // sequence starts.
                if (!endSequence && LevelModifier.spaceCam) OverlayDisplay.DisplayDestructCountdown();

                

                
                if (LevelEditor.editMode) LevelEditor.DisplayEditMode();

                

                if (displayTrialMode) OverlayDisplay.DisplayTrial();


            }

            if (mode == 0)
            {
                // Advanced per drawn frame, so splash timing follows the draw rate: the sound
                // plays on frame 90 and mode 2 starts after frame 230.
                startCounter++;
                if (startCounter == 90) seldeLixSound.Play(0.8f, 0f, 0f);
                if (startCounter > 230)
                {
                    MediaPlayer.IsRepeating = true;
                    Music.playMusic = true;
                    mode = 2;
                }
                
                Color colour;
                
                // Fades in linearly: frame 45 gives about 0.5, and from frame 91 (1.001) the value
                // clamps at 1.
                float alpha = startCounter * 0.011f;
                if (alpha > 1) alpha = 1f;
                colour = new Color(255, 255, 255) * alpha;
                spriteBatch.Begin();
                // Fixed pixel position chosen for the 1280 by 720 back buffer.
                Vector2 start = new Vector2(329, 104);
                spriteBatch.Draw(SeldeLixScreen, start, colour);

                spriteBatch.End();
            }

            // The title image and "L.A.R.A" heading show throughout modes 1 to 39, under the
            // prompts drawn next.
            if (mode > 0 && mode < 40)
            {
                spriteBatch.Begin();
                Vector2 start = new Vector2(0);
                spriteBatch.Draw(startScreen, start, Color.White);

                // The text is drawn twice, black at a 2 pixel left and 4 pixel down offset then
                // white on top, giving a drop shadow; the origin at half the measured size centres
                // it.
                Vector2 m = fontB.MeasureString("L.A.R.A") / 2;
                spriteBatch.DrawString(fontB, "L.A.R.A", new Vector2(638, 154), Color.Black, 0f, m, 0.75f, SpriteEffects.None, 0.5f);
                spriteBatch.DrawString(fontB, "L.A.R.A", new Vector2(640, 150), Color.White, 0f, m, 0.75f, SpriteEffects.None, 0.5f);
                
                spriteBatch.End();
            }

            // Only one of this block and the loading block runs per frame, since their mode ranges
            // do not overlap, so overlaySine advances by 4 each frame either way.
            if (mode == 2)
            {
                spriteBatch.Begin();
                
                Vector2 m = new Vector2(0);

                overlaySine += 4;
                if (overlaySine >= 360) overlaySine -= 360;

                // |sin| runs 0 to 1 over 180 degrees, so alpha pulses between 0.5 and 1 every 45
                // frames: at 90 degrees it is 1, at 0 or 180 it is 0.5.
                overlayAlpha = (float)(Math.Abs(Math.Sin(MathHelper.ToRadians(overlaySine)) * 0.5) + 0.5);


                Color colour = new Color(0, 0, 0) * overlayAlpha;
                spriteBatch.DrawString(fontB, "PRESS", new Vector2(319, 611), colour, 0f, m, 0.25f, SpriteEffects.None, 0.5f);
                colour = new Color(255, 255, 255) * overlayAlpha;
                spriteBatch.DrawString(fontB, "PRESS", new Vector2(320, 610), colour, 0f, m, 0.25f, SpriteEffects.None, 0.5f);
                colour = new Color(0, 0, 0) * overlayAlpha;
                spriteBatch.DrawString(fontB, "START !", new Vector2(799, 611), colour, 0f, m, 0.25f, SpriteEffects.None, 0.5f);
                colour = new Color(255, 255, 255) * overlayAlpha;
                spriteBatch.DrawString(fontB, "START !", new Vector2(800, 610), colour, 0f, m, 0.25f, SpriteEffects.None, 0.5f);
                
                spriteBatch.End();
            }

            // Modes 3 to 39 show the pulsing "LOADING ..." in place of the start prompt.
            if (mode > 2 && mode < 40)
            {
                spriteBatch.Begin();
               
                Vector2 m = new Vector2(0);

                overlaySine += 4;
                if (overlaySine >= 360) overlaySine -= 360;

                overlayAlpha = (float)(Math.Abs(Math.Sin(MathHelper.ToRadians(overlaySine)) * 0.5) + 0.5);

                Color colour = new Color(0, 0, 0) * overlayAlpha;
                spriteBatch.DrawString(fontB, "LOADING ...", new Vector2(799, 611), colour, 0f, m, 0.25f, SpriteEffects.None, 0.5f);
                colour = new Color(255, 255, 255) * overlayAlpha;
                spriteBatch.DrawString(fontB, "LOADING ...", new Vector2(800, 610), colour, 0f, m, 0.25f, SpriteEffects.None, 0.5f);
                
                
                spriteBatch.End();
            }

            // Menu data, navigation input and menu drawing all happen in Draw, so menus respond
            // once per drawn frame.
            if (mode > 80 && mode < 101)
            {
                Modes.SetMenuData();

                OverlayDisplay.NavigateMenu();

                OverlayDisplay.DrawMenuScreens();
            }

            // These overlays are checked in every mode, so another class can show them over menus
            // or gameplay.
            if (displayLevelImage) OverlayDisplay.DisplayLevelImage();
            if (displayLoading) OverlayDisplay.DisplayLoading();
            if (displayAtoContinue) OverlayDisplay.DisplayAtoContinue();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws both of robot 1's guns for the end sequence with fixed grey lighting and no fog,
        /// ignoring per-robot lights and scaling.
        /// </summary>
        private void DrawEndRobotGuns()
        {
            mesh = roboGun.Meshes[0];
            foreach (Effect currentEffect in mesh.Effects)
            {
                effect = (BasicEffect)currentEffect;

                effect.EnableDefaultLighting();
                
                effect.AmbientLightColor = new Vector3(0.5f);
                effect.DiffuseColor = new Vector3(0.75f);
                effect.SpecularPower = 2f;
                effect.FogEnabled = false;
                effect.TextureEnabled = false;

                effect.View = viewMatrix;
                effect.Projection = projectionMatrix;

                // The right gun hangs from part 9 and the left from part 13; roll about Z is
                // applied first, then pitch about X, then yaw about Y.
                effect.World = mesh.ParentBone.Transform*Matrix.CreateRotationZ(RobotAI.RgunZrotation[1]) * Matrix.CreateRotationX(Gun.robotRGunRotationX[1]) * Matrix.CreateRotationY(Gun.robotRGunRotationY[1]) *
                    Matrix.CreateTranslation(botModelPosition[1, 9]);
                mesh.Draw();


                effect.World = mesh.ParentBone.Transform*Matrix.CreateRotationZ(RobotAI.LgunZrotation[1]) * Matrix.CreateRotationX(Gun.robotLGunRotationX[1]) * Matrix.CreateRotationY(Gun.robotLGunRotationY[1]) *
                    Matrix.CreateTranslation(botModelPosition[1, 13]);
                mesh.Draw();

            }

        }

        /// <summary>
        /// Draws robot 1's chest panel for the end sequence, textured, orange-emissive and turned a
        /// fixed 135 degrees, with no fog or per-robot lighting.
        /// </summary>
        private void DrawTheEndChestPanel()
        {
            mesh = chestModel.Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];

            effect.EnableDefaultLighting();
            effect.AmbientLightColor = new Vector3(0);
            effect.DiffuseColor = new Vector3(0);
            effect.FogEnabled = false;

            effect.TextureEnabled = true;
            effect.Texture = chestTexture;



            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            effect.EmissiveColor = new Vector3(1f, 0.5f, 0f);

            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(botModelScale[1, 3]) * Matrix.CreateRotationY(MathHelper.ToRadians(135)) *
                    Matrix.CreateTranslation(botModelPosition[1, 3]);
            mesh.Draw();
        }

        /// <summary>
        /// Draws robot 1's parts 0 to 21 for the end sequence with fixed bright lights and no head
        /// or feet rotation, then its scanner.
        /// </summary>
        private void DrawTheEndBot()
        {
            mesh = botModel.Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];

            effect.EnableDefaultLighting();
            effect.AmbientLightColor = new Vector3(0);
            effect.FogEnabled = false;

            effect.TextureEnabled = false;



            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;

            //LARA light

           
            effect.DirectionalLight0.DiffuseColor = new Vector3(0.75f);
            // All three directional lights get diffuse 0.75 and specular 1.5, replacing the
            // per-robot light colours used in normal play, while the light directions stay as last
            // set.
            effect.DirectionalLight0.SpecularColor = new Vector3(1.5f);
            effect.DirectionalLight1.DiffuseColor = new Vector3(0.75f);
            effect.DirectionalLight1.SpecularColor = new Vector3(1.5f);
            effect.DirectionalLight2.DiffuseColor = new Vector3(0.75f);
            effect.DirectionalLight2.SpecularColor = new Vector3(1.5f);




            for (int i = 0; i <= 21; i++)
            {
                if (i != 3)
                {
                    effect.DiffuseColor = botModelDiffuseColour[1, i];
                    effect.EmissiveColor = botModelEmissiveColour[1, i];
                    effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(botModelScale[1, i]) *
                        Matrix.CreateTranslation(botModelPosition[1, i]);
                }
                mesh.Draw();

            }

            // The scanner is drawn as a flattened copy of the part mesh scaled (2, 0.7, 2) with
            // pure red emission.
            effect.DiffuseColor = new Vector3(0);
            effect.EmissiveColor = new Vector3(1f, 0, 0);
            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(new Vector3(2, 0.7f, 2)) *
                Matrix.CreateTranslation(eyeScannerPosition[1]);
            mesh.Draw();

            
        }

        /// <summary>
        /// End-sequence version of DrawTheScenery: it walks model slots 10 to 30 and their objects
        /// from 10 up, but skips clipping, alpha and per-object lights and uses one fixed diffuse
        /// colour.
        /// </summary>
        private void DrawTheEndSequenceScenery()
        {
                

            for (byte j = 10; j < 31; j++)
            {
            if (loadModelnum[j] > 0)
                {



                    mesh = sceneryModel[j].Meshes[0];
                    effect = (BasicEffect)mesh.Effects[0];
                    

                    

                    effect.EnableDefaultLighting();

                    if (fogEnabled)
                    {
                        effect.FogEnabled = true;
                        effect.FogStart = fogStart;
                        effect.FogEnd = fogEnd;
                        effect.FogColor = fogColour;
                    }
                    else effect.FogEnabled = false;

                    // All end-sequence scenery shares diffuse 0.7 with no specular or ambient, so
                    // the default lights alone shade it.
                    effect.DiffuseColor = new Vector3(0.7f);
                    effect.SpecularColor = new Vector3(0);
                    effect.AmbientLightColor = new Vector3(0);

                    
                    effect.View = viewMatrix;
                    effect.Projection = projectionMatrix;

                    

                    for (short i = 10; i <= LevelEditor.maxObjectNum; i++)
                    {
                        if (sceneryObjectUsed[i] && sceneryModelNum[i] == j)
                        {
                           

                            if (sceneryTextureNum[i] > 0)
                            {
                                effect.TextureEnabled = true;
                                effect.Texture = textureLibrary[sceneryTextureNum[i]];
                            }
                            else effect.TextureEnabled = false;



                            
                            
                                // Object 259 alone is drawn fully emissive and without rotation.
                                if (i != 259)
                                {
                                    effect.EmissiveColor = new Vector3(0);
                                    effect.World = mesh.ParentBone.Transform*
                                        Matrix.CreateScale(sceneryObjectScale[i]) *
                                        Matrix.CreateRotationX(sceneryObjectRotationY[LevelEditor.maxObjectNum - i]) *
                                        Matrix.CreateRotationY(sceneryObjectRotationY[i]) *
                                        Matrix.CreateTranslation(sceneryObjectPosition[i]);

                                }
                                else
                                {
                                    effect.EmissiveColor = new Vector3(1);
                                    effect.World = mesh.ParentBone.Transform*
                                        Matrix.CreateScale(sceneryObjectScale[i]) *
                                        Matrix.CreateTranslation(sceneryObjectPosition[i]);
                                }
                                mesh.Draw();
                            

                        }


                    }



                }
            }
        }

        /// <summary>
        /// Draws the star sky sphere centred on or near the camera, unfogged and fully self-lit.
        /// </summary>
        private void DrawTheSky()
        {
            mesh = skySphere.Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];



            effect.EnableDefaultLighting();
            effect.AmbientLightColor = new Vector3(0f);
            effect.FogEnabled = false;


            effect.TextureEnabled = true;
            effect.Texture = starsTexture;
            effect.DiffuseColor = new Vector3(1f);
            effect.EmissiveColor = new Vector3(1f);

            // On level 11 the sphere sits at the camera; on other levels it sits 800 units below
            // it.
            Vector3 skyCentre;
            if (LevelEditor.loadLevelNum == 11)
            {
                skyCentre = cameraPosition;
            }
            else
            {
                skyCentre = cameraPosition + new Vector3(0, -800, 0);
            }




            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            if (!LevelModifier.spaceCam)
            {
                // A negative scale on all three axes reverses triangle winding, so the sphere's
                // inner faces pass back-face culling and the sphere is seen from inside. The
                // normal view stretches it to 220 by 130 by 220 and turns it by
                // LevelModifier.floatVar2; the space camera uses a plain 400.
                effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(new Vector3(-220f, -130f, -220f)) * Matrix.CreateRotationY(LevelModifier.floatVar2) * Matrix.CreateTranslation(skyCentre);

            }
            else effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(new Vector3(-400f)) * Matrix.CreateTranslation(skyCentre);

            mesh.Draw();
        }

        /// <summary>
        /// Draws every robot in camera range part by part with one mesh, applying that robot's
        /// three lights and one of four transform variants chosen by play or editor mode and
        /// operational state, then its scanner.
        /// </summary>
        private void DrawTheBots()
        {
            mesh = botModel.Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];



            effect.EnableDefaultLighting();
            effect.AmbientLightColor = new Vector3(0f);
            // Fog is switched off and then back on only if enabled, so a fog setting left on this
            // effect by an earlier draw never leaks through.
            effect.FogEnabled = false;
            if (fogEnabled)
            {
                effect.FogEnabled = true;
                effect.FogStart = fogStart;
                effect.FogEnd = fogEnd;
                effect.FogColor = fogColour;
            }

            effect.TextureEnabled = false;



            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;

            
            for (byte j = 1; j <= robots; j ++)
            {
                // Robots outside camera range are skipped entirely, including their scanner.
                if (RobotAI.robotInCameraRange[j])
                {
                    float headAngleRadians = MathHelper.ToRadians(Robot.robotUpperRotation[j]);
                    float feetAngleRadians = MathHelper.ToRadians(Robot.robotLowerRotation[j]);


                    //LARA light
                    effect.DirectionalLight0.Direction = Lighting.robotLightingVector0[j];
                    // Each light's specular colour is twice its diffuse colour, giving the robots
                    // a brighter highlight than the scenery.
                    effect.DirectionalLight0.DiffuseColor = Lighting.robotLightingColour0[j];
                    effect.DirectionalLight0.SpecularColor = Lighting.robotLightingColour0[j] * 2;
                    effect.DirectionalLight1.Direction = Lighting.robotLightingVector1[j];
                    effect.DirectionalLight1.DiffuseColor = Lighting.robotLightingColour1[j];
                    effect.DirectionalLight1.SpecularColor = Lighting.robotLightingColour1[j] * 2;
                    effect.DirectionalLight2.Direction = Lighting.robotLightingVector2[j];
                    effect.DirectionalLight2.DiffuseColor = Lighting.robotLightingColour2[j];
                    effect.DirectionalLight2.SpecularColor = Lighting.robotLightingColour2[j] * 2;




                    for (int i = 0; i <= 21; i++)
                    {
                        // Part 3 is never drawn here, since DrawTheChestPanelsAndGrenades draws it
                        // with the chest model.
                        if (botObjectUsed[j, i] && i != 3)
                        {

                            // Stores the head angle into parts 2 to 13 and the feet angle into
                            // parts 14 and up, so the rotation table matches what is drawn this
                            // frame.
                            if (i > 1 && i < 14) botModelRotationY[j, i] = headAngleRadians;
                            if (i > 13) botModelRotationY[j, i] = feetAngleRadians;

                            effect.DiffuseColor = botModelDiffuseColour[j, i];
                            effect.EmissiveColor = botModelEmissiveColour[j, i];

                            // Four variants: in play, operational robots use their part scale and
                            // disabled robots also multiply in botOverallScale; in the editor,
                            // both also multiply in sceneryOverallScale.
                            if (playMode)
                            {
                                if (RobotAI.robotOperational[j])
                                {
                                    // Parts 0 and 1 get yaw plus X and Z tilt; parts 2 to 13 get
                                    // yaw only. Part 5 is first given the head yaw, then
                                    // overwritten by the feet yaw, so it turns with the legs.
                                    if (i < 2) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(botModelScale[j, i]) *
                                        Matrix.CreateRotationY(headAngleRadians) *
                                        Matrix.CreateRotationX(botModelRotationX[j, i]) *
                                        Matrix.CreateRotationZ(botModelRotationZ[j, i]) *
                                        Matrix.CreateTranslation(botModelPosition[j, i]);
                                    else
                                    {
                                        if (i < 14) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(botModelScale[j, i]) *
                                            Matrix.CreateRotationY(headAngleRadians) *
                                            Matrix.CreateTranslation(botModelPosition[j, i]);
                                        if (i > 13 || i == 5) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(botModelScale[j, i]) *
                                            Matrix.CreateRotationY(feetAngleRadians) *
                                            Matrix.CreateTranslation(botModelPosition[j, i]);
                                    }
                                }
                                else //no rotation if disabled
                                {
                                    // A disabled robot's parts are shrunk or grown by
                                    // botOverallScale, for example 0.5 halves every part about its
                                    // own centre.
                                    if (i < 2) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(
                                            botModelScale[j, i] *RobotAI.botOverallScale[j]) *
                                            Matrix.CreateRotationY(headAngleRadians) *
                                            Matrix.CreateRotationX(botModelRotationX[j, i]) *
                                            Matrix.CreateRotationZ(botModelRotationZ[j, i]) *
                                            Matrix.CreateTranslation(botModelPosition[j, i]);
                                    else
                                    {
                                        if (i < 14) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(
                                            botModelScale[j, i] * RobotAI.botOverallScale[j]) *
                                            Matrix.CreateRotationY(headAngleRadians) *
                                            Matrix.CreateTranslation(botModelPosition[j, i]);
                                        if (i > 13 || i == 5) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(
                                            botModelScale[j, i] * RobotAI.botOverallScale[j]) *
                                            Matrix.CreateRotationY(feetAngleRadians) *
                                            Matrix.CreateTranslation(botModelPosition[j, i]);
                                    }
                                }
                            }
                            else  //while on game editor
                            {
                                if (RobotAI.robotOperational[j])
                                {
                                    if (i < 2) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(
                                        botModelScale[j, i] * sceneryOverallScale) *
                                        Matrix.CreateRotationY(headAngleRadians) *
                                        Matrix.CreateRotationX(botModelRotationX[j, i]) *
                                        Matrix.CreateRotationZ(botModelRotationZ[j, i]) *
                                        Matrix.CreateTranslation(botModelPosition[j, i]);
                                    else
                                    {
                                        if (i < 14) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(
                                            botModelScale[j, i] * sceneryOverallScale) *
                                            Matrix.CreateRotationY(headAngleRadians) *
                                            Matrix.CreateTranslation(botModelPosition[j, i]);
                                        if (i > 13 || i == 5) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(
                                            botModelScale[j, i] * sceneryOverallScale) *
                                            Matrix.CreateRotationY(feetAngleRadians) *
                                            Matrix.CreateTranslation(botModelPosition[j, i]);
                                    }
                                }
                                else //no rotation if disabled
                                {
                                    if (i < 2) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(
                                        botModelScale[j, i] * RobotAI.botOverallScale[j] * sceneryOverallScale) *
                                        Matrix.CreateRotationY(headAngleRadians) *
                                        Matrix.CreateRotationX(botModelRotationX[j, i]) *
                                        Matrix.CreateRotationZ(botModelRotationZ[j, i]) *
                                        Matrix.CreateTranslation(botModelPosition[j, i]);
                                    else
                                    {
                                        if (i < 14) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(
                                            botModelScale[j, i] * RobotAI.botOverallScale[j] * sceneryOverallScale) *
                                            Matrix.CreateRotationY(headAngleRadians) *
                                            Matrix.CreateTranslation(botModelPosition[j, i]);
                                        if (i > 13 || i == 5) effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(
                                            botModelScale[j, i] * RobotAI.botOverallScale[j] * sceneryOverallScale) *
                                            Matrix.CreateRotationY(feetAngleRadians) *
                                            Matrix.CreateTranslation(botModelPosition[j, i]);
                                    }
                                }
                            }
                            mesh.Draw();
                        }

                    }

                    //Robot scanner
                    effect.DiffuseColor = new Vector3(0);
                    // The scanner glows red at RobotAI.eyeScannerBrightness with no diffuse
                    // colour, and follows the head yaw and the tilt of part 1.
                    effect.EmissiveColor = new Vector3(RobotAI.eyeScannerBrightness[j], 0, 0);
                    if (playMode)
                    {
                        if (RobotAI.robotOperational[j])
                        {
                            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(new Vector3(2, 0.7f, 2))
                               * Matrix.CreateRotationY(MathHelper.ToRadians(Robot.robotUpperRotation[j]))
                               * Matrix.CreateRotationX(botModelRotationX[j, 1])
                                        * Matrix.CreateRotationZ(botModelRotationZ[j, 1])
                               * Matrix.CreateTranslation(eyeScannerPosition[j]);
                        }
                        else
                        {
                            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(new Vector3(2, 0.7f, 2) *
                                RobotAI.botOverallScale[j])
                               * Matrix.CreateRotationY(MathHelper.ToRadians(Robot.robotUpperRotation[j]))
                               * Matrix.CreateRotationX(botModelRotationX[j, 1])
                                        * Matrix.CreateRotationZ(botModelRotationZ[j, 1])
                               * Matrix.CreateTranslation(eyeScannerPosition[j]);
                        }
                    }
                    else
                    {
                        if (RobotAI.robotOperational[j])
                        {
                            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(new Vector3(2, 0.7f, 2)* sceneryOverallScale)
                               * Matrix.CreateRotationY(MathHelper.ToRadians(Robot.robotUpperRotation[j]))
                               * Matrix.CreateRotationX(botModelRotationX[j, 1])
                                        * Matrix.CreateRotationZ(botModelRotationZ[j, 1])
                               * Matrix.CreateTranslation(eyeScannerPosition[j]);
                        }
                        else
                        {
                            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(new Vector3(2, 0.7f, 2) *
                                RobotAI.botOverallScale[j] * sceneryOverallScale)
                               * Matrix.CreateRotationY(MathHelper.ToRadians(Robot.robotUpperRotation[j]))
                               * Matrix.CreateRotationX(botModelRotationX[j, 1])
                                        * Matrix.CreateRotationZ(botModelRotationZ[j, 1])
                               * Matrix.CreateTranslation(eyeScannerPosition[j]);
                        }
                    }




                    mesh.Draw();
                }
            }
        }

        /// <summary>
        /// Draws both guns of every robot in camera range with that robot's lights, using the same
        /// play, editor and disabled scaling rules as DrawTheBots.
        /// </summary>
        private void DrawRobotGuns()
        {
            mesh = roboGun.Meshes[0];
            foreach (Effect currentEffect in mesh.Effects)
            {
                effect = (BasicEffect)currentEffect;

                effect.EnableDefaultLighting();
                effect.AmbientLightColor = new Vector3(0f);
                effect.DiffuseColor = new Vector3(1f);
                effect.SpecularPower = 2f;
                effect.FogEnabled = false;
                // Fog is reset for each effect so state from another draw does not carry over.
                if (fogEnabled)
                {
                    effect.FogEnabled = true;
                    effect.FogStart = fogStart;
                    effect.FogEnd = fogEnd;
                    effect.FogColor = fogColour;
                }

                effect.TextureEnabled = false;

                effect.View = viewMatrix;
                effect.Projection = projectionMatrix;

                

                for (byte j = 1; j <= robots; j++)
                {
                    if (RobotAI.robotInCameraRange[j])
                    {
                        //LARA light
                        effect.DirectionalLight0.Direction = Lighting.robotLightingVector0[j];
                        effect.DirectionalLight0.DiffuseColor = Lighting.robotLightingColour0[j];
                        effect.DirectionalLight0.SpecularColor = Lighting.robotLightingColour0[j] * 2;
                        effect.DirectionalLight1.Direction = Lighting.robotLightingVector1[j];
                        effect.DirectionalLight1.DiffuseColor = Lighting.robotLightingColour1[j];
                        effect.DirectionalLight1.SpecularColor = Lighting.robotLightingColour1[j] * 2;
                        effect.DirectionalLight2.Direction = Lighting.robotLightingVector2[j];
                        effect.DirectionalLight2.DiffuseColor = Lighting.robotLightingColour2[j];
                        effect.DirectionalLight2.SpecularColor = Lighting.robotLightingColour2[j] * 2;

                        if (playMode)
                        {
                            if (RobotAI.robotOperational[j])
                            {
                                // Operational robots in play use unscaled guns at parts 9 and 13.
                                effect.World = mesh.ParentBone.Transform*Matrix.CreateRotationZ(RobotAI.RgunZrotation[j]) * Matrix.CreateRotationX(Gun.robotRGunRotationX[j]) * Matrix.CreateRotationY(Gun.robotRGunRotationY[j]) *
                                    Matrix.CreateTranslation(botModelPosition[j, 9]);
                                mesh.Draw();

                                effect.World = mesh.ParentBone.Transform*Matrix.CreateRotationZ(RobotAI.LgunZrotation[j]) * Matrix.CreateRotationX(Gun.robotLGunRotationX[j]) * Matrix.CreateRotationY(Gun.robotLGunRotationY[j]) *
                                    Matrix.CreateTranslation(botModelPosition[j, 13]);
                                mesh.Draw();
                            }
                            else
                            {
                                // Disabled robots' guns are scaled by botOverallScale to match
                                // their body parts.
                                effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(RobotAI.botOverallScale[j]) *
                                    Matrix.CreateRotationZ(RobotAI.RgunZrotation[j]) * Matrix.CreateRotationX(Gun.robotRGunRotationX[j]) *
                                    Matrix.CreateRotationY(Gun.robotRGunRotationY[j]) *
                                    Matrix.CreateTranslation(botModelPosition[j, 9]);
                                mesh.Draw();

                                effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(RobotAI.botOverallScale[j]) *
                                    Matrix.CreateRotationZ(RobotAI.LgunZrotation[j]) * Matrix.CreateRotationX(Gun.robotLGunRotationX[j]) *
                                    Matrix.CreateRotationY(Gun.robotLGunRotationY[j]) *
                                    Matrix.CreateTranslation(botModelPosition[j, 13]);
                                mesh.Draw();
                            }
                        }
                        else
                        {

                            if (RobotAI.robotOperational[j])
                            {
                                // In the editor the guns also take sceneryOverallScale, matching
                                // the body.
                                effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(sceneryOverallScale) *
                                    Matrix.CreateRotationZ(RobotAI.RgunZrotation[j]) * Matrix.CreateRotationX(Gun.robotRGunRotationX[j]) *
                                    Matrix.CreateRotationY(Gun.robotRGunRotationY[j]) *
                                    Matrix.CreateTranslation(botModelPosition[j, 9]);
                                mesh.Draw();

                                effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(sceneryOverallScale) *
                                    Matrix.CreateRotationZ(RobotAI.LgunZrotation[j]) * Matrix.CreateRotationX(Gun.robotLGunRotationX[j]) *
                                    Matrix.CreateRotationY(Gun.robotLGunRotationY[j]) *
                                    Matrix.CreateTranslation(botModelPosition[j, 13]);
                                mesh.Draw();
                            }
                            else
                            {
                                effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(RobotAI.botOverallScale[j] * sceneryOverallScale) *
                                    Matrix.CreateRotationZ(RobotAI.RgunZrotation[j]) * Matrix.CreateRotationX(Gun.robotRGunRotationX[j]) *
                                    Matrix.CreateRotationY(Gun.robotRGunRotationY[j]) *
                                    Matrix.CreateTranslation(botModelPosition[j, 9]);
                                mesh.Draw();

                                effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(RobotAI.botOverallScale[j] * sceneryOverallScale) *
                                    Matrix.CreateRotationZ(RobotAI.LgunZrotation[j]) * Matrix.CreateRotationX(Gun.robotLGunRotationX[j]) *
                                    Matrix.CreateRotationY(Gun.robotLGunRotationY[j]) *
                                    Matrix.CreateTranslation(botModelPosition[j, 13]);
                                mesh.Draw();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws each robot's chest panel (part 3) with the chest texture, then up to two grenades
        /// using the same chest mesh untextured.
        /// </summary>
        private static void DrawTheChestPanelsAndGrenades()
        {
            mesh = chestModel.Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];

            effect.EnableDefaultLighting();
            effect.AmbientLightColor = new Vector3(0);
            effect.DiffuseColor = new Vector3(0);
            effect.FogEnabled = false;
            if (fogEnabled)
            {
                effect.FogEnabled = true;
                effect.FogStart = fogStart;
                effect.FogEnd = fogEnd;
                effect.FogColor = fogColour;
            }

            effect.TextureEnabled = true;
            effect.Texture = chestTexture;



            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            for (byte j = 1; j <= robots; j ++)
            {
                if (botObjectUsed[j, 3])
                {

                    // Panels get no ambient or diffuse light, only their emissive colour on the
                    // texture, so their brightness is set entirely by botModelEmissiveColour.
                    effect.EmissiveColor = botModelEmissiveColour[j, 3];

                    if (playMode)
                    {
                        if (RobotAI.robotOperational[j])
                        {
                            // The panel tilts about X before turning with the robot's upper body
                            // yaw, given in degrees and converted.
                            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(botModelScale[j, 3]) *
                                Matrix.CreateRotationX(botModelRotationX[j, 3]) *
                                Matrix.CreateRotationY(MathHelper.ToRadians(Robot.robotUpperRotation[j])) *
                                Matrix.CreateTranslation(botModelPosition[j, 3]);
                        }
                        else
                        {
                            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(botModelScale[j, 3] *
                                RobotAI.botOverallScale[j]) *
                                Matrix.CreateRotationX(botModelRotationX[j, 3]) *
                                Matrix.CreateRotationY(MathHelper.ToRadians(Robot.robotUpperRotation[j])) *
                                Matrix.CreateTranslation(botModelPosition[j, 3]);
                        }
                    }
                    else
                    {
                        if (RobotAI.robotOperational[j])
                        {
                            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(botModelScale[j, 3] * 
                                sceneryOverallScale) *
                                Matrix.CreateRotationX(botModelRotationX[j, 3]) *
                                Matrix.CreateRotationY(MathHelper.ToRadians(Robot.robotUpperRotation[j])) *
                                Matrix.CreateTranslation(botModelPosition[j, 3]);
                        }
                        else
                        {
                            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(botModelScale[j, 3] *
                                RobotAI.botOverallScale[j] * sceneryOverallScale) *
                                Matrix.CreateRotationX(botModelRotationX[j, 3]) *
                                Matrix.CreateRotationY(MathHelper.ToRadians(Robot.robotUpperRotation[j])) *
                                Matrix.CreateTranslation(botModelPosition[j, 3]);
                        }
                    }
                    mesh.Draw();
                }
            }

            // Grenades reuse the panel mesh at a fifth of its size, lit only by grenadeColour;
            // texturing is turned off after all panels are drawn.
            for (byte i = 0; i < 2; i++)
            {
                if (Grenade.grenadeEnabled[i])
                {
                    effect.TextureEnabled = false;
                    effect.DiffuseColor = new Vector3(0f);
                    effect.EmissiveColor = Grenade.grenadeColour[i];
                    effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(0.2f) * Matrix.CreateTranslation(Grenade.grenadePosition[i]);
                    mesh.Draw();
                }
            }

        }

        /// <summary>
        /// Draws editor objects in model slots 1 to 8 with their own depth and blend states; the
        /// cursor ignores depth and object 1 is half transparent with the grid texture.
        /// </summary>
        private void DrawTheLevelEditorObjects()
        {
                

            for (byte j = 1; j < 9; j++)
            {
            if (loadModelnum[j] > 0)
                {


                    foreach (ModelMesh mesh in sceneryModel[j].Meshes)
                    {
                        foreach (Effect currentEffect in mesh.Effects)
                        {
                            effect = (BasicEffect)currentEffect;

                            

                            effect.EnableDefaultLighting();

                            if (fogEnabled)
                            {
                                effect.FogEnabled = true;
                                effect.FogStart = fogStart;
                                effect.FogEnd = fogEnd;
                                effect.FogColor = fogColour;
                            }
                            else effect.FogEnabled = false;


                            effect.AmbientLightColor = new Vector3(0);
                            effect.View = viewMatrix;
                            effect.Projection = projectionMatrix;

                            for (short i = 1; i <= LevelEditor.maxObjectNum; i++)
                            {
                                if (sceneryModelNum[i] == j && sceneryObjectUsed[i])
                                {
                                    // Slot 2, the cursor, is drawn with depth testing off so it
                                    // stays visible through scenery.
                                    if (j == 2)
                                    {
                                        GraphicsDevice.DepthStencilState = DepthStencilState.None;
                                    }
                                    else
                                    {
                                        GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                                    }

                                    effect.TextureEnabled = false;

                                    // Object 1 is drawn alpha blended at 0.5 with the grid
                                    // texture; every other object is opaque and untextured.
                                    if (i == 1)
                                    {
                                        GraphicsDevice.BlendState = BlendState.AlphaBlend;
                                        effect.TextureEnabled = true;
                                        effect.Texture = gridTexture;
                                        effect.Alpha = 0.5f;
                                        

                                    }
                                    else
                                    {
                                        GraphicsDevice.BlendState = BlendState.Opaque;
                                        effect.Alpha = 1f;
                                    }



                                    // Ambient comes from the object's emissive lighting, except
                                    // object 2, which is forced to full white.
                                    effect.AmbientLightColor = Lighting.objectEmissiveColour[i];
                                    if (i == 2) effect.AmbientLightColor = new Vector3(1f);

                                    // Rotation is applied only when the stored angle is above 1
                                    // radian; smaller angles draw unrotated.
                                    if (sceneryObjectRotationY[i] > 1) drawMatrix = mesh.ParentBone.Transform* Matrix.CreateScale(sceneryObjectScale[i]) *
                                        Matrix.CreateRotationY(sceneryObjectRotationY[i]);
                                    else drawMatrix = mesh.ParentBone.Transform* Matrix.CreateScale(sceneryObjectScale[i]);

                                    effect.World = drawMatrix * Matrix.CreateTranslation(sceneryObjectPosition[i]);
                                    mesh.Draw();





                                }

                            }
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Draws the player gun from slot 9 with the gun texture and Lighting slot 9's lights, plus
        /// separate spinning barrels when the current gun number is 4.
        /// </summary>
        private void DrawTheGun()
        {
            mesh = sceneryModel[9].Meshes[0];
            foreach (Effect currentEffect in mesh.Effects)
            {
                effect = (BasicEffect)currentEffect;

                effect.EnableDefaultLighting();
                effect.DiffuseColor = sceneryObjectcolour[9];
                effect.SpecularColor = new Vector3(1f);
                // A firing flare raises ambient to 0.5, brightening the gun for that frame;
                // otherwise ambient is 0.1.
                if (Gun.gunFlareEnabled) effect.AmbientLightColor = new Vector3(0.5f);
                else effect.AmbientLightColor = new Vector3(0.1f);
                // Each light's diffuse and specular are set to the same colour from Lighting slot
                // 9.
                effect.DirectionalLight0.Direction = Lighting.lightingVector0[9];
                effect.DirectionalLight0.DiffuseColor = effect.DirectionalLight0.SpecularColor = Lighting.lightingColour0[9];
                effect.DirectionalLight1.Direction = Lighting.lightingVector1[9];
                effect.DirectionalLight1.DiffuseColor = effect.DirectionalLight1.SpecularColor = Lighting.lightingColour1[9];
                effect.DirectionalLight2.Direction = Lighting.lightingVector2[9];
                effect.DirectionalLight2.DiffuseColor = effect.DirectionalLight2.SpecularColor = Lighting.lightingColour2[9];


                effect.TextureEnabled = true;
                effect.Texture = gunTexture;



                effect.View = viewMatrix;
                effect.Projection = projectionMatrix;
                if (playMode)
                {
                    // Scale first, then roll, pitch and yaw, then the gun position; in the editor
                    // sceneryOverallScale also scales the gun.
                    effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(Gun.gunScale) * Matrix.CreateRotationZ(Gun.gunRotationZ) * Matrix.CreateRotationX(Gun.gunRotationX) *
                        Matrix.CreateRotationY(Gun.gunRotationY) *
                        Matrix.CreateTranslation(sceneryObjectPosition[9]);
                }
                else
                {
                    effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(Gun.gunScale * sceneryOverallScale) *
                        Matrix.CreateRotationZ(Gun.gunRotationZ) * Matrix.CreateRotationX(Gun.gunRotationX) *
                        Matrix.CreateRotationY(Gun.gunRotationY) *
                        Matrix.CreateTranslation(sceneryObjectPosition[9]);
                }
                mesh.Draw();

            }
            // The barrels are a separate model rotated about Z by Gun.cycloneBarrelRotation before
            // the gun's pitch and yaw, at scale 0.2.
            if (Gun.gunNumUsed[Gun.gunYnum] == 4)
            {
                mesh = cycloneBarrels.Meshes[0];
                foreach (Effect currentEffect in mesh.Effects)
                {
                    effect = (BasicEffect)currentEffect;

                    effect.EnableDefaultLighting();
                    effect.DiffuseColor = sceneryObjectcolour[9];
                    effect.SpecularColor = new Vector3(1f);
                    if (Gun.gunFlareEnabled) effect.AmbientLightColor = new Vector3(0.5f);
                    else effect.AmbientLightColor = new Vector3(0);
                    effect.DirectionalLight0.Direction = Lighting.lightingVector0[9];
                    effect.DirectionalLight0.DiffuseColor = effect.DirectionalLight0.SpecularColor = Lighting.lightingColour0[9];
                    effect.DirectionalLight1.Direction = Lighting.lightingVector1[9];
                    effect.DirectionalLight1.DiffuseColor = effect.DirectionalLight1.SpecularColor = Lighting.lightingColour1[9];
                    effect.DirectionalLight2.Direction = Lighting.lightingVector2[9];
                    effect.DirectionalLight2.DiffuseColor = effect.DirectionalLight2.SpecularColor = Lighting.lightingColour2[9];


                    effect.TextureEnabled = true;
                    effect.Texture = gunTexture;



                    effect.View = viewMatrix;
                    effect.Projection = projectionMatrix;
                    if (playMode)
                    {
                        effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(0.2f) * Matrix.CreateRotationZ(Gun.cycloneBarrelRotation) *
                            Matrix.CreateRotationX(Gun.gunRotationX) *
                            Matrix.CreateRotationY(Gun.gunRotationY) *
                            Matrix.CreateTranslation(sceneryObjectPosition[9]);
                    }
                    else
                    {
                        effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(0.2f * sceneryOverallScale) * Matrix.CreateRotationZ(Gun.cycloneBarrelRotation) *
                            Matrix.CreateRotationX(Gun.gunRotationX) *
                            Matrix.CreateRotationY(Gun.gunRotationY) *
                            Matrix.CreateTranslation(sceneryObjectPosition[9]);
                    }
                    mesh.Draw();

                }

            }
        }

        /// <summary>
        /// Draws opaque level scenery: for each loaded model slot 10 to 30, every used, unclipped,
        /// fully opaque object of that model, following repeat-draw chains.
        /// </summary>
        private void DrawTheScenery()
        {
            
            

                
            for (byte j = 10; j < 31; j++)
            {
            if (loadModelnum[j] > 0)
                {
                    





                    mesh = sceneryModel[j].Meshes[0];
                    effect = (BasicEffect)mesh.Effects[0];
                    {

                        

                        effect.EnableDefaultLighting();

                        if (fogEnabled)
                        {
                            effect.FogEnabled = true;
                            effect.FogStart = fogStart;
                            effect.FogEnd = fogEnd;
                            effect.FogColor = fogColour;
                        }
                        else effect.FogEnabled = false;

              
                        effect.SpecularColor = new Vector3(0f);
                        effect.View = viewMatrix;
                        effect.Projection = projectionMatrix;

                        for (short i = 10; i <= LevelEditor.maxObjectNum; i++)
                        {
                            // Objects with alpha 0.99 or below, clipped objects and unused ones
                            // are left out of this opaque pass.
                            if (sceneryObjectUsed[i] && sceneryModelNum[i] == j && !Camera.camClipping[i] && sceneryAlpha[i] > 0.99f)
                            {
                               




                                if (sceneryTextureNum[i] > 0)
                                {
                                    effect.TextureEnabled = true;
                                    effect.Texture = textureLibrary[sceneryTextureNum[i]];
                                }
                                else effect.TextureEnabled = false;

                                    effect.DiffuseColor = sceneryObjectcolour[i];
                                    // Ambient is the object's emissive term plus the scene-wide
                                    // ambient light.
                                    effect.AmbientLightColor = Lighting.objectEmissiveColour[i] + Lighting.ambientLight;


                                if (playMode)
                                {
                                    // Angles of 0.001 radians or less are treated as no rotation
                                    // and skip the matrix.
                                    if (sceneryObjectRotationY[i] > 0.001f) drawMatrix = mesh.ParentBone.Transform *
                                        Matrix.CreateScale(sceneryObjectScale[i]) *
                                        Matrix.CreateRotationY(sceneryObjectRotationY[i]);
                                    else drawMatrix = mesh.ParentBone.Transform *
                                        Matrix.CreateScale(sceneryObjectScale[i]);
                                }
                                else
                                {
                                    if (sceneryObjectRotationY[i] > 0.001f) drawMatrix = mesh.ParentBone.Transform *
                                        Matrix.CreateScale(sceneryObjectScale[i] * sceneryOverallScale) *
                                        Matrix.CreateRotationY(sceneryObjectRotationY[i]);
                                    else drawMatrix = mesh.ParentBone.Transform *
                                        Matrix.CreateScale(sceneryObjectScale[i] * sceneryOverallScale);
                                }

                                // Draws object i, then while objectRepeatDraw[i] is set moves to i
                                // + 1 and draws it with the same drawMatrix, texture and colours
                                // but its own lights and position. Clipped links are skipped but
                                // still continue the chain, and i ends on the last link so the
                                // outer loop resumes after it.
                                while (true)
                                {
                                    if (!Camera.camClipping[i])
                                    {
                                        effect.DirectionalLight0.Direction = Lighting.lightingVector0[i];
                                        effect.DirectionalLight0.DiffuseColor = Lighting.lightingColour0[i];
                                        effect.DirectionalLight1.Direction = Lighting.lightingVector1[i];
                                        effect.DirectionalLight1.DiffuseColor = Lighting.lightingColour1[i];
                                        effect.DirectionalLight2.Direction = Lighting.lightingVector2[i];
                                        effect.DirectionalLight2.DiffuseColor = Lighting.lightingColour2[i];
                                        
                                        effect.World =  drawMatrix *
                                                Matrix.CreateTranslation(sceneryObjectPosition[i]);
                                                
                                        mesh.Draw();
                                        
                                    }
                                    if (!objectRepeatDraw[i]) break; else i++;

                                
                                }



                            }


                        }
                    }


                }
            }

        }

        /// <summary>
        /// Draws the objects listed in renderListTrans with their own alpha, textures and lights,
        /// all through slot 5's mesh whatever their own model number; Draw sets depth-read and
        /// alpha blending first.
        /// </summary>
        private void DrawTheTransparentObjects2()
        {
            if (LevelEditor.maxNumTransObjects > 0)
            {
                mesh = sceneryModel[5].Meshes[0];
                effect = (BasicEffect)mesh.Effects[0];

                effect.EnableDefaultLighting();

                if (fogEnabled)
                {
                    effect.FogEnabled = true;
                    effect.FogStart = fogStart;
                    effect.FogEnd = fogEnd;
                    effect.FogColor = fogColour;
                }
                else effect.FogEnabled = false;

                effect.View = viewMatrix;
                effect.Projection = projectionMatrix;

                // counter starts at 1, so renderListTrans[0] is never drawn.
                for (byte counter = 1; counter <= LevelEditor.maxNumTransObjects; counter++)
                {
                    short i = renderListTrans[counter];
                    if (!Camera.camClipping[i] && sceneryObjectUsed[i])
                    {
                        if (sceneryTextureNum[i] > 0)
                        {
                            effect.TextureEnabled = true;
                            effect.Texture = textureLibrary[sceneryTextureNum[i]];
                        }
                        else effect.TextureEnabled = false;

                        effect.DiffuseColor = sceneryObjectcolour[i];
                        effect.SpecularColor = new Vector3(0f);
                        effect.AmbientLightColor =  Lighting.objectEmissiveColour[i] + Lighting.ambientLight;

                        

                        effect.DirectionalLight0.Direction = Lighting.lightingVector0[i];
                        effect.DirectionalLight0.DiffuseColor = Lighting.lightingColour0[i];
                        effect.DirectionalLight1.Direction = Lighting.lightingVector1[i];
                        effect.DirectionalLight1.DiffuseColor = Lighting.lightingColour1[i];
                        effect.DirectionalLight2.Direction = Lighting.lightingVector2[i];
                        effect.DirectionalLight2.DiffuseColor = Lighting.lightingColour2[i];


                        // The object's alpha goes straight to the effect; with alpha blending set
                        // by Draw, 0.5 shows half the object over what is behind it.
                        effect.Alpha = sceneryAlpha[i];


                        if (playMode)
                        {
                            if (sceneryObjectRotationY[i] > 0.001f)
                            {
                                effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(sceneryObjectScale[i])
                                      * Matrix.CreateRotationY(sceneryObjectRotationY[i]) *
                                        Matrix.CreateTranslation(sceneryObjectPosition[i]);
                            }
                            else
                            {
                                effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(sceneryObjectScale[i])
                                        * Matrix.CreateTranslation(sceneryObjectPosition[i]);
                            }
                        }
                        else
                        {
                            if (sceneryObjectRotationY[i] > 0.001f)
                            {
                                effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(sceneryObjectScale[i] *
                                    sceneryOverallScale)
                                      * Matrix.CreateRotationY(sceneryObjectRotationY[i]) *
                                        Matrix.CreateTranslation(sceneryObjectPosition[i]);
                            }
                            else
                            {
                                effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(sceneryObjectScale[i] *
                                    sceneryOverallScale)
                                        * Matrix.CreateTranslation(sceneryObjectPosition[i]);
                            }
                        }



                        
                        mesh.Draw();
                    }
                }
            }
        }

        /// <summary>
        /// Draws up to 20 glass panes listed in Glass.glassPaneObjectNum, using each object's
        /// colour, alpha, texture, scale and position but no rotation.
        /// </summary>
        private void DrawTheGlass()
        {
            mesh = glassPane.Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];

            effect.EnableDefaultLighting();

            // Full white ambient with no emissive keeps the glass evenly lit whatever the scene
            // lights.
            effect.AmbientLightColor = new Vector3(1);
            effect.SpecularColor = new Vector3(0f);
            effect.EmissiveColor = new Vector3(0, 0, 0);
            if (fogEnabled)
            {
                effect.FogEnabled = true;
                effect.FogStart = fogStart;
                effect.FogEnd = fogEnd;
                effect.FogColor = fogColour;
            }
            else effect.FogEnabled = false;

            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            for (byte j = 0; j < 20; j++)
            {
                // A slot value of 0 marks an empty pane slot and is skipped.
                short i = Glass.glassPaneObjectNum[j];
                if (i > 0)
                {
                    if (sceneryObjectUsed[i])
                    {
                        effect.DiffuseColor = sceneryObjectcolour[i];
                        effect.Alpha = sceneryAlpha[i];
                        if (sceneryTextureNum[i] > 0)
                        {
                            effect.TextureEnabled = true;
                            effect.Texture = textureLibrary[sceneryTextureNum[i]];
                        }
                        else effect.TextureEnabled = false;
                        if (playMode)
                        {
                            effect.World = mesh.ParentBone.Transform*Matrix.
                                CreateScale(sceneryObjectScale[i]) *
                                Matrix.CreateTranslation(sceneryObjectPosition[i]);
                        }
                        else
                        {
                            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(sceneryObjectScale[i] *
                                sceneryOverallScale) *
                                Matrix.CreateTranslation(sceneryObjectPosition[i]);
                        }
                    }



                    mesh.Draw();
                }


            }

        }

        /// <summary>
        /// Draws up to 200 glass shards with the shattered-glass texture; each shard copies the
        /// colour and alpha of the object it is linked to.
        /// </summary>
        private void DrawGlassShards()
        {
            mesh = shardModel.Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];

            effect.EnableDefaultLighting();
            if (fogEnabled)
            {
                effect.FogEnabled = true;
                effect.FogStart = fogStart;
                effect.FogEnd = fogEnd;
                effect.FogColor = fogColour;
            }
            else effect.FogEnabled = false;
            effect.TextureEnabled = true;
            effect.Texture = shatGlass;
            effect.AmbientLightColor = new Vector3(1);
            effect.SpecularColor = new Vector3(2f);
            effect.SpecularPower = 1f;
            effect.EmissiveColor = new Vector3(0, 0, 0);

            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            
            for (byte j = 0; j < 200; j ++)
            {
                if (Glass.shardUsed[j])
                {
                    short i = Glass.shardLinkedToObjectNum[j];
                    
                    effect.DiffuseColor = sceneryObjectcolour[i];
                    effect.Alpha = sceneryAlpha[i];


                    

                    
                    // Shards spin in Z, X, Y order before being placed at their own position.
                    effect.World = mesh.ParentBone.Transform*Matrix.
                        CreateScale(Glass.shardScale[j]) * Matrix.CreateRotationZ(Glass.shardRotation[j].Z) *
                        Matrix.CreateRotationX(Glass.shardRotation[j].X) * Matrix.CreateRotationY(Glass.shardRotation[j].Y)
                            * Matrix.CreateTranslation(Glass.shardPosition[j]);

                    mesh.Draw();



                }
            }



        }

        
        /// <summary>
        /// Draws up to 50 bullets with the chest mesh, lit only by each bullet's emissive colour.
        /// </summary>
        private void DrawBullets()
        {
            mesh = chestModel.Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];


            effect.TextureEnabled = false;
            effect.EnableDefaultLighting();
            effect.FogEnabled = false;
            effect.DiffuseColor = new Vector3(0f);

            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            for (byte j = 0; j < 50; j ++)
            {
                if (Gun.bulletEnabled[j])
                {
                    effect.EmissiveColor = Gun.bulletColour[j];
                    effect.World =mesh.ParentBone.Transform* Matrix.CreateScale(Gun.bulletScale[j]) * Matrix.CreateRotationX(Gun.bulletRotationX[j])
                                        * Matrix.CreateRotationY(Gun.bulletRotationY[j])
                                        * Matrix.CreateTranslation(Gun.bulletPos[j]);
                    mesh.Draw();

                    // A bullet's first drawn frame uses its starting scale, after which the scale
                    // is multiplied by 1000 for later frames; a starting scale of 0.001 becomes 1.
                    if (Gun.firstBulletPosition[j] == true)
                    {
                        Gun.firstBulletPosition[j] = false;
                        Gun.bulletScale[j] *= 1000;
                    }
                }
            }
        }

        /// <summary>
        /// Draws each enabled and visible bullet hole, indices 0 to bulletHoleNum inclusive, on
        /// slot 8's mesh with per-hole lights from Lighting.
        /// </summary>
        private void DrawBulletHoles()
        {
            mesh = sceneryModel[8].Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];



            effect.EnableDefaultLighting();
            if (fogEnabled)
            {
                effect.FogEnabled = true;
                effect.FogStart = fogStart;
                effect.FogEnd = fogEnd;
                effect.FogColor = fogColour;
            }
            else effect.FogEnabled = false;



            effect.TextureEnabled = true;


            // Ambient and emissive both start at the scene ambient light, so holes darken with the
            // room.
            effect.AmbientLightColor = Lighting.ambientLight;
            effect.DiffuseColor = new Vector3(1f);
            effect.SpecularColor = new Vector3(0f);
            effect.EmissiveColor = Lighting.ambientLight;
            effect.Alpha = 1f;

            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            
            
            
                for (byte j = 0; j <= bulletHoleNum; j ++)
                {
                    if (Gun.bulletHoleVisible[j] && Gun.bulletHoleEnabled[j])
                    {
                        effect.DirectionalLight0.Direction = Lighting.BHlightingVector0[j];
                        effect.DirectionalLight0.DiffuseColor = Lighting.BHlightingColour0[j];
                        
                        effect.DirectionalLight1.Direction = Lighting.BHlightingVector1[j];
                        effect.DirectionalLight1.DiffuseColor = Lighting.BHlightingColour1[j];
                       
                        effect.DirectionalLight2.Direction = Lighting.BHlightingVector2[j];
                        effect.DirectionalLight2.DiffuseColor = Lighting.BHlightingColour2[j];

                        effect.Texture = bulletHoleTexture[Gun.bulletHoleTextureNumber[j]];
                        // Texture 3 is drawn fully emissive white, so it shows at full brightness
                        // whatever the lights; other textures use no emission.
                        if (Gun.bulletHoleTextureNumber[j] == 3)
                        {
                            effect.EmissiveColor = new Vector3(1f);
                        }
                        else
                        {
                            effect.EmissiveColor = new Vector3(0);
                        }

                        effect.World = mesh.ParentBone.Transform *
                            Matrix.CreateScale(Gun.bulletHoleScale[j]) * Matrix.CreateRotationX
                                     (Gun.bulletHoleRotationX[j]) * Matrix.CreateRotationZ(Gun.bulletHoleRotationZ[j])
                                     * Matrix.CreateRotationY(Gun.bulletHoleRotationY[j])
                                     * Matrix.CreateTranslation(Gun.bulletHolePos[j]);
                        mesh.Draw();
                    }
                }
            
        }

        /// <summary>
        /// Draws the gun sight as a small red self-lit quad at Gun.gunSightPosition, turned by the
        /// camera yaw so it faces the view.
        /// </summary>
        private void DrawTheGunSight()
        {
            mesh = sceneryModel[8].Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];

            effect.EnableDefaultLighting();
            effect.FogEnabled = false;
            effect.TextureEnabled = false;
            effect.DiffuseColor = new Vector3(1f, 0, 0);
            effect.SpecularColor = new Vector3(0f);
            effect.EmissiveColor = new Vector3(1f, 0, 0);

            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(0.04f) * Matrix.CreateRotationY(Camera.camAngle2Radians) *
                Matrix.CreateTranslation(Gun.gunSightPosition);
            mesh.Draw();

        }

        /// <summary>
        /// Draws the player muzzle flare, robot muzzle flares and grenade flares on slot 8's mesh,
        /// fully self-lit, under the smoke and flare blend set by Draw.
        /// </summary>
        private void DrawGunFlares()
        {
            mesh = sceneryModel[8].Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];



            effect.EnableDefaultLighting();

            effect.FogEnabled = false;
            effect.TextureEnabled = true;



            effect.SpecularColor = new Vector3(0f);
            effect.AmbientLightColor = new Vector3(1f);
            effect.DiffuseColor = new Vector3(1f);
            effect.EmissiveColor = new Vector3(1f);
            effect.Alpha = 0.5f;

            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            if (Gun.gunFlareEnabled)
            {

                // The player flare is drawn at half alpha using the texture picked by
                // Gun.gunFlareTextureNum, rolled by its own Z angle and then aligned with the gun.
                effect.Texture = gunFlareTexture[Gun.gunFlareTextureNum];
                effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(Gun.gunFlareScale) *
                    Matrix.CreateRotationZ(Gun.gunFlareZrotation)
                              * Matrix.CreateRotationX(Gun.gunRotationX)
                              * Matrix.CreateRotationY(Gun.gunRotationY)
                              * Matrix.CreateTranslation(Gun.gunFlarePosition);
                mesh.Draw();
            }
            // Robot flares use alpha 0.6 and a texture chosen by the robot's rank.
            effect.Alpha = 0.6f;
            //DRAW ROBOT GUN FLARES
            for (byte j = 1; j <= robots; j ++)
            {
                if (Gun.robotShoot[j])
                {
                    effect.Texture = gunFlareTexture[RobotAI.robotRank[j]];
                    // Each robot flare gets a fresh random size from 2.0 to 5.0 (0 to 10 steps of
                    // 0.3) and a roll of 0, 120 or 240 degrees plus or minus up to 10, so it
                    // flickers every frame.
                    effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(RobotAI.rand.Next(11) * 0.3f + 2f) *
                        Matrix.CreateRotationZ(MathHelper.ToRadians(RobotAI.rand.Next(3) * 120 + (RobotAI.rand.Next(21) - 10)))
                              * Matrix.CreateRotationX(Gun.robotGunFlareRotationX[j])
                              * Matrix.CreateRotationY(Gun.robotGunFlareRotationY[j])
                              * Matrix.CreateTranslation(Gun.robotGunFlarePosition[j]);
                    mesh.Draw();
                }
            }


            //DRAW GRENADE FLARES
            effect.AmbientLightColor = new Vector3(1f);
            effect.DiffuseColor = new Vector3(1f);
            effect.EmissiveColor = new Vector3(1f);
            // When the grenade flare is on, five quads are drawn at alpha 0.3, each with random X
            // and Y stretch from 0.1 to 1.5 times grenadeFlareScale and random Z and Y turns up to
            // 6.2 radians, placed 10 units below the grenade input position.
            if (Grenade.grenadeFlareEnabled)
            {
                effect.Texture = gunFlareTexture[0];
                effect.Alpha = 0.3f;
                for (byte i = 0; i < 5; i++)
                {
                    effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(Grenade.grenadeFlareScale * new Vector3(rand.Next(15) * 0.1f + 0.1f, rand.Next(15) * 0.1f + 0.1f, 1f))
                                * Matrix.CreateRotationZ(RobotAI.rand.Next(63) * 0.1f)
                                  * Matrix.CreateRotationY(RobotAI.rand.Next(63) * 0.1f)
                                  * Matrix.CreateTranslation(Gun.inputGrenadePosition - new Vector3(0, 10f, 0));
                    mesh.Draw();
                }
            }



        }

        /// <summary>
        /// Draws up to 10 bullet smoke trails, each stretched (1, 2, its own Z scale) and turned by
        /// its own angles.
        /// </summary>
        private void DrawBulletHoleSmoke()
        {
            mesh = bulletSmoke.Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];



            effect.EnableDefaultLighting();

            effect.FogEnabled = false;



            effect.SpecularColor = new Vector3(0f);
            effect.AmbientLightColor = new Vector3(1f);
            effect.DiffuseColor = new Vector3(1f);
            effect.EmissiveColor = new Vector3(1f);
            effect.TextureEnabled = true;
            effect.Texture = bulletSmokeTexture;
            effect.Alpha = 0.5f;

            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            for (byte j = 0; j < 10; j ++)
            {
                if (Gun.bulletSmokeUsed[j])
                {

                    effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(1f, 2f, Gun.bulletSmokeZscale[j])
                                 * Matrix.CreateRotationZ(Gun.bulletSmokeRotationZ[j])
                                    * Matrix.CreateRotationX(Gun.bulletSmokeRotationX[j])
                                    * Matrix.CreateRotationY(Gun.bulletSmokeRotationY[j])
                                    * Matrix.CreateTranslation(Gun.bulletSmokePos[j]);
                    mesh.Draw();
                }
            }
        }

        /// <summary>
        /// Draws up to 60 smoke quads with the smoke texture, turned toward the camera by its yaw.
        /// </summary>
        private void DrawTheSmoke()
        {
            mesh = sceneryModel[8].Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];



            effect.EnableDefaultLighting();

            effect.FogEnabled = false;
            effect.TextureEnabled = true;
            effect.Texture = smokeTexture;
            effect.Alpha = 1f;
            effect.AmbientLightColor = new Vector3(0);
            effect.DiffuseColor = new Vector3(0);

            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            for (byte j = 0; j < 60; j ++)
            {
                if (Smoke.smokeActive[j])
                {
                    // With no ambient or diffuse, colour comes only from emission, so smokeAlpha
                    // sets the brightness; under the custom blend darker smoke lets more
                    // background through, making smokeAlpha act as opacity.
                    effect.EmissiveColor = new Vector3(Smoke.smokeAlpha[j] * 0.65f);
                    // The Z roll is applied before the non-uniform X and Y scale, then the camera
                    // yaw turns the quad to face the view.
                    effect.World = mesh.ParentBone.Transform*Matrix.CreateRotationZ(Smoke.smokeZrotation[j]) * Matrix.CreateScale(new Vector3(
                        Smoke.smokeScaleX[j], Smoke.smokeScaleY[j], 1f)) *
                    Matrix.CreateRotationY(Camera.camAngle2Radians) *
                    Matrix.CreateTranslation(Smoke.smokeFinalPos[j]);
                    mesh.Draw();
                }
            }


        }

        /// <summary>
        /// Draws debris pieces 0 to debrisNum inclusive with the debris texture and fog.
        /// </summary>
        private void DrawDebris()
        {
            mesh = debris.Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];



            effect.EnableDefaultLighting();

            if (fogEnabled)
            {
                effect.FogEnabled = true;
                effect.FogStart = fogStart;
                effect.FogEnd = fogEnd;
                effect.FogColor = fogColour;
            }
            else effect.FogEnabled = false;

            effect.TextureEnabled = true;
            effect.Texture = debrisTexture;


            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;
            for (byte j = 0; j <= debrisNum; j ++)
            {
                if (Gun.debrisEnabled[j])
                {
                    // Type 1 debris is lit by the scene through its diffuse colour; every other
                    // type glows with that colour as emission and ignores lighting.
                    if (Gun.debrisType[j] == 1)
                    {
                        effect.DiffuseColor = Gun.debrisDiffuseColour[j];
                        effect.EmissiveColor = new Vector3(0f);
                    }
                    else
                    {
                        effect.DiffuseColor = new Vector3(0f);
                        effect.EmissiveColor = Gun.debrisDiffuseColour[j];
                    }

                    effect.World =mesh.ParentBone.Transform* Matrix.CreateScale(Gun.debrisScale[j]) * Matrix.CreateRotationX(Gun.debrisRotationX[j])
                                        * Matrix.CreateRotationY(Gun.debrisRotationY[j])
                                        * Matrix.CreateTranslation(Gun.debrisPosition[j]);
                    mesh.Draw();
                }
            }

        }

        /// <summary>
        /// Shows waypoints 0 to waypointMaxNum inclusive as cubes in edit modes 18 and 25, with
        /// waypoint 0 yellow and the rest green.
        /// </summary>
        private void DrawWaypoints()
        {
            if (LevelEditor.editModeNum == 18 || LevelEditor.editModeNum == 25)
            {
                mesh = sceneryModel[5].Meshes[0];
                effect = (BasicEffect)mesh.Effects[0];
                effect.EnableDefaultLighting();

                effect.AmbientLightColor = new Vector3(0.75f);

                effect.FogEnabled = false;

                effect.View = viewMatrix;
                effect.Projection = projectionMatrix;


                for (byte i = 0; i <= RobotAI.waypointMaxNum; i++)
                {
                    if (i == 0) effect.DiffuseColor = new Vector3(1f, 1f, 0);
                    else effect.DiffuseColor = new Vector3(0, 1f, 0);


                    effect.World = mesh.ParentBone.Transform*Matrix.CreateTranslation(RobotAI.waypointPosition[i]);
                    mesh.Draw();

                }
            }
        }

        /// <summary>
        /// Draws a tall red post at robot 1's target waypoint and a red cube at the waypoint
        /// nearest the player, setting opaque blending and default depth itself.
        /// </summary>
        private void DrawTheTargetWaypointIndicator()
        {
            mesh = sceneryModel[5].Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];
            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            effect.EnableDefaultLighting();

            effect.AmbientLightColor = new Vector3(0.75f);

            effect.FogEnabled = false;

            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;


            for (byte i = 0; i <= RobotAI.waypointMaxNum; i++)
            {
                
                effect.DiffuseColor = new Vector3(1f, 0, 0);

                effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(1f, 30f, 1f) * Matrix.CreateTranslation(RobotAI.waypointPosition[RobotAI.botTargetWaypoint[1]]);
                mesh.Draw();

                effect.World = mesh.ParentBone.Transform*Matrix.CreateTranslation(RobotAI.waypointPosition[RobotAI.waypointNearestToPlayer]);
                mesh.Draw();

            }
        }

        /// <summary>
        /// In edit mode 29, marks the origin of the collectable picked by
        /// LevelEditor.deleteCollectableNum with a thin orange post 10 units high.
        /// </summary>
        private void DrawTheCollectablesIndicator()
        {
            mesh = sceneryModel[5].Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];

            effect.EnableDefaultLighting();

            effect.AmbientLightColor = new Vector3(0.75f);

            effect.FogEnabled = false;

            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;

            effect.DiffuseColor = new Vector3(1f, 0.5f, 0);

            effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(0.05f, 10f, 0.05f) * Matrix.CreateTranslation(CollectableItems.itemOriginPosition[LevelEditor.deleteCollectableNum]);
            mesh.Draw();
        }

        /// <summary>
        /// In edit modes 23 and 24, draws each respawn point 0 to maxNumRespawnPoints as two
        /// stacked debris pieces: a larger one coloured by robot type and a smaller one 10 units
        /// higher coloured by rank, both turned by the point's rotation in degrees.
        /// </summary>
        private void DrawRespawnPoints()
        {
            if ((LevelEditor.editModeNum == 23) || (LevelEditor.editModeNum == 24))
            {
                mesh = debris.Meshes[0];
                effect = (BasicEffect)mesh.Effects[0];

                effect.EnableDefaultLighting();
                effect.DiffuseColor = new Vector3(0f);
                effect.SpecularColor = new Vector3(0f);
                effect.AmbientLightColor = new Vector3(0f);
                effect.FogEnabled = false;

                effect.View = viewMatrix;
                effect.Projection = projectionMatrix;


                for (byte i = 0; i <= LevelEditor.maxNumRespawnPoints; i++)
                {

                    
                    if (LevelEditor.respawnRobotType[i] == 1) effect.EmissiveColor = new Vector3(0f, 0f, 1f);
                    if (LevelEditor.respawnRobotType[i] == 2) effect.EmissiveColor = new Vector3(1f, 1f, 0f);
                    if (LevelEditor.respawnRobotType[i] == 3) effect.EmissiveColor = new Vector3(0f, 1f, 0f);
                    if (LevelEditor.respawnRobotType[i] == 4) effect.EmissiveColor = new Vector3(1f, 0f, 0f);
                    
                    // Respawn point 0 is always drawn white, overriding its type colour.
                    if (i == 0) effect.EmissiveColor = new Vector3(1f);


                    effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(1.5f, 3f, 1.5f) * Matrix.CreateRotationX(MathHelper.ToRadians(90))
                        * Matrix.CreateRotationY(MathHelper.ToRadians(LevelEditor.respawnRotation[i])) * Matrix.CreateTranslation(LevelEditor.respawnPosition[i]);
                    mesh.Draw();

                    if (LevelEditor.respawnRobotRank[i] == 0) effect.EmissiveColor = new Vector3(0.75f, 0.75f, 1f);
                    if (LevelEditor.respawnRobotRank[i] == 1) effect.EmissiveColor = new Vector3(1f, 1f, 0.2f);
                    if (LevelEditor.respawnRobotRank[i] == 2) effect.EmissiveColor = new Vector3(0.4f, 0.4f, 1f);
                    if (LevelEditor.respawnRobotRank[i] == 3) effect.EmissiveColor = new Vector3(0.4f, 1f, 0.4f);
                    if (LevelEditor.respawnRobotRank[i] == 4) effect.EmissiveColor = new Vector3(0f);

                    effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(0.75f, 1.5f, 0.75f) * Matrix.CreateRotationX(MathHelper.ToRadians(90))
                        * Matrix.CreateRotationY(MathHelper.ToRadians(LevelEditor.respawnRotation[i])) * Matrix.CreateTranslation(LevelEditor.respawnPosition[i] + new Vector3(0, 10f, 0));
                    mesh.Draw();
                    
                    

                }
            }
        }

        /// <summary>
        /// Draws the seven info bar parts, self-lit only, each following the gun's rotation so the
        /// bar moves with the gun view.
        /// </summary>
        private void DrawInfoBar()
        {
            //0 = background
            //1 = health
            //2 = health1
            //3 = health2
            //4 = health3
            //5 = weapon1
            //6 = weapon2
            
            for (byte j = 0; j <= 6; j ++)
            {

                mesh = infoModels[j].Meshes[0];
                foreach (Effect currentEffect in mesh.Effects)
                {
                    effect = (BasicEffect)currentEffect;

                    effect.EnableDefaultLighting();
                    effect.AmbientLightColor = new Vector3(0);
                    effect.FogEnabled = false;
                    effect.TextureEnabled = false;
                    // Only the background is drawn at half alpha; Draw sets alpha blending before
                    // this call.
                    if (j == 0) effect.Alpha = 0.5f; else effect.Alpha = 1f;
                    effect.DiffuseColor = new Vector3(0);
                    effect.EmissiveColor = infoModelColour[j];
                    effect.SpecularColor = new Vector3(0);

                    effect.View = viewMatrix;
                    effect.Projection = projectionMatrix;
                    // The background, health bar and weapon displays take the gun's rotation as
                    // is.
                    if (j < 2 || j > 4)
                        {
                        effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(infoModelScale[j]) *
                            Matrix.CreateRotationZ(Gun.gunRotationZ) *
                            Matrix.CreateRotationX(Gun.gunRotationX) *
                            Matrix.CreateRotationY(Gun.gunRotationY) *
                            Matrix.CreateTranslation(infoModelPosition[j]);
                    }
                    else
                        {
                        // Parts 2 to 4 reverse the gun's X and Z rotation and add half a turn
                        // (3.141592 radians) to its yaw, so the digits face the opposite way from
                        // the other parts.
                        effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(infoModelScale[j]) *
                            Matrix.CreateRotationZ(-Gun.gunRotationZ) *
                            Matrix.CreateRotationX(-Gun.gunRotationX) *
                            Matrix.CreateRotationY(Gun.gunRotationY + 3.141592f) *
                            Matrix.CreateTranslation(infoModelPosition[j]);

                    }

                    mesh.Draw();
                }
            }
        }

        /// <summary>
        /// Draws all 40 item slots in use, using each item type's model and colour; every item
        /// spins together on CollectableItems.itemYrotation.
        /// </summary>
        private void DrawCollectableItems()
        {
                

            for (byte j = 0; j < 40; j++)
            {
                if (CollectableItems.itemUsed[j])
                {
                    mesh = itemModel[CollectableItems.itemType[j]].Meshes[0];

                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        effect = (BasicEffect)currentEffect;

                        
                        effect.EnableDefaultLighting();
                        effect.AmbientLightColor = new Vector3(0f);
                        if (fogEnabled)
                        {
                            effect.FogEnabled = true;
                            effect.FogStart = fogStart;
                            effect.FogEnd = fogEnd;
                            effect.FogColor = fogColour;
                        }
                        else effect.FogEnabled = false;

                        effect.TextureEnabled = false;
                        effect.SpecularPower = 5f;

                        effect.View = viewMatrix;
                        effect.Projection = projectionMatrix;
                        // Diffuse is the type's colour and emission a fifth of it, so items stay
                        // faintly visible in dark areas: health's 0.8 red gives 0.16 red emission.
                        effect.DiffuseColor = CollectableItems.itemColour[CollectableItems.itemType[j]];
                        effect.EmissiveColor = CollectableItems.itemColour[CollectableItems.itemType[j]] * 0.2f;


                        effect.World = mesh.ParentBone.Transform* Matrix.CreateScale(CollectableItems.itemScale[j]) * Matrix.CreateRotationY(CollectableItems.itemYrotation)
                                        * Matrix.CreateTranslation(CollectableItems.itemPosition[j]);
                        mesh.Draw();

                        // Types 0, 11 and 12 share the health model and get a second copy rolled a
                        // quarter turn (1.5708 radians) about Z.
                        if (CollectableItems.itemType[j] == 0 || CollectableItems.itemType[j] >= 11)
                        {
                            effect.World = mesh.ParentBone.Transform*Matrix.CreateScale(CollectableItems.itemScale[j])
                            * Matrix.CreateRotationZ(1.5708f) * Matrix.CreateRotationY(CollectableItems.itemYrotation)
                                * Matrix.CreateTranslation(CollectableItems.itemPosition[j]);
                            mesh.Draw();
                        }

                    }




                }
            }


        }

        /// <summary>
        /// Draws every enabled LARA bot as a textured slot 5 cube coloured only by its emissive
        /// colour.
        /// </summary>
        private void DrawLARA()
        {
            mesh = sceneryModel[5].Meshes[0];
            effect = (BasicEffect)mesh.Effects[0];
            
            effect.EnableDefaultLighting();
            effect.FogEnabled = false;

            effect.TextureEnabled = true;
            effect.Texture = LARAtexture;

            effect.DiffuseColor = new Vector3(0);
            effect.View = viewMatrix;
            effect.Projection = projectionMatrix;

            for (byte i = 0; i < numLaraBots; i ++)
            {
                if (LARA.LARAbotEnabled[i])
                {
                    effect.EmissiveColor = LARA.LARAbotColour[i];
                    // Each bot's scale is re-rolled every frame between 1.00 and 2.00 in steps of
                    // 0.01, so the bots pulse in size.
                    effect.World = mesh.ParentBone.Transform*Matrix.CreateScale((rand.Next(101) * 0.01f + 1f))
                    * Matrix.CreateTranslation(LARA.LARAbotPos[i]);
                    mesh.Draw();
                }
            }
        }
        
        
        
    }
}
