using System;
using System.Collections.Generic;

/// <summary>
/// Contract the presenters depend on instead of MovieDataModel directly.
/// The model the presenters observe; loading start and finish drive the loading screen.
/// </summary>
public interface IModel
{
    List<Genre> AllGenres { get; set; }
    
    event EventHandler<IMovieData> OnNewMovieAddedEvent;
    event EventHandler OnStartLoadingMovieDataEvent;
    event EventHandler OnFinishedLoadingMovieDataEvent;
    event EventHandler OnUpdateFilterSet;
    IEnumerable<IMovieData> CurrentMovieData { get; }
    int CurrentlySelectedMovieID { get; set; }
}
