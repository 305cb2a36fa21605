/*
 * Shows short movie details by filling and activating the short-details panel, and raises
 * OnShowMoreDetailsEvent when the long form is asked for.
 */
using System;
using UnityEngine;

public class MovieInfoDisplay : MonoBehaviour, IMovieInfoView
{
    [SerializeField] private ShortMovieDetailsDisplay shortDetailsDisplay;

    public event EventHandler OnShowMoreDetailsEvent;

    public void DisplayShortMovieDetails(ShortMovieDetails details)
    {
        shortDetailsDisplay.DisplayDetails(details);
        shortDetailsDisplay.gameObject.SetActive(true);
    }

    public void LoadLongMovieDetails()
    {
        OnShowMoreDetailsEvent?.Invoke(this, new EventArgs());
    }
}
