/*
 * Builds request URLs for the movie API from fixed templates. It swaps the key token for
 * Constants.API_KEY and the default API root for the configured one. Image URLs are built from a
 * base URL that is cached in memory and in PlayerPrefs.
 */
using UnityEngine;

public class URLCreator : MonoBehaviour
{
    public const string genreURL = "https://api.themoviedb.org/3/genre/movie/list?api_key=<<api_key>>&language=en-US";

    private static string imageBaseURL;

    private static readonly string popularMoviesURL = "https://api.themoviedb.org/3/movie/popular?api_key=<<api_key>>&language=en-US&page=1";
    private static readonly string configurationURL = "https://api.themoviedb.org/3/configuration?api_key=<<api_key>>";

    //The MOVIE_API_URL environment variable, when set, replaces the API root of the templates.
    private const string DEFAULT_API_ROOT = "https://api.themoviedb.org/3";
    /// <summary>
    /// This is read on every URL build. Only an unset variable falls back to the default, so a
    /// variable that is set but empty leaves the URLs with no root at all.
    /// </summary>
    private static string ApiRoot { get { return System.Environment.GetEnvironmentVariable("MOVIE_API_URL") ?? DEFAULT_API_ROOT; } }

    //This key is used to save the image base URL to player preferences, 
    //which we do because retrieving the image base URL requires a network request
    private const string BASE_URL_KEY = "Image Base URL";

    public static string ImageBaseURL
    {
        get
        {
            // The in-memory value wins. PlayerPrefs is read only while that value is null or
            // empty, and if no key is stored the getter returns it unchanged.
            if (string.IsNullOrEmpty(imageBaseURL))
            {
                if (PlayerPrefs.HasKey(BASE_URL_KEY))
                {
                    imageBaseURL = PlayerPrefs.GetString(BASE_URL_KEY);
                }
            }
            return imageBaseURL;
        }
        set
        {
            imageBaseURL = value;
            PlayerPrefs.SetString(BASE_URL_KEY, imageBaseURL);
        }
    }

    public static string GetPopularMovieURL()
    {
        // The key is replaced before the root, and swapping the root works because each template
        // begins with DEFAULT_API_ROOT.
        return popularMoviesURL.Replace(Constants.API_KEY_REPLACEMENT_KEY, Constants.API_KEY).Replace(DEFAULT_API_ROOT, ApiRoot);
    }

    public static string GetConfigurationURL()
    {
        return configurationURL.Replace(Constants.API_KEY_REPLACEMENT_KEY, Constants.API_KEY).Replace(DEFAULT_API_ROOT, ApiRoot);
    }

    public static string GetImageURL(string filePath, string fileSize)
    {
        // No separators are added: a base "B/", size "w500" and path "/p.jpg" give "B/w500/p.jpg".
        return ImageBaseURL + fileSize + filePath;
    }

    public static string GetGenreURL()
    {
        return genreURL.Replace(Constants.API_KEY_REPLACEMENT_KEY, Constants.API_KEY).Replace(DEFAULT_API_ROOT, ApiRoot);
    }
}
