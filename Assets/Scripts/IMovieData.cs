using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One film's details, plus the image id and sprite from IImageUpdateable.
/// </summary>
public partial interface IMovieData : IImageUpdateable
{
    bool adult { get; }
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
