/*
 * Runs the startup flow from sign-in, through choosing a storage device, to loading saved options,
 * and it reads and writes whole levels as XML. DoIntroModes is called with Game1.mode as a state
 * value and hands off to CheckSignIn, SignIn and GetDeviceLoad, which move the mode on toward 100;
 * GetDeviceSave later reuses the chosen device. Saving a level copies the editor's static arrays
 * into a new Save instance and serializes it into the player's storage container. The two load
 * methods do the reverse, reading either from the title's packaged files or from that container.
 * The static fields device, result, noDevice, guest and introCounter carry state between these
 * calls across frames.
 */
using System;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;
using Androids;

/// <summary>
/// Serves two roles: its public instance fields form the XML record of one level, and its static
/// fields hold the sign-in and storage state. XmlSerializer writes only public instance members, so
/// none of the static state ever reaches a .sav file. The implicit parameterless constructor is
/// what lets XmlSerializer create instances when it reads.
/// </summary>
public class Save
{

    /// <summary>
    /// Each array holds one row of Robot.posStiffnessDistance (rows 1 to 9). The copy loops use
    /// only indices 1 to 44, so index 0 of every 45-slot array stays 0 in the file.
    /// </summary>
    public float[] animation1 = new float[45], animation2 = new float[45], animation3 = new float[45], animation4 = new float[45];
    public float[] animation5 = new float[45], animation6 = new float[45], animation7 = new float[45], animation8 = new float[45], animation9 = new float[45];

    /// <summary>
    /// These flags mark that a device selector opened by BeginShowSelector is still pending, so
    /// later frames poll it instead of opening a second one.
    /// </summary>
    public static bool GameSaveRequested = false, GameLoadRequested = false;
    public static StorageDevice device = null;
    /// <summary>
    /// noDevice starts true, so GetDeviceSave does nothing until GetDeviceLoad records a connected
    /// device without B held.
    /// </summary>
    public static bool noDevice = true, signedIn = false;
    static bool signInPaneShown = false;
    /// <summary>
    /// Counts calls (frames) in modes 37 and 5. It is reset to 0 just before each of those modes is
    /// entered from SignIn or GetDeviceLoad.
    /// </summary>
    static short introCounter = 0;
    /// <summary>
    /// Shared by the selector calls and by the container opening in DoSaveLevelPlayerContainer.
    /// DoLoadLevelPlayerContainer declares a local of the same name instead.
    /// </summary>
    static IAsyncResult result; // This is for handling storage returns

    public string deviceName;
    public int[] loadModelNum, textureLoadNum;
    public Vector3[] sceneryObjectScale, sceneryObjectPosition, sceneryObjectcolour;
    public float[] sceneryObjectRotationY;
    public bool[] sceneryObjectUsed;	
    public byte[] sceneryObjectNum, sceneryTextureNum;
    public float[] sceneryAlpha;
    public byte[] sceneryObjectType, sceneryAdditionalData;	
    public float[] scenerySpecularPower;	
    public byte numOfLights;
    public Vector3[] objectEmmisiveColour;
    public int[] lightingrange;
    public Vector3[] lightingPosition, lightColour;
    public Vector3 ambientLight;
    public Vector3 fogOriginColour;
    public int maxObjectNum;
    public Vector3[] waypointPosition;
    public byte waypointMaxNum;
    public Vector3[] respawnPosition;
    public int[] respawnRotation;
    public byte[] respawnRobotType;
    public byte[] respawnRobotRank;
    public byte maxNumRespawnPoints;
    public Vector3[] itemPosition;
    public byte[] itemType;
    public bool[] itemPemanent;
    public Vector3 playerStartPosition;
    public float playerStartRotation;
    public static bool guest = false;
    /// <summary>
    /// Records whether B was held on the frame GetDeviceLoad last ran; it decides whether a chosen
    /// device is used.
    /// </summary>
    static bool Bbutton = false;

    public static SignedInGamerCollection players = null;
    /// <summary>
    /// Holds a position within the SignedInGamers collection, not a PlayerIndex; mode 37 uses it to
    /// index players.
    /// </summary>
    public static int signedInGamerIndex = 0;

