/*
 * The filter selection carried by filter events: the chosen genres.
 */
using System.Collections.Generic;

public struct FilterParameters
{
    public IEnumerable<Genre> Genres;
}
