using System.Collections.Generic;

/// <summary> Data class for movie info. Holds our list of movies for use across presenters. </summary>
public class MovieDataModel : IModel
{
    /// <summary>
    /// Holds every movie from the latest batch and is what CurrentMovieData returns.
    /// </summary>
    private List<MovieData> storedMovieData = new List<MovieData>();
    private List<MovieData> movieDataToDisplay = new List<MovieData>();

    /// <summary> Event raised when new movie data has been stored. Use this as the signal to begin processing UI elements that use MovieData. </summary>
    public event System.EventHandler<IMovieData> OnNewMovieAddedEvent;

    /// <summary> We will use this to alert the UI to show any loading indicators. </summary>
    public event System.EventHandler OnStartLoadingMovieDataEvent;

    /// <summary> We will use this to alert the UI to hide any loading indicators. </summary>
    public event System.EventHandler OnFinishedLoadingMovieDataEvent;

    /// <summary> Use this to alert the UI that there are new Filter Parameters created. </summary>
    public event System.EventHandler OnUpdateFilterSet;

    IDataRetriever movieDataRetrievalService;

    public MovieDataModel(IDataRetriever dataRetrievalService)
    {
        movieDataRetrievalService = dataRetrievalService;
        // Subscribed for the model's lifetime; Dispose removes it.
        movieDataRetrievalService.OnRetrievedMovieDataEvent += MovieDataRetrievalService_OnRetrievedMovieDataEvent;
    }

    /// <summary> Signals that loading has started, then asks the retrieval service for the popular movie data. </summary>
    public void GetMovieData()
    {
        OnStartLoadingMovieDataEvent?.Invoke(this, new System.EventArgs());
        
        movieDataRetrievalService.GetPopularMovieData();
    }

    /// <summary> Event handler for the movie data retrieval service. </summary>
    private void MovieDataRetrievalService_OnRetrievedMovieDataEvent(object sender, MovieData[] movieData)
    {
        // Raised before Clear so listeners that remove displayed movies still see the previous
        // batch through CurrentMovieData.
        OnFinishedLoadingMovieDataEvent?.Invoke(this, new System.EventArgs());
        storedMovieData.Clear();
        movieDataToDisplay.Clear();

        foreach (MovieData data in movieData)
        {
            // Each new movie raises OnNewMovieAddedEvent as it is added, so views fill in while
            // the loop runs.
            AddMovie(data);
        }

        // Raised after the whole batch is added. The AllGenres setter raises it too, because
        // genres and movies can arrive in either order.
        OnUpdateFilterSet?.Invoke(this, new System.EventArgs());

    }

    /// <summary> Add a movie to this data model. </summary>
    public void AddMovie(MovieData data)
    {
        // Contains compares references, since MovieData does not override Equals. Two objects with
        // the same id are both kept.
        if (!storedMovieData.Contains(data))
        {
            storedMovieData.Add(data);
            movieDataToDisplay.Add(data);

            OnNewMovieAddedEvent?.Invoke(this, data);
        }
    }

    public void RemoveMovieFromDisplay(MovieData data)
    {
        if (storedMovieData.Contains(data))
        {
            movieDataToDisplay.Remove(data);
        }
    }

    /// <summary> All known genres. Setting them alerts the UI that the filter set has changed. </summary>
    public List<Genre> AllGenres
    {
        get { return allGenres; }
        set
        {
            allGenres = value;
                
            OnUpdateFilterSet?.Invoke(this, new System.EventArgs());
        }
    }

    /// <summary> Directly access the current movie data. </summary>
    public IEnumerable<IMovieData> CurrentMovieData
    {
        // Returns the live list, not a copy, so it changes when the next batch arrives.
        get { return storedMovieData; }
    }
    private List<Genre> allGenres;

    /// <summary> This property is accessed by the presenters as a means of passing the currently selected movie from the model to the view. </summary>
    public int CurrentlySelectedMovieID { get; set; }

    /// <summary> Since this data model's event is subscribed to globally, you need to unsubscribe when this is destroyed. </summary>
    public void Dispose()
    {
        if (movieDataRetrievalService != null)
        {
            movieDataRetrievalService.OnRetrievedMovieDataEvent -= MovieDataRetrievalService_OnRetrievedMovieDataEvent;
        }
    }
}
