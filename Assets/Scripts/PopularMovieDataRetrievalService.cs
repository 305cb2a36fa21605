/*
 * Fetches the popular movie list through the web request handler, deserializes the JSON page and
 * raises OnRetrievedMovieDataEvent with its results as an array, which the movie data model
 * consumes.
 */
using Newtonsoft.Json;
using System;

/// <summary> Service class for retrieving popular movie data. </summary>
public class PopularMovieDataRetrievalService : IDataRetriever
{
    WebRequestHandler webRequestHandler;
    public event EventHandler<MovieData[]> OnRetrievedMovieDataEvent;

    public PopularMovieDataRetrievalService(WebRequestHandler requestHandler)
    {
        webRequestHandler = requestHandler;
    }

    public void GetPopularMovieData()
    {
        string URL = URLCreator.GetPopularMovieURL();
        webRequestHandler.SendWebRequest(URL, OnGetPopularMoviesText);
    }
    
    private void OnGetPopularMoviesText(string jsonText)
    {
        PopularMovieListRoot root = JsonConvert.DeserializeObject<PopularMovieListRoot>(jsonText);
        // Only the results list is passed on; the page counts are dropped.
        OnRetrievedMovieDataEvent?.Invoke(this, root.results.ToArray());
    }
}
