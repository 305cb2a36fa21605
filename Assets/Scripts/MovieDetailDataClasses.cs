using UnityEngine;

/// <summary> Data class for a movie. This version only retrieves the ID, title and description. </summary>
public class ShortMovieDetails
{
    /// <summary> This movie's ID. </summary>
	public int ID { get; set; }

    /// <summary> This movie's title. </summary>
	public string MovieTitle { get; set; }

    /// <summary> This movie's description. </summary>
	public string MovieDescription { get; set; }
}

/// <summary> Data class for a movie. This version retrieves the ID, title, description, poster/backdrop, release date and genre info. </summary>
public class LongMovieDetails : ShortMovieDetails
{
    /// <summary> The sprite for this movie. Retrieved from the movie DB. </summary>
    public Sprite DisplaySprite { get; set; }

    /// <summary> This movie's release date. </summary>
    public string ReleaseDate { get; set; }

    /// <summary> This movie's rating score. </summary>
    public double AverageRating { get; set; }

    /// <summary> The amount of people who voted this movie. </summary>
    public int NumberOfVotes { get; set; }

    /// <summary> An array of genre names this movie has. Actually displayed on the UI. </summary>
    public string[] GenreNames { get; set; }
}
