/*
 * Contract for a view that adds and removes movies and reports selected movie ids.
 */
using System;

public interface IMovieDisplayView
{
    event EventHandler OnRemoveAllMoviesEvent;
    event EventHandler<int> OnSelectMovieEvent;

    void AddMovie(IImageUpdateable data);
    void RemoveMovie(IImageUpdateable data);
    void RemoveAllMovies();
}
