// Stand-in for Microsoft.Xna.Framework.Storage, the XNA 4 storage API that MonoGame 3.8 dropped.
// The one device is the user's data folder, always connected; a container is a folder there
// named after the container, and its files are real files.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.Storage
{
    public enum StorageDeviceSelectorEventResponse
    {
    }

    public class StorageDevice
    {
        /// <summary>
        /// Settable in this stub, unlike XNA, where IsConnected is read-only.
        /// </summary>
        public bool IsConnected { get; set; } = true;

        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return Complete(new StorageDevice(), callback);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), displayName);
            Directory.CreateDirectory(path);
            return Complete(new StorageContainer(path), callback);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return ((Task<StorageContainer>)result).Result;
        }

        /// <summary>
        /// The Begin methods drop their state argument, so the returned task's AsyncState is null
        /// in this stub, whereas in XNA the result carries the state passed in.
        /// </summary>
        private static Task<T> Complete<T>(T value, AsyncCallback callback)
        {
            Task<T> task = Task.FromResult(value);
            callback?.Invoke(task);
            return task;
        }
    }

    public class StorageContainer : IDisposable
    {
        private readonly string path;

        internal StorageContainer(string path)
        {
            this.path = path;
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(path, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(path, file), fileMode);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(path, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(path, file));
        }

        public string[] GetFileNames()
        {
            return GetFileNames("*");
        }

        /// <summary>
        /// The files' full paths, which the callers strip to the name.
        /// </summary>
        public string[] GetFileNames(string searchPattern)
        {
            return Directory.GetFiles(path, searchPattern);
        }

        public void Dispose()
        {
        }
    }
}
