using UnityEngine;

/// <summary> Used for persisting data between scenes. </summary>
public class PersistentData : MonoBehaviour, IPersistentData
{
    public static PersistentData Instance;

    LongMovieDetails movieDetails;

    /// <summary> Retrieve the long form movie details. </summary>
    public LongMovieDetails LongFormMovieDetails { get { return movieDetails; } }

    private void Awake()
    {
        // A copy created by reloading a scene destroys its own GameObject, so only the first
        // instance survives and keeps its data.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void SetMovieData(LongMovieDetails details)
    {
        movieDetails = details;
    }
}
