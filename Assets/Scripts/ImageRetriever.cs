using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary> Manages the retrieval of images for given movies. </summary>
public class ImageRetriever : MonoBehaviour
{
    [SerializeField]
    private bool useImageCache = true;

    private ImageCache imageCache;
    /// <summary>
    /// Size segment passed to URLCreator when the poster URL is built.
    /// </summary>
    private const string IMAGE_SIZE = "w500";
    
    private void Awake()
    {
        imageCache = new ImageCache();
    }

    /// <summary> Creates a Sprite for the given movie data. </summary>
    /// <param name="movieData"> The movie we want to set the Sprite for. </param>
    public void CreateSpriteFromMovieData(IMovieData movieData)
    {
        //If we don't want to use image caching, skip right to retrieving the image.
        if (useImageCache && imageCache.IsImageCached(movieData.poster_path))
        {
            // poster_path is both the memory key and the file name on disk.
            Sprite cachedSprite = imageCache.RetrieveCachedSprite(movieData.poster_path);

            //We successfully retrieved the sprite from cache. Return early.
            if (cachedSprite != null)
            {
                movieData.DisplaySprite = cachedSprite;
                return;
            }
        }

        // Reached when caching is off, nothing is cached, or the cached lookup returned null. The
        // sprite is then set later by the coroutine.
        string imageURL = URLCreator.GetImageURL(movieData.poster_path, IMAGE_SIZE);
        StartCoroutine(GetTexture(imageURL, movieData));
    }

    /// <summary> IEnumerator for getting the texture at the medium size at the given URL string. </summary>
    /// <param name="url"> URL for the texture. (The poster path of a movie.) </param>
    /// <param name="movieData">The movie data we should add the Sprite to after retrieval.</param>
    private IEnumerator GetTexture(string url, IMovieData movieData)
    {
        UnityWebRequest webRequest = UnityWebRequestTexture.GetTexture(url);

        yield return webRequest.SendWebRequest();

        if (webRequest.isNetworkError || webRequest.isHttpError)
        {
            Debug.LogError(webRequest.error);
        }
        else
        {
            Texture2D newTexture = ((DownloadHandlerTexture)webRequest.downloadHandler).texture;

            // Saved to disk even when useImageCache is off.
            imageCache.CacheImageToDisk(movieData.poster_path, newTexture);

            if (newTexture != null)
            {
                Sprite sprite = Sprite.Create(newTexture, new Rect(0, 0, newTexture.width, newTexture.height), new Vector2(0.5f, 0.5f));

                // Setting DisplaySprite raises the movie's sprite-updated event, which is how
                // views learn the image has arrived.
                movieData.DisplaySprite = sprite;

                imageCache.CacheImageLocally(movieData.poster_path, sprite);
            }
        }

        webRequest.Dispose();
    }

    private void OnApplicationQuit()
    {
        if (imageCache != null)
        {
            // Clears memory and deletes the disk folder, so posters are downloaded again on the
            // next launch.
            imageCache.Dispose();
        }
    }
}
