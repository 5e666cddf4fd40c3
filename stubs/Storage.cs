// Stand-in for Microsoft.Xna.Framework.Storage, the Xbox storage device, which MonoGame does not
// have. Only the members the game calls are here. The selector finds one connected device at
// once; a container is a folder named after it under StorageDevice.RootFolder, and a '\' in a
// file name stands for a sub-folder.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        /// <summary>Folder that holds one folder per container. A test may point it elsewhere.</summary>
        public static string RootFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Androids");

        public bool IsConnected { get { return true; } }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return new CompletedResult(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return new CompletedResult(new StorageContainer(Path.Combine(RootFolder, displayName)), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }

        class CompletedResult : IAsyncResult
        {
            public readonly object Value;

            public CompletedResult(object value, AsyncCallback callback, object state)
            {
                Value = value;
                AsyncState = state;
                if (callback != null) callback(this);
            }

            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        string PathOf(string file)
        {
            return Path.Combine(folder, file.Replace('\\', Path.DirectorySeparatorChar));
        }

        public bool FileExists(string file) { return File.Exists(PathOf(file)); }

        public void DeleteFile(string file) { File.Delete(PathOf(file)); }

        public Stream CreateFile(string file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PathOf(file)));
            return File.Create(PathOf(file));
        }

        public Stream OpenFile(string file, FileMode mode) { return File.Open(PathOf(file), mode); }

        public void Dispose() { }
    }
}
