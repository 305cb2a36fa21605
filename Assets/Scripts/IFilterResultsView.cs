/*
 * Contract for a filter view that takes genre sets and raises selection events.
 */
using System;

public interface IFilterResultsView
{
    event EventHandler<FilterParameters> OnUpdateFiltersEvent;
    event EventHandler OnClearAllFiltersEvent;

    void UpdateFilterSet(FilterParameters filters);
}
