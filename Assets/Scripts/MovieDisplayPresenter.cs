using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary> Acts as a go-between for movie data and movie display (the carousel). </summary>
public class MovieDisplayPresenter
{
    IModel modelData;
    IMovieDisplayView movieDisplay;
    IMovieInfoView movieInfoView;

    ImageRetriever imageRetriever;

    public MovieDisplayPresenter(IModel model, IMovieDisplayView movieDisplayView, IMovieInfoView infoView, ImageRetriever imgRetriever)
    {
        modelData = model;
        movieDisplay = movieDisplayView;
        movieInfoView = infoView;
        imageRetriever = imgRetriever;

        SubscribeToEvents();
    }

    /// <summary> Event subscription. Once we receive new movie data from the model, add it to the display. </summary>
    private void Model_OnNewMovieAddedEvent(object sender, IMovieData data)
    {
        if (movieDisplay == null)
        {
            return;
        }

        // The movie is added to the view before its sprite is requested. A cached sprite is
        // assigned synchronously inside CreateSpriteFromMovieData and raises its event straight
        // away.
        movieDisplay.AddMovie(data);

        imageRetriever.CreateSpriteFromMovieData(data);
    }

    /// <summary> Remove all movies from the display. </summary>
    private void ModelData_OnFinishedLoadingMovieDataEvent(object sender, System.EventArgs e)
    {
        RemoveAllMoviesFromDisplay();
    }

    /// <summary> Remove all movies from the display. </summary>
    private void MovieDisplay_OnRemoveAllMoviesEvent(object sender, System.EventArgs e)
    {
        RemoveAllMoviesFromDisplay();
    }

    /// <summary> Remove every currently stored movie from the display. </summary>
    private void RemoveAllMoviesFromDisplay()
    {
        // Removes only the movies the model holds now. On finish-loading this runs before the
        // model clears its list, so the previous batch is the one removed.
        IEnumerable<IMovieData> movieData = modelData.CurrentMovieData;

        foreach (IMovieData data in movieData)
        {
            movieDisplay.RemoveMovie(data);
        }
    }

    private void MovieDisplay_OnSelectMovieEvent(object sender, int movieID)
    {
        // Stored even when no movie matches, because MovieInfoPresenter reads it later to find the
        // movie for the detail screen.
        modelData.CurrentlySelectedMovieID = movieID;
        IMovieData dataToDisplay = modelData.CurrentMovieData.FirstOrDefault(x => x.id == movieID);

        // An unknown id leaves the info view unchanged.
        if (dataToDisplay != null)
        {
            ShortMovieDetails shortInfo = MovieDetailsFactory.CreateShortMovieDetails(dataToDisplay);
            movieInfoView.DisplayShortMovieDetails(shortInfo);
        }
    }

    /// <summary> Add event handlers to their appropriate events. </summary>
    private void SubscribeToEvents()
    {
        modelData.OnNewMovieAddedEvent += Model_OnNewMovieAddedEvent;

        modelData.OnFinishedLoadingMovieDataEvent += ModelData_OnFinishedLoadingMovieDataEvent;

        movieDisplay.OnRemoveAllMoviesEvent += MovieDisplay_OnRemoveAllMoviesEvent;
        movieDisplay.OnSelectMovieEvent += MovieDisplay_OnSelectMovieEvent;
    }

    /// <summary> Unsubscribe to all events if the subscribers are to be destroyed. </summary>
    public void Dispose()
    {
        if (modelData != null)
        {
            modelData.OnNewMovieAddedEvent -= Model_OnNewMovieAddedEvent;
            modelData.OnFinishedLoadingMovieDataEvent -= ModelData_OnFinishedLoadingMovieDataEvent;
        }

        if (movieDisplay != null)
        {
            movieDisplay.OnRemoveAllMoviesEvent -= MovieDisplay_OnRemoveAllMoviesEvent;
            movieDisplay.OnSelectMovieEvent -= MovieDisplay_OnSelectMovieEvent;
        }
    }
}