    /// <summary>
    /// Meant to be called every frame while a save is wanted. It does nothing for guests, in trial
    /// mode, or when no device was recorded at startup. With no device yet, it opens the selector
    /// for the pad in Modes.padNo once the Guide is closed, then polls until the selector
    /// completes. After a device exists, later calls pass straight to DoSaveGame.
    /// </summary>
    public static void GetDeviceSave()
    {
        if (!noDevice && !guest && !Guide.IsTrialMode)
        {
            if (device == null)
            {
                if (!Guide.IsVisible && !GameSaveRequested)
                {
                    GameSaveRequested = true;
                    if (Modes.padNo == 0) { result = StorageDevice.BeginShowSelector(PlayerIndex.One, null, null); }
                    if (Modes.padNo == 1) { result = StorageDevice.BeginShowSelector(PlayerIndex.Two, null, null); }
                    if (Modes.padNo == 2) { result = StorageDevice.BeginShowSelector(PlayerIndex.Three, null, null); }
                    if (Modes.padNo == 3) { result = StorageDevice.BeginShowSelector(PlayerIndex.Four, null, null); }
                }

                // Polling IsCompleted keeps the frame from blocking while the selector is on
                // screen.
                if (GameSaveRequested && result.IsCompleted)
                {
                    device = StorageDevice.EndShowSelector(result);
                    if (device.IsConnected) { SaveData.DoSaveGame(device); }
                    GameSaveRequested = false;
                }
            }

            if (device != null)
            {
                if (device.IsConnected) { SaveData.DoSaveGame(device); }
                GameSaveRequested = false;
            }
        }

        // This is reset on every call, whichever branch ran.
        Androids.Game1.loopExitBool = false;
    }

    /// <summary>
    /// Runs each frame in mode 4. noDevice is forced true first, so only a completed selection on
    /// this frame can clear it. Example: the player picks a connected device while holding B, so
    /// the mode becomes 5 but noDevice stays true and nothing is loaded. A null or disconnected
    /// result only clears GameLoadRequested, so the next frame reopens the selector.
    /// </summary>
    public static void GetDeviceLoad()
    {
        noDevice = true;

        // The pad state is sampled on every call, so what counts is B on the frame the selector
        // completes.
        if (Kboard.gpstate.Buttons.B == ButtonState.Pressed) { Bbutton = true; }
        else { Bbutton = false; }

        if (!guest)
        {
            if (!Guide.IsVisible && !GameLoadRequested)
            {
                GameLoadRequested = true;
                if (Modes.padNo == 0) { result = StorageDevice.BeginShowSelector(PlayerIndex.One, null, null); }
                if (Modes.padNo == 1) { result = StorageDevice.BeginShowSelector(PlayerIndex.Two, null, null); }
                if (Modes.padNo == 2) { result = StorageDevice.BeginShowSelector(PlayerIndex.Three, null, null); }
                if (Modes.padNo == 3) { result = StorageDevice.BeginShowSelector(PlayerIndex.Four, null, null); }
            }

            if (GameLoadRequested && result.IsCompleted)
            {
                device = StorageDevice.EndShowSelector(result);

                if (device != null && device.IsConnected)
                {
                    if (!Bbutton) { noDevice = false; }
                    introCounter = 0;
                    Androids.Game1.mode = 5;
                }
                GameLoadRequested = false;
            }
        }

        // Guests skip the storage flow entirely and go straight to mode 100.
        if (guest) { Androids.Game1.mode = 100; }
    }

    public static void CheckMemoryDeviceIsConnected()
    {
        // Updates noDevice from the device's current connection state, so a removed device turns
        // off later saving and loading.
        if (device.IsConnected) { noDevice = false; }
        else { noDevice = true; }
    }

    /// <summary>
    /// Scans every signed-in gamer for the one whose PlayerIndex matches Modes.padNo; the cast
    /// relies on PlayerIndex.One to Four having the values 0 to 3. The counter tracks the position
    /// in the collection, and if there is no match, signedIn stays false and the index keeps its
    /// old value.
    /// </summary>
    public static void CheckSignIn()
    {
        players = Gamer.SignedInGamers;
        signedIn = false;
        int counter = -1;
        foreach (SignedInGamer sig in players)
        {
            counter++;
            if (sig.PlayerIndex == (PlayerIndex)Modes.padNo) 
            {
                signedIn = true;
                signedInGamerIndex = counter; 
            }
        }
    }

