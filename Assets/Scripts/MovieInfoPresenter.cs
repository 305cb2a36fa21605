using System.Linq;
using UnityEngine;

/// <summary> Class responsible for receiving info from the view and model and determining how to appropriately fit pieces together. </summary>
public class MovieInfoPresenter
{
    IModel modelData;
    IMovieInfoView movieInfoDisplay;

    public MovieInfoPresenter(IModel model, IMovieInfoView movieInfoView)
    {
        modelData = model;
        movieInfoDisplay = movieInfoView;

        SubscribeToEvents();
    }

    /// <summary> Find the movie data that matches the current selected movie info, then load the next scene. </summary>
    private void MovieInfoDisplay_OnShowMoreDetailsEvent(object sender, System.EventArgs e)
    {
        // Matches on CurrentlySelectedMovieID, which is set when a carousel movie is selected.
        // With no match, nothing happens.
        IMovieData data = modelData.CurrentMovieData.FirstOrDefault(x => x.id == modelData.CurrentlySelectedMovieID);

        if (data != null)
        {
            LongMovieDetails details = MovieDetailsFactory.CreateLongMovieDetails(data, modelData.AllGenres);

            // Stored on the singleton because LoadScene unloads this scene's objects. A
            // PersistentData object must already have run Awake.
            PersistentData.Instance.SetMovieData(details);

            // Must match a scene name in the build settings.
            UnityEngine.SceneManagement.SceneManager.LoadScene(Constants.LONG_DETAILS_DISPLAY_SCENE_NAME);
        }
    }

    /// <summary> Subscribes to all events. </summary>
    private void SubscribeToEvents()
    {
        movieInfoDisplay.OnShowMoreDetailsEvent += MovieInfoDisplay_OnShowMoreDetailsEvent;
    }

    /// <summary> Unsubscribes from all events if this object is to be destroyed. </summary>
    public void Dispose()
    {
        movieInfoDisplay.OnShowMoreDetailsEvent -= MovieInfoDisplay_OnShowMoreDetailsEvent;
    }
}
