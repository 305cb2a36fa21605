using System;

public interface IMovieDisplayView
{
    event EventHandler OnRemoveAllMoviesEvent;
    event EventHandler<int> OnSelectMovieEvent;

    /// <summary>
    /// A carousel view that adds and removes films by id and reports selections.
    /// </summary>
    void AddMovie(IImageUpdateable data);
    void RemoveMovie(IImageUpdateable data);
    void RemoveAllMovies();
}
