/*
 * Two-tier sprite cache keyed by file name: an in-memory dictionary capped at ten sprites, backed
 * by texture files in an ImageCache folder under the persistent data path. Lookups check memory
 * first, then load the file from disk and build a centered sprite; sprites loaded from disk are
 * not added back to memory. Dispose destroys the cached sprites and their textures, then deletes
 * the folder and its files.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ImageCache
{
    private Dictionary<string, Sprite> localCache = new Dictionary<string, Sprite>();

    TextureSerializer textureSerializer;
    private readonly string saveDataFilePath;

    /// <summary>
    /// Once ten sprites are held, further CacheImageLocally calls are ignored; nothing is evicted.
    /// </summary>
    private const int MAX_CACHE_SIZE = 10;

    public ImageCache()
    {
        //Create directory path.
        saveDataFilePath = Application.persistentDataPath + "/ImageCache";

        if (!Directory.Exists(saveDataFilePath))
        {
            Directory.CreateDirectory(saveDataFilePath);
        }

        textureSerializer = new TextureSerializer(saveDataFilePath);
    }

    /// <summary>
    /// True if the name is in memory or a file with that name exists; the file may still fail to
    /// load, so RetrieveCachedSprite can return null.
    /// </summary>
    public bool IsImageCached(string fileName)
    {
        if (localCache.ContainsKey(fileName))
        {
            return true;
        }

        return DoesImageExistOnFile(fileName);
    }

    private bool DoesImageExistOnFile(string fileName)
    {
       return File.Exists(saveDataFilePath + "/" + fileName);
    }

    public Sprite RetrieveCachedSprite(string fileName)
    {
        Sprite sprite = null;

        //Attempt to get it from local cache.
        try
        {
            localCache.TryGetValue(fileName, out sprite);
        }
        catch
        {
            //It wasn't in local cache.
        }

        if (sprite != null)
        {
            return sprite;
        }

        //Attempt to load it from file.
        try
        {
            // Any exception while loading from disk leaves sprite null, which callers treat as a
            // miss.
            sprite = LoadSpriteFromFile(fileName);
        }
        catch
        {
            //It wasn't on disk.
        }

        return sprite;
    }

    public void CacheImageLocally(string fileName, Sprite sprite)
    {
        if (CanAddToLocalCache(fileName))
        {
            localCache.Add(fileName, sprite);
        }
    }

    private bool CanAddToLocalCache(string fileName)
    {
        if (localCache.ContainsKey(fileName) || localCache.Count >= MAX_CACHE_SIZE)
        {
            return false;
        }

        return true;
    }

    public void CacheImageToDisk(string fileName, Texture2D texture)
    {
        textureSerializer.SaveTextureToDisk(fileName, texture);
    }

    private Sprite LoadSpriteFromFile(string fileName)
    {
        Texture2D texture = textureSerializer.LoadTextureFromDisk(fileName);

        // The rect covers the whole texture and the pivot (0.5, 0.5) centers the sprite.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        return sprite;
    }

    private void ClearCacheOnDisk()
    {
        if (Directory.Exists(saveDataFilePath))
        {
            string[] paths = Directory.GetFiles(saveDataFilePath);

            foreach (string path in paths)
            {
                File.Delete(path);
            }

            // Files are deleted first because Directory.Delete without the recursive flag fails on
            // a non-empty folder.
            Directory.Delete(saveDataFilePath);
        }
    }

    public void ClearLocalCache()
    {
        // Copied to an array so the sprites can still be reached after the dictionary is cleared.
        Sprite[] spritesToDestroy = System.Linq.Enumerable.ToArray(localCache.Values);
        localCache.Clear();

        for (int i = spritesToDestroy.Length - 1; i >= 0; i--)
        {
            GameObject.Destroy(spritesToDestroy[i].texture);
            GameObject.Destroy(spritesToDestroy[i]);
            spritesToDestroy[i] = null;
        }
    }

    public void Dispose()
    {
        ClearLocalCache();
        ClearCacheOnDisk();
    }
}
