/*
 * Genre list JSON shapes; id matches entries of a movie's genre_ids.
 */
using System.Collections.Generic;

public class GenreRoot
{
    public List<Genre> genres { get; set; }
}

public class Genre
{
    public int id { get; set; }
    public string name { get; set; }
}
