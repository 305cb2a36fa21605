using System;
using System.Collections.Generic;

/// <summary>
/// The model the presenters observe; loading start and finish drive the loading screen.
/// </summary>
public interface IModel
{
    IEnumerable<IMovieData> CurrentMovieData { get; }

    int CurrentlySelectedMovieID { get; set; }

    event EventHandler<IMovieData> OnNewMovieAddedEvent;

    event EventHandler OnStartLoadingMovieDataEvent;

    event EventHandler OnFinishedLoadingMovieDataEvent;

    List<Genre> AllGenres { get; }

    event EventHandler OnUpdateFilterSet;
}