    /// <summary>
    /// isVisible is read once, before ShowSignIn. So on the call that opens the pane, the second
    /// test also passes and the mode moves to 37 at once. Mode 37 then waits up to 150 frames for
    /// the sign-in to appear.
    /// </summary>
    public static void SignIn()
    {
        Boolean isVisible = Guide.IsVisible;
        if (!isVisible && !signInPaneShown)
        {
            // Asks for one sign-in pane, not limited to online profiles (the false argument).
            Guide.ShowSignIn(1, false);
            signInPaneShown = true;
        }

        if (!isVisible && signInPaneShown)
        {
            introCounter = 0;
            Androids.Game1.mode = 37;
            signInPaneShown = false;
        }
    }

    /// <summary>
    /// The mode tests are separate ifs, not else-ifs, so a mode set in one block is handled by a
    /// later block in the same call. For example, mode 37 switching to 4 runs GetDeviceLoad on that
    /// same frame, and on Windows mode 35 goes to 4 and into GetDeviceLoad at once.
    /// </summary>
    public static void DoIntroModes()
    {
        if (Androids.Game1.mode == 2)
        {
            Modes.StartScreen();
        }

        if (Androids.Game1.mode == 35)
        {
            // Off Windows, the player must be signed in before the device step. On Windows the
            // sign-in stage is skipped.
            if (!Androids.Game1.isWindows)
            {
                CheckSignIn();
                if (!signedIn) { SignIn(); }
                else { Androids.Game1.mode = 37; }
            }

            if (Androids.Game1.isWindows) { Androids.Game1.mode = 4; }
        }

        if (Androids.Game1.mode == 37)
        {
            CheckSignIn();
            introCounter++;
            if (introCounter > 150 && !signedIn) { Androids.Game1.mode = 35; }
            // If player not signed in for 150 cycles go back to signin.
            if (signedIn)
            {
                // The guest flag set here makes GetDeviceLoad bypass storage and GetDeviceSave
                // refuse to save.
                if (players[signedInGamerIndex].IsGuest) { guest = true; }
                Androids.Game1.mode = 4;
            }
        }

        if (Androids.Game1.mode == 4) { GetDeviceLoad(); }

        // introCounter was reset to 0 when GetDeviceLoad entered this mode, so the load happens on
        // the 100th frame here and the move to mode 100 on the 151st.
        if (Androids.Game1.mode == 5)
        {
            introCounter++;
            if (introCounter == 100)
            {
                // A device skipped with B stays unused.
                if (!noDevice) { CheckMemoryDeviceIsConnected(); }
                if (!noDevice) { SaveData.DoLoadGame(device); }
                Modes.SetOptions();
            }

            if (introCounter > 150) { Androids.Game1.mode = 100; }
        }
    }

