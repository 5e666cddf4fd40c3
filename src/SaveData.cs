/*
 * Saves and loads the game's options bytes and level-unlock flags as an XML file named
 * OptionsAndLevels.sav in the "L.A.R.ASave" storage container. Both methods block while the
 * container opens and dispose it before returning. Loading replaces Game1's arrays only when the
 * file exists.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Androids;

/// <summary>
/// XmlSerializer writes these public fields under their names, so renaming one would leave that
/// value in older saves unread.
/// </summary>
public class SaveData
{
    public byte[] optionsData = new byte[3];
    public bool[] levelUnlocked = new bool[10];



    /// <summary>
    /// Writes Game1's current arrays, deleting any existing file first so CreateFile starts empty.
    /// </summary>
    public static void DoSaveGame(StorageDevice device)
    {
        SaveData data = new SaveData();
        data.optionsData = Game1.optionsData;
        data.levelUnlocked = Game1.levelUnlocked;

        IAsyncResult result = device.BeginOpenContainer("L.A.R.ASave", null, null);

        // Blocks the calling thread until the container is open.
        result.AsyncWaitHandle.WaitOne();
        StorageContainer container = device.EndOpenContainer(result);
        result.AsyncWaitHandle.Close();

        string filename = "OptionsAndLevels.sav";
        if (container.FileExists(filename))
        {
            container.DeleteFile(filename);
        }

        Stream stream = container.CreateFile(filename);

        System.Xml.Serialization.XmlSerializer serializer =
            new System.Xml.Serialization.XmlSerializer(data.GetType());

        serializer.Serialize(stream, data);
        stream.Close();
        stream.Dispose();

        container.Dispose();
    }

    /// <summary>
    /// If no save file exists, or it cannot be read, Game1's current options and unlocks are left
    /// unchanged.
    /// </summary>
    public static void DoLoadGame(StorageDevice device)
    {
        SaveData data = new SaveData();

        IAsyncResult result = device.BeginOpenContainer("L.A.R.ASave", null, null);

        result.AsyncWaitHandle.WaitOne();
        StorageContainer container = device.EndOpenContainer(result);
        result.AsyncWaitHandle.Close();


        string filename = "OptionsAndLevels.sav";
        if (container.FileExists(filename))
        {

            Stream stream = container.OpenFile(filename, FileMode.Open);

            System.Xml.Serialization.XmlSerializer serializer =
                new System.Xml.Serialization.XmlSerializer(data.GetType());


            try
            {
                // XmlSerializer reports malformed XML as InvalidOperationException; other
                // exceptions pass to the caller.
                data = (SaveData)serializer.Deserialize(stream);
            }
            catch (InvalidOperationException)
            {
                // A damaged or cut-short file keeps the current options and unlocks.
                data.optionsData = Game1.optionsData;
                data.levelUnlocked = Game1.levelUnlocked;
            }
            stream.Close();
            stream.Dispose();

            // The deserialized arrays replace Game1's, with lengths taken from the file.
            Game1.optionsData = data.optionsData;
            Game1.levelUnlocked = data.levelUnlocked;
        }

        container.Dispose();
    }
}
