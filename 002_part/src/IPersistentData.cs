/// <summary>
/// Carries long movie details across a scene load for the detail screen.
/// </summary>
public interface IPersistentData
{
    LongMovieDetails LongFormMovieDetails { get; }

    void SetMovieData(LongMovieDetails movieDetails);
}