    /// <summary>
    /// Saves the level being edited to the player's storage device as Level
    /// Data\Level&lt;n&gt;.sav, where n is LevelEditor.loadLevelNum. For example, level 3 gives
    /// Level Data\Level3.sav. If the device is gone, it skips straight to mode 100.
    /// </summary>
    public static void DoSaveLevelPlayerContainer()        // saves down a level 
    {
        CheckMemoryDeviceIsConnected();

        if (!noDevice)
        {
            byte i;

            // Door objects go back to their starting Y before serializing, so a saved level always
            // records doors in their start position rather than wherever they stand now.
            if (Doors.maxDoorNum > 0)
            {
                for (i = 1; i <= Doors.maxDoorNum; i++)
                {
                    Androids.Game1.sceneryObjectPosition[Doors.doorObjectNumber[i]].Y = Doors.doorStartYposition[i];
                }
            }

            // The editor's current object slot is marked used so that it is written out as part of
            // the level.
            Androids.Game1.sceneryObjectUsed[LevelEditor.objectNum] = true;

            Save data = new Save();
            int x;

            // Copies rows 1 to 9, columns 1 to 44 of the robot table into the nine flat arrays,
            // because XmlSerializer handles these one-dimensional arrays.
            for (x = 1; x <= 44; x++)
            {
                data.animation1[x] = Robot.posStiffnessDistance[1, x];
                data.animation2[x] = Robot.posStiffnessDistance[2, x];
                data.animation3[x] = Robot.posStiffnessDistance[3, x];
                data.animation4[x] = Robot.posStiffnessDistance[4, x];
                data.animation5[x] = Robot.posStiffnessDistance[5, x];
                data.animation6[x] = Robot.posStiffnessDistance[6, x];
                data.animation7[x] = Robot.posStiffnessDistance[7, x];
                data.animation8[x] = Robot.posStiffnessDistance[8, x];
                data.animation9[x] = Robot.posStiffnessDistance[9, x];
            }

            // Arrays are reference types, so these fields point at the live game arrays rather
            // than copies; serializing reads the current contents directly.
            data.loadModelNum = Androids.Game1.loadModelnum;
            data.textureLoadNum = Androids.Game1.textureLoadNum;
            data.sceneryObjectScale = Androids.Game1.sceneryObjectScale;
            data.sceneryObjectPosition = Androids.Game1.sceneryObjectPosition;
            data.sceneryObjectcolour = Androids.Game1.sceneryObjectcolour;
            data.sceneryObjectRotationY = Androids.Game1.sceneryObjectRotationY;
            data.sceneryObjectUsed = Androids.Game1.sceneryObjectUsed;
            data.sceneryObjectNum = Androids.Game1.sceneryModelNum;
            data.sceneryTextureNum = Androids.Game1.sceneryTextureNum;
            data.sceneryAlpha = Androids.Game1.sceneryAlpha;
            data.sceneryObjectType = Androids.Game1.sceneryObjectType;
            data.sceneryAdditionalData = Androids.Game1.sceneryAdditionalData;
            data.scenerySpecularPower = Androids.Game1.scenerySpecularPower;
            data.numOfLights = LevelEditor.numOfLights;
            data.objectEmmisiveColour = Lighting.objectEmissiveColour;
            data.lightingrange = Lighting.lightingRange;
            data.lightingPosition = Lighting.lightingPosition;
            data.lightColour = Lighting.lightColour;
            data.ambientLight = Lighting.ambientLight;
            data.fogOriginColour = Androids.Game1.fogOriginColour;
            data.maxObjectNum = LevelEditor.maxObjectNum;
            data.waypointPosition = RobotAI.waypointPosition;
            data.waypointMaxNum = RobotAI.waypointMaxNum;
            data.maxNumRespawnPoints = LevelEditor.maxNumRespawnPoints;
            data.respawnPosition = LevelEditor.respawnPosition;
            data.respawnRotation = LevelEditor.respawnRotation;
            data.respawnRobotType = LevelEditor.respawnRobotType;
            data.respawnRobotRank = LevelEditor.respawnRobotRank;
            data.itemPosition = CollectableItems.itemOriginPosition;
            data.itemType = CollectableItems.itemType;
            data.itemPemanent = CollectableItems.itemPermanent;
            data.playerStartPosition = LevelEditor.playerStartPosition;
            data.playerStartRotation = LevelEditor.playerStartRotation;

            string levelNum = Convert.ToString(LevelEditor.loadLevelNum);

            try
            {
                // Waiting on the handle makes the open synchronous, so this call blocks the frame
                // until the container is ready.
                result = device.BeginOpenContainer("L.A.R.ASave", null, null);
                result.AsyncWaitHandle.WaitOne();

            StorageContainer container;
            container = device.EndOpenContainer(result);

                result.AsyncWaitHandle.Close();

                string filename = "Level Data\\Level" + levelNum + ".sav";

                // Any existing file for this level is deleted first, so CreateFile always starts
                // from an empty file.
                if (container.FileExists(filename)) { container.DeleteFile(filename); }
                Stream stream = container.CreateFile(filename);
                // The XML elements come from the public instance field names, so renaming a field
                // here stops older .sav files from filling that field when loaded.
                XmlSerializer serializer = new XmlSerializer(data.GetType());
                serializer.Serialize(stream, data);
                stream.Close();
                stream.Dispose();
                container.Dispose();
            }
            catch (FileNotFoundException)
            {
                // A FileNotFoundException leaves playMode and the mode unchanged. Other exceptions
                // are not caught here.
                return;
            }
           
            // This only clears the Save object's references; the game arrays they pointed at stay
            // in use.
            data.loadModelNum = null;
            data.textureLoadNum = null;
            data.sceneryObjectScale = null;
            data.sceneryObjectPosition = null;
            data.sceneryObjectcolour = null;
            data.sceneryObjectRotationY = null;
            data.sceneryObjectUsed = null;
            data.sceneryObjectNum = null;
            data.sceneryTextureNum = null;
            data.sceneryAlpha = null;
            data.sceneryObjectType = null;
            data.sceneryAdditionalData = null;
            data.scenerySpecularPower = null;
            data.objectEmmisiveColour = null;
            data.lightingrange = null;
            data.lightingPosition = null;
            data.lightColour = null;
            data.waypointPosition = null;
            data.respawnPosition = null;
            data.respawnRotation = null;
            data.respawnRobotType = null;
            data.respawnRobotRank = null;
            data.itemPosition = null;
            data.itemType = null;
            data.itemPemanent = null;
            Androids.Game1.playMode = false;
        }

        Androids.Game1.mode = 100;
    }

