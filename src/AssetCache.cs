/*
 * Loads named assets on first request and keeps them in a dictionary keyed by asset name, so later
 * lookups return the same instance. Subclasses supply only the loading step. TextureCache loads
 * Texture2D through the game's content manager and can also take textures that were built
 * elsewhere. Clear disposes everything cached, empties the dictionary and unloads the content
 * manager.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Xclna.Xna.Animation;
using Xclna.Xna.Animation.ContentReaders;
#endregion

namespace XNAseries2
{
    //3Dモデルとテクスチャ用
    //Tはモデル(Microsoft.Xna.framework.Graphics.Model)かテクスチャ(Microsoft.Xna.Framework.Texture2D)のどちらか
    //IDisposableはデストラクタと同等のDisposeメソッドを持つインターフェイスです
    public abstract class AssetCache<T> where T : IDisposable
    {
        protected abstract T LoadAsset(string AssetName);

        /// <summary>
        /// Keyed by the exact asset name passed to the indexer or to CacheTexture.
        /// </summary>
        protected Dictionary<string, T> Cache = new Dictionary<string, T>();

        protected Game game;
        public Game GameInstance
        {
            get { return game; }
        }

        public AssetCache(Game game) { this.game = game; }

        //　アセットへのアクセス
        //アセットが読み込まれてなければ、読み込むメソッドです
        public T this[string assetName]
        {
            get
            {
                T value;
                // On a miss the asset is loaded once and stored, so a second request with the same
                // name skips LoadAsset.
                if (!Cache.TryGetValue(assetName, out value))
                {
                    value = LoadAsset(assetName);
                    Cache.Add(assetName, value);
                }

                return value;
            }
        }

        //　指定した文字列を含むアセットを探す
        public T FindSimilar(string partialAssetName)
        {
            // Returns the value of the first key, in the dictionary's enumeration order, that
            // contains the given text. Only assets already cached are searched, and default(T),
            // which is null for the texture cache, comes back when none match.
            foreach (var asset in Cache.Keys)
            {
                if (asset.Contains(partialAssetName))
                {
                    return Cache[asset];
                }
            }

            return default(T);
        }

        public void Clear()
        {
            foreach (T asset in Cache.Values) { asset.Dispose(); }
            Cache.Clear();
            // The content manager drops them too, so the next request loads a fresh instance.
            game.Content.Unload();
        }
    }

    public class TextureCache : AssetCache<Texture2D>
    {
        public TextureCache(Game game) : base(game) { }

        // Texture2Dを読み込んで返す
        protected override Texture2D LoadAsset(string AssetName)
        {
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)GameInstance.Services.GetService(typeof(IGraphicsDeviceService));
            return game.Content.Load<Texture2D>(AssetName);
        }

        /// <summary>
        /// Dictionary.Add throws if the name is already cached, whether it came from an earlier
        /// indexer load or an earlier call here.
        /// </summary>
        public void CacheTexture(string TextureName, Texture2D texture)
        {
            Cache.Add(TextureName, texture);
        }
    }
}
