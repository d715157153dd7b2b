using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
    /// <summary>
    /// Textures and their alpha maps by asset name. Adding a name again replaces its entry.
    /// </summary>
    public class TextureBank
    {
        private Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        private Dictionary<string, BooleanMatrix> alphaMaps = new Dictionary<string, BooleanMatrix>();

        public void AddTexture(string assetName, Texture2D texture, BooleanMatrix alphaMap)
        {
            textures[assetName] = texture;
            alphaMaps[assetName] = alphaMap;
        }

        /// <summary>
        /// Returns null, with a null alpha map, for a name not in the bank.
        /// </summary>
        public Texture2D GetTexture(string assetName, out BooleanMatrix alphaMap)
        {
            alphaMaps.TryGetValue(assetName, out alphaMap);
            Texture2D texture;
            textures.TryGetValue(assetName, out texture);
            return texture;
        }

        /// <summary>
        /// Disposes the texture and forgets the name. A room without a texture passes null.
        /// </summary>
        public void DisposeOfTexture(string textureRef)
        {
            Texture2D texture;
            if (textureRef == null || !textures.TryGetValue(textureRef, out texture))
                return;

            if (texture != null)
                texture.Dispose();
            textures.Remove(textureRef);
            alphaMaps.Remove(textureRef);
        }
    }
}
