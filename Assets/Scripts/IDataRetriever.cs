/*
 * Contract for fetching popular movies, delivered later through OnRetrievedMovieDataEvent rather
 * than returned.
 */
using System;

public interface IDataRetriever
{
    void GetPopularMovieData();

    event EventHandler<MovieData[]> OnRetrievedMovieDataEvent;
}
