/*
 * Contract for a view that shows short movie details and asks for the long form.
 */
using System;

public interface IMovieInfoView
{
    event EventHandler OnShowMoreDetailsEvent;

    void DisplayShortMovieDetails(ShortMovieDetails details);
}
