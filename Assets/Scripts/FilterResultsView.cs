/*
 * Builds one pooled toggle per genre and reports the user's choices as events. UpdateFilterSet
 * replaces the toggles with pool items for the given genres. SetFilters raises
 * OnUpdateFiltersEvent with the genres whose toggles are on, and ClearAllFilters turns every
 * toggle off and raises OnClearAllFiltersEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public class FilterResultsView : MonoBehaviour, IFilterResultsView
{
    [SerializeField] private ObjectPool objectPool;

    private List<FilterDisplayItem> filters = new List<FilterDisplayItem>();

    private FilterParameters currentFilters;

    public event System.EventHandler<FilterParameters> OnUpdateFiltersEvent;
    public event System.EventHandler OnClearAllFiltersEvent;

    public void UpdateFilterSet(FilterParameters filters)
    {
        CreateFilterDisplayItems(filters.Genres);
    }

    private void CreateFilterDisplayItems(IEnumerable<Genre> genres)
    {
        filters.Clear();

        // The list and the pool are both emptied first, so toggles from an earlier set are dropped
        // before new ones are taken.
        objectPool.RecycleAllObjects();

        foreach (var genre in genres)
        {
            FilterDisplayItem displayItem = (FilterDisplayItem)objectPool.GetUnusedObject();

            displayItem.SetGenre(genre);
            displayItem.Activate();

            filters.Add(displayItem);
        }
    }

    public void SetFilters()
    {
        List<Genre> genres = new List<Genre>();

        foreach (var genreFilter in filters)
        {
            if (genreFilter.isOn)
                genres.Add(genreFilter.GenreToUse);
        }

        // A fresh struct is built on each call, so the event carries only the genres on at that
        // moment; with none on, the list is empty.
        currentFilters = new FilterParameters();
        currentFilters.Genres = genres;

        OnUpdateFiltersEvent?.Invoke(this, currentFilters);
    }

    public void ClearAllFilters()
    {
        foreach (var genreFilter in filters)
        {
            genreFilter.isOn = false;
        }

        OnClearAllFiltersEvent?.Invoke(this, new System.EventArgs());
    }
}
