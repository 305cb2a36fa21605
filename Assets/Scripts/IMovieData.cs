using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One film's details, plus the image id and sprite from IImageUpdateable.
/// Read-only view of a movie for presenters and views. Only DisplaySprite can be written through
/// it, so the image retriever can assign it.
/// </summary>
public interface IMovieData : IImageUpdateable
{
    bool adult { get; }
    string backdrop_path { get; }
    List<int> genre_ids { get; }
    string original_language { get; }
    string original_title { get; }
    string overview { get; }
    double popularity { get; }
    string poster_path { get; }
    string release_date { get; }
    string title { get; }
    bool video { get; }
    double vote_average { get; }
    int vote_count { get; }
}
