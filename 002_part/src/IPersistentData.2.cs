public interface IPersistentData
{
    /// <summary>
    /// Must be filled before the long details scene loads and reads it.
    /// </summary>
    LongMovieDetails LongFormMovieDetails { get; }
}
