using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Rebuilds the genre filter options when the model signals, and rebuilds the carousel contents
/// when the user changes or clears filters.
/// </summary>
public class FilterResultsPresenter
{
    IModel modelData;
    IFilterResultsView filterResultsView;
    IMovieDisplayView movieDisplayView;

    /// <summary> Constructor takes all necessary components and sets up subscriptions to their events. </summary>
    public FilterResultsPresenter(IModel model, IFilterResultsView filterView, IMovieDisplayView movieDisplay)
    {
        modelData = model;
        filterResultsView = filterView;
        movieDisplayView = movieDisplay;

        SubscribeToEvents();
    }

    /// <summary> Once we have the genre data we want, for each movie add it's genre data to the filter parameters. Update the filter parameters on the filter UI. </summary>
    private void ModelData_OnUpdateFilterSet(object sender, System.EventArgs e)
    {
        // Only genres used by at least one current movie are offered, not every known genre.
        IEnumerable<Genre> allGenres = GetDistinctGenresForUseInFiltering();

        FilterParameters filter = new FilterParameters();
        filter.Genres = allGenres;

        filterResultsView.UpdateFilterSet(filter);
    }

    /// <summary> Set up filter data by going through all current movie data (obtain from model data), retrieve all genres listed for that movie, adding them to a Dictionary that always contains only distinct genres. </summary>
    private IEnumerable<Genre> GetDistinctGenresForUseInFiltering()
    {
        // Ids that match nothing in AllGenres contribute no genre. While AllGenres is null the
        // result is empty, because GetGenresForMovie returns an empty list.
        IEnumerable<IMovieData> currentMovieData = modelData.CurrentMovieData;
        Dictionary<int, Genre> allGenres = new Dictionary<int, Genre>();

        foreach (IMovieData data in currentMovieData)
        {
            //Retrieve all references to all genres listed in a movie's data.
            IEnumerable<Genre> genresForMovie = MovieDetailsFactory.GetGenresForMovie(data.genre_ids, modelData.AllGenres);

            //Add all of these to a dictionary instead. This guarantees distinctness with {int, Genre} keypairs.
            foreach (Genre genre in genresForMovie)
            {
                // The first Genre seen for an id is kept; later ones with the same id are ignored.
                if (!allGenres.ContainsKey(genre.id))
                {
                    allGenres.Add(genre.id, genre);
                }
            }
        }

        return allGenres.Values;
    }

    /// <summary> Update the movie display according to the current filter selections. </summary>
    private void FilterResultsView_OnUpdateFiltersEvent(object sender, FilterParameters filters)
    {
        //Display no movies while we do the filtering process.
        movieDisplayView.RemoveAllMovies();

        IEnumerable<IMovieData> currentMovieData = modelData.CurrentMovieData;
        List<IMovieData> filteredMovieData = new List<IMovieData>();

        // Selections combine as a union, so a movie is shown if it has any selected genre. With no
        // genres selected, nothing is shown.
        foreach (Genre genre in filters.Genres)
        {
            IEnumerable<IMovieData> genreResults = currentMovieData.Where(x => x.genre_ids.Contains(genre.id));
            filteredMovieData.AddRange(genreResults);
        }

        //By this point we've queried all information needed. We can now display all of whatever we got, each movie once.
        foreach (IMovieData data in filteredMovieData.Distinct())
        {
            movieDisplayView.AddMovie(data);
        }
    }

    /// <summary> For when the user hits "clear every filter", loop through all current unfiltered movies, displaying them again. </summary>
    private void FilterResultsView_OnClearAllFiltersEvent(object sender, System.EventArgs e)
    {
        //Empty the display first, so every stored movie is added again in its own order.
        movieDisplayView.RemoveAllMovies();

        IEnumerable<IMovieData> currentMovieData = modelData.CurrentMovieData;

        foreach (IMovieData data in currentMovieData)
        {
            movieDisplayView.AddMovie(data);
        }
    }

    /// <summary> Subscribes to the events of the two views and the data model. </summary>
    private void SubscribeToEvents()
    {
        // Dispose removes exactly these three handlers.
        modelData.OnUpdateFilterSet += ModelData_OnUpdateFilterSet;

        filterResultsView.OnUpdateFiltersEvent += FilterResultsView_OnUpdateFiltersEvent;
        filterResultsView.OnClearAllFiltersEvent += FilterResultsView_OnClearAllFiltersEvent;
    }

    /// <summary> Disposes of the subscriptions the two views and the data model. </summary>
    public void Dispose()
    {
        if (modelData != null)
        {
            modelData.OnUpdateFilterSet -= ModelData_OnUpdateFilterSet;
        }

        if (filterResultsView != null)
        {
            filterResultsView.OnUpdateFiltersEvent -= FilterResultsView_OnUpdateFiltersEvent;
            filterResultsView.OnClearAllFiltersEvent -= FilterResultsView_OnClearAllFiltersEvent;
        }
    }
}
