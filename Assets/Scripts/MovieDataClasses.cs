using System.Collections.Generic;
using UnityEngine;

//Object classes for undeserialized movie data - SHORT FORM (used in list).

/// <summary> This whole file is for setting up the desearialization of the Popular Movies JSON. </summary>

/// <summary> Record holding the "Root" object in the JSON. From here you can access all the data we want.. </summary>
public class PopularMovieListRoot
{
    /// <summary> The current page of data we are on of total_pages. </summary>
	public int page { get; set; }

    /// <summary> The list of movie data from the web request. Each one of these is represented by a MovieData object. </summary>
	public List<MovieData> results { get; set; }

    /// <summary> How many pages of popular results we could fetch. </summary>
	public int total_pages { get; set; }

    /// <summary> Total number of popular movies returned - this will typically be a factor 20 value. </summary>
	public int total_results { get; set; }
}

/// <summary> Represents the data about a single movie. </summary>
public class MovieData : IMovieData, IImageUpdateable
{
    private Sprite displaySprite;

    /// <summary>
    /// Property names match the JSON keys of each entry in the results array, which is how
    /// Newtonsoft fills them.
    /// </summary>
    public bool adult { get; set; }
    public string backdrop_path { get; set; }
    public List<int> genre_ids { get; set; }
    public int id { get; set; }
    public string original_language { get; set; }
    public string original_title { get; set; }
    public string overview { get; set; }
    public double popularity { get; set; }
    public string poster_path { get; set; }
    public string release_date { get; set; }
    public string title { get; set; }
    public bool video { get; set; }
    public double vote_average { get; set; }
    public int vote_count { get; set; }

    public Sprite DisplaySprite
    {
        get { return displaySprite; }
        set
        {
            // The event fires on every set, including a repeated or null value, with this movie as
            // sender.
            displaySprite = value;

            OnSpriteUpdatedEvent?.Invoke(this, displaySprite);
        }
    }

    public event System.EventHandler<Sprite> OnSpriteUpdatedEvent;
}
