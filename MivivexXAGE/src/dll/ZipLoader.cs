using System;
using System.IO;
using Microsoft.Xna.Framework.Content;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// A ContentManager that reads the XNB from streamFromZip when the caller has set it, and
    /// otherwise from its root folder.
    /// </summary>
    public class ZipLoader : ContentManager
    {
        public Stream streamFromZip;

        public ZipLoader(IServiceProvider services, string rootDirectory)
            : base(services, rootDirectory)
        {
        }

        /// <summary>
        /// An asset read from a stream is not cached by name: the same name may be loaded again
        /// after TextureBank disposed it. Its graphics resources are still disposed by Unload.
        /// </summary>
        public override T Load<T>(string assetName)
        {
            if (streamFromZip == null)
                return base.Load<T>(assetName);
            return ReadAsset<T>(assetName, null);
        }

        protected override Stream OpenStream(string assetName)
        {
            if (streamFromZip != null)
                return streamFromZip;
            return base.OpenStream(assetName);
        }
    }
}
