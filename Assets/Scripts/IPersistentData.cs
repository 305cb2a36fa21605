/// <summary>
/// Holds one long-form movie details object for reading after a scene change.
/// </summary>
public interface IPersistentData
{
    LongMovieDetails LongFormMovieDetails { get; }

    void SetMovieData(LongMovieDetails movieDetails);
}
