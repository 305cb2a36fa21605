using UnityEngine;

/// <summary> 
/// Entry point for centre list data display. 
/// This class handles the brunt of the work for initializing the movie data for display in the UI.
/// Expections are <see cref="ImageCarousel"/> and <see cref="ImageRetriever"/>. They work separately underneath the Presenter and View hierarchy. 
/// When we receive movie data, for each new movie we tell image retriever to go ahead and try to retrieve an image for a given movie data.
/// </summary>
public class PopularMovieDisplayBootstrap : MonoBehaviour
{
    /// <summary>
    /// Wipes all PlayerPrefs in Awake, not just configuration keys.
    /// </summary>
    [SerializeField]
    private bool clearConfigDataOnStart = false;

    [SerializeField]
    private ImageCarousel imageCarousel;

    [SerializeField]
    private WebRequestHandler webRequestHandler;

    [SerializeField]
    private ImageRetriever imageRetriever;

    [SerializeField]
    private MovieInfoDisplay movieInfoDisplay;

    [SerializeField]
    private UIInfoDisplay uiInfoDisplay;

    [SerializeField]
    private FilterResultsView filterResultsView;

    /// <summary>
    /// When true, configuration is fetched again even if ImageBaseURL is already set.
    /// </summary>
    bool shouldRefreshConfigurationData = false;

    MovieDataModel dataModel;
    MovieDisplayPresenter movieDisplayPresenter;
    MovieInfoPresenter movieInfoPresenter;
    UIInfoPresenter uiInfoPresenter;
    FilterResultsPresenter filterResultsPresenter;

    private void Awake()
    {
        //Delete playerprefs, if clearing on start-up is desired.
        if (clearConfigDataOnStart)
        {
            PlayerPrefs.DeleteAll();
        }

        // Decided once here; it chooses which path requests movie data below.
        bool shouldGetConfigurationData = ShouldGetConfigurationData();

        if (shouldGetConfigurationData)
        {
            GetConfigurationData();
        }

        // Genres are requested on both paths, regardless of configuration.
        GetGenreData();

        // The response callbacks above use dataModel, which exists only after this call.
        CreatePresenters();

        //If we shouldn't get configuration data, get movie data.
        if (!shouldGetConfigurationData)
        {
            // With a known base URL, movies are requested now. Otherwise OnGetConfigurationText
            // requests them after setting the base URL, so poster URLs are not built before it
            // exists.
            dataModel.GetMovieData();
        }
    }

    /// <summary> Creates all presenters. </summary>
    void CreatePresenters()
    {
        PopularMovieDataRetrievalService movieDataRetrievalService = new PopularMovieDataRetrievalService(webRequestHandler);

        dataModel = new MovieDataModel(movieDataRetrievalService);
        movieDisplayPresenter = new MovieDisplayPresenter(dataModel, imageCarousel, movieInfoDisplay, imageRetriever);
        movieInfoPresenter = new MovieInfoPresenter(dataModel, movieInfoDisplay);
        uiInfoPresenter = new UIInfoPresenter(dataModel, uiInfoDisplay, webRequestHandler);
        filterResultsPresenter = new FilterResultsPresenter(dataModel, filterResultsView, imageCarousel);
    }

    /// <summary> Check if we should be getting the configuration data. </summary>
    private bool ShouldGetConfigurationData()
    {
        //Get the configuration data if it hasn't already been retrieved.
        if (string.IsNullOrEmpty(URLCreator.ImageBaseURL))
        {
            return true;
        }
        //If we want to refresh it each time.
        else if (shouldRefreshConfigurationData)
        {
            return true;
        }
        return false;
    }

    /// <summary> Retrieve config data, which allows us to grab higher quality images from the movie DB. </summary>
    private void GetConfigurationData()
    {
        string URL = URLCreator.GetConfigurationURL();
        StartCoroutine(webRequestHandler.GetRequest(URL, OnGetConfigurationText));
    }

    /// <summary> This callback is subscribed to the web request's OnCompleteRequest event. </summary>
    private void OnGetConfigurationText(string jsonText)
    {
        ConfigurationDataRoot root = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigurationDataRoot>(jsonText);

        // On failure no movie data is requested; only the error is shown.
        if (WasConfigurationTextRetrievedSuccessfully(root))
        {
           //Set the image base URL from config data.
           URLCreator.ImageBaseURL = root.images.base_url;

           dataModel.GetMovieData();
        }
        else
        {
            uiInfoDisplay.ShowError("Failed to download configuration data!");
        }
    }

    /// <summary> Retrieve genre data. Allows us to check the relation of a specific genre ID to a movie data ID.  (e.g. Comedy, Romance, Horror) </summary>
    private void GetGenreData()
    {
        string URL = URLCreator.GetGenreURL();
        StartCoroutine(webRequestHandler.GetRequest(URL, OnGetGenreData));
    }

    private void OnGetGenreData(string jsonText)
    {
        GenreRoot root = Newtonsoft.Json.JsonConvert.DeserializeObject<GenreRoot>(jsonText);

        // A null root leaves AllGenres unchanged.
        if (root != null)
        {
            dataModel.AllGenres = root.genres;
        }
    }

    /// <summary> Was the configuration text returned properly? </summary>
    bool WasConfigurationTextRetrievedSuccessfully(ConfigurationDataRoot root)
    {
        //If JSON didn't serialize properly, return false.
        if (root == null ||
            root.images == null ||
            string.IsNullOrEmpty(root.images.base_url))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each presenter unsubscribes its own handlers, and the model removes its handler from the
    /// retrieval service.
    /// </summary>
    private void OnDestroy()
    {
        //Dispose of data model, which is responsible for unsubscribing from events.
        dataModel.Dispose();
        movieDisplayPresenter.Dispose();
        movieInfoPresenter.Dispose();
        uiInfoPresenter.Dispose();
        filterResultsPresenter.Dispose();
    }
}
