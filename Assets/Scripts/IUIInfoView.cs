/*
 * Contract for a view that shows loading state and errors and offers a retry event.
 */
using System;

public interface IUIInfoView
{
    event EventHandler OnRetryEvent;

    void ShowLoadingMovieData();
    void HideLoadingMovieData();
    void ShowError(string errorText);
}