    /// <summary>
    /// Loads a level that ships with the game, read through TitleContainer using the same file name
    /// pattern as the save. If the file is missing, it returns without touching any game state or
    /// the mode. Otherwise, every deserialized array replaces the game's array wholesale, and the
    /// mode becomes 103.
    /// </summary>
    public static void DoLoadLevelTitleContainer()      // loads up a level
    {
        Save data = new Save();

        string levelNum = Convert.ToString(LevelEditor.loadLevelNum);

        try
        {
            Stream stream = TitleContainer.OpenStream("Level Data\\Level" + levelNum + ".sav");
            XmlSerializer serializer = new XmlSerializer(data.GetType());
            data = (Save)serializer.Deserialize(stream);
            stream.Close();
        }
        catch (FileNotFoundException)
        {
            return;
        }

        int x;
        // Copies the file's nine rows back into columns 1 to 44 of Robot.posStiffnessDistance;
        // column 0 is left as it was.
        for (x = 1; x <= 44; x++)
        {
            Robot.posStiffnessDistance[1, x] = data.animation1[x];
            Robot.posStiffnessDistance[2, x] = data.animation2[x];
            Robot.posStiffnessDistance[3, x] = data.animation3[x];
            Robot.posStiffnessDistance[4, x] = data.animation4[x];
            Robot.posStiffnessDistance[5, x] = data.animation5[x];
            Robot.posStiffnessDistance[6, x] = data.animation6[x];
            Robot.posStiffnessDistance[7, x] = data.animation7[x];
            Robot.posStiffnessDistance[8, x] = data.animation8[x];
            Robot.posStiffnessDistance[9, x] = data.animation9[x];
        }

        Androids.Game1.loadModelnum = data.loadModelNum;
        Androids.Game1.textureLoadNum = data.textureLoadNum;
        Androids.Game1.sceneryObjectScale = data.sceneryObjectScale;
        Androids.Game1.sceneryObjectPosition = data.sceneryObjectPosition;

        // For level 9, scenery object 144's Y position and Y scale are overwritten after loading.
        // This changes the data in memory only, not the file.
        if (LevelEditor.loadLevelNum == 9)
        {
            Androids.Game1.sceneryObjectPosition[144].Y = 250;
            Androids.Game1.sceneryObjectScale[144].Y = 16;
        }

        Androids.Game1.sceneryObjectcolour = data.sceneryObjectcolour;
        Androids.Game1.sceneryObjectRotationY = data.sceneryObjectRotationY;
        Androids.Game1.sceneryObjectUsed = data.sceneryObjectUsed;
        Androids.Game1.sceneryModelNum = data.sceneryObjectNum;
        Androids.Game1.sceneryTextureNum = data.sceneryTextureNum;
        Androids.Game1.sceneryAlpha = data.sceneryAlpha;
        Androids.Game1.sceneryObjectType = data.sceneryObjectType;
        Androids.Game1.sceneryAdditionalData = data.sceneryAdditionalData;
        Androids.Game1.scenerySpecularPower = data.scenerySpecularPower;
        Lighting.objectEmissiveColour = data.objectEmmisiveColour;
        LevelEditor.numOfLights = data.numOfLights;
        Lighting.lightingRange = data.lightingrange;
        Lighting.lightingPosition = data.lightingPosition;
        Lighting.lightColour = data.lightColour;
        Lighting.ambientLight = data.ambientLight;
        Androids.Game1.fogOriginColour = data.fogOriginColour;
        LevelEditor.maxObjectNum = data.maxObjectNum;
        RobotAI.waypointPosition = data.waypointPosition;
        RobotAI.waypointMaxNum = data.waypointMaxNum;
        // The waypoint counter starts at the loaded maximum, so it matches the number of waypoints
        // in the level.
        RobotAI.waypointCounter = RobotAI.waypointMaxNum;
        LevelEditor.maxNumRespawnPoints = data.maxNumRespawnPoints;
        LevelEditor.respawnPosition = data.respawnPosition;
        LevelEditor.respawnRotation = data.respawnRotation;
        LevelEditor.respawnRobotType = data.respawnRobotType;
        LevelEditor.respawnRobotRank = data.respawnRobotRank;
        CollectableItems.itemOriginPosition = data.itemPosition;
        CollectableItems.itemType = data.itemType;
        CollectableItems.itemPermanent = data.itemPemanent;
        LevelEditor.playerStartPosition = data.playerStartPosition;
        LevelEditor.playerStartRotation = data.playerStartRotation;

        // The editor's current and previous object numbers are both set to the level's object
        // count.
        LevelEditor.objectNum = LevelEditor.maxObjectNum;
        LevelEditor.oldObjectNum = LevelEditor.objectNum;

        // The game now owns these arrays, so clearing the Save fields does not affect the loaded
        // level.
        data.loadModelNum = null;
        data.textureLoadNum = null;
        data.sceneryObjectScale = null;
        data.sceneryObjectPosition = null;
        data.sceneryObjectcolour = null;
        data.sceneryObjectRotationY = null;
        data.sceneryObjectUsed = null;
        data.sceneryObjectNum = null;
        data.sceneryTextureNum = null;
        data.sceneryAlpha = null;
        data.sceneryObjectType = null;
        data.sceneryAdditionalData = null;
        data.scenerySpecularPower = null;
        data.objectEmmisiveColour = null;
        data.lightingrange = null;
        data.lightingPosition = null;
        data.lightColour = null;
        data.waypointPosition = null;
        data.respawnPosition = null;
        data.respawnRotation = null;
        data.respawnRobotType = null;
        data.respawnRobotRank = null;
        data.itemPosition = null;
        data.itemType = null;
        data.itemPemanent = null;
        Androids.Game1.mode = 103;
    }

    /// <summary>
    /// Loads a level the player saved to their device, reading the same container and file name
    /// that DoSaveLevelPlayerContainer writes. It needs device to already be set. The open blocks
    /// until the container is ready.
    /// </summary>
    public static void DoLoadLevelPlayerContainer()         // loads up a player saved level
    {
        Save data = new Save();

        string levelNum = Convert.ToString(LevelEditor.loadLevelNum);

        IAsyncResult result = device.BeginOpenContainer("L.A.R.ASave", null, null);
        result.AsyncWaitHandle.WaitOne();

        StorageContainer container;
        container = device.EndOpenContainer(result);

        result.AsyncWaitHandle.Close();
        
        string filename = "Level Data\\Level" + levelNum + ".sav";

        // With no saved file for this level, nothing is loaded, the mode stays as it is, and
        // Kboard.exit is set instead.
        if (container.FileExists(filename))
        {
            Stream stream = container.OpenFile(filename, FileMode.Open);
            XmlSerializer serializer = new XmlSerializer(data.GetType());
            data = (Save)serializer.Deserialize(stream);
            stream.Close();
            stream.Dispose();

            int x;
            for (x = 1; x <= 44; x++)
            {
                Robot.posStiffnessDistance[1, x] = data.animation1[x];
                Robot.posStiffnessDistance[2, x] = data.animation2[x];
                Robot.posStiffnessDistance[3, x] = data.animation3[x];
                Robot.posStiffnessDistance[4, x] = data.animation4[x];
                Robot.posStiffnessDistance[5, x] = data.animation5[x];
                Robot.posStiffnessDistance[6, x] = data.animation6[x];
                Robot.posStiffnessDistance[7, x] = data.animation7[x];
                Robot.posStiffnessDistance[8, x] = data.animation8[x];
                Robot.posStiffnessDistance[9, x] = data.animation9[x];
            }

            Androids.Game1.loadModelnum = data.loadModelNum;
            Androids.Game1.textureLoadNum = data.textureLoadNum;
            Androids.Game1.sceneryObjectScale = data.sceneryObjectScale;
            Androids.Game1.sceneryObjectPosition = data.sceneryObjectPosition;

            // Level 9 gets the same object-144 override here as when loading from the title files,
            // so both load paths give the same result.
            if (LevelEditor.loadLevelNum == 9)
            {
                Androids.Game1.sceneryObjectPosition[144].Y = 250;
                Androids.Game1.sceneryObjectScale[144].Y = 16;
            }

            Androids.Game1.sceneryObjectcolour = data.sceneryObjectcolour;
            Androids.Game1.sceneryObjectRotationY = data.sceneryObjectRotationY;
            Androids.Game1.sceneryObjectUsed = data.sceneryObjectUsed;
            Androids.Game1.sceneryModelNum = data.sceneryObjectNum;
            Androids.Game1.sceneryTextureNum = data.sceneryTextureNum;
            Androids.Game1.sceneryAlpha = data.sceneryAlpha;
            Androids.Game1.sceneryObjectType = data.sceneryObjectType;
            Androids.Game1.sceneryAdditionalData = data.sceneryAdditionalData;
            Androids.Game1.scenerySpecularPower = data.scenerySpecularPower;
            Lighting.objectEmissiveColour = data.objectEmmisiveColour;
            LevelEditor.numOfLights = data.numOfLights;
            Lighting.lightingRange = data.lightingrange;
            Lighting.lightingPosition = data.lightingPosition;
            Lighting.lightColour = data.lightColour;
            Lighting.ambientLight = data.ambientLight;
            Androids.Game1.fogOriginColour = data.fogOriginColour;
            LevelEditor.maxObjectNum = data.maxObjectNum;
            RobotAI.waypointPosition = data.waypointPosition;
            RobotAI.waypointMaxNum = data.waypointMaxNum;
            RobotAI.waypointCounter = RobotAI.waypointMaxNum;
            LevelEditor.maxNumRespawnPoints = data.maxNumRespawnPoints;
            LevelEditor.respawnPosition = data.respawnPosition;
            LevelEditor.respawnRotation = data.respawnRotation;
            LevelEditor.respawnRobotType = data.respawnRobotType;
            LevelEditor.respawnRobotRank = data.respawnRobotRank;
            CollectableItems.itemOriginPosition = data.itemPosition;
            CollectableItems.itemType = data.itemType;
            CollectableItems.itemPermanent = data.itemPemanent;
            LevelEditor.playerStartPosition = data.playerStartPosition;
            LevelEditor.playerStartRotation = data.playerStartRotation;

            LevelEditor.objectNum = LevelEditor.maxObjectNum;
            LevelEditor.oldObjectNum = LevelEditor.objectNum;

            data.loadModelNum = null;
            data.textureLoadNum = null;
            data.sceneryObjectScale = null;
            data.sceneryObjectPosition = null;
            data.sceneryObjectcolour = null;
            data.sceneryObjectRotationY = null;
            data.sceneryObjectUsed = null;
            data.sceneryObjectNum = null;
            data.sceneryTextureNum = null;
            data.sceneryAlpha = null;
            data.sceneryObjectType = null;
            data.sceneryAdditionalData = null;
            data.scenerySpecularPower = null;
            data.objectEmmisiveColour = null;
            data.lightingrange = null;
            data.lightingPosition = null;
            data.lightColour = null;
            data.waypointPosition = null;
            data.respawnPosition = null;
            data.respawnRotation = null;
            data.respawnRobotType = null;
            data.respawnRobotRank = null;
            data.itemPosition = null;
            data.itemType = null;
            data.itemPemanent = null;
            Androids.Game1.mode = 103;
        }
        else
        {
            Kboard.exit = true;
        }

        // The container is disposed on both paths, whether or not the file was found.
        container.Dispose();
    }

    /// <summary>
    /// Checks model slots 11 to 30 against the slots before them, starting at 10. Zero means an
    /// empty slot and is skipped. For example, if loadModelnum[10] and loadModelnum[12] are both 7,
    /// every scenery object from 10 to maxObjectNum that uses model 12 is switched to 10, and slot
    /// 12 is set to 0.
    /// </summary>
    static void FixModelLoadBug()       // if a level refers to the same model twice, points its scenery at the first entry and clears the duplicate
    {
        byte a;
        
        for (a = 11; a < 31; a++)
        {
            if (Androids.Game1.loadModelnum[a] > 0)
            {
                byte i;

                for (i = 10; i < a; i++)
                {
                    if (Androids.Game1.loadModelnum[a] == Androids.Game1.loadModelnum[i])
                    {
                        short k;

                        // Only scenery entries from 10 up to and including maxObjectNum are
                        // remapped, matching the range the editor fills.
                        for (k = 10; k <= LevelEditor.maxObjectNum; k++)
                        {
                            if(Androids.Game1.sceneryModelNum[k]==a){Androids.Game1.sceneryModelNum[k]=i;}
                        }

                        Androids.Game1.loadModelnum[a] = 0;
                    }
                }
            }
        }
    }
}
