/*
 * Connects model loading events and web request errors to the info view. Loading start and finish
 * show and hide the indicator, a network error shows its text, and a retry from the view reloads
 * the main scene. Subscriptions are made in the constructor and last until Dispose removes them.
 * Without Dispose, the model, view and request handler keep references to this presenter through
 * their handlers.
 */
using System;
using UnityEngine.SceneManagement;

public class UIInfoPresenter
{
    private IModel modelData;
    private IUIInfoView uiInfoView;
    private WebRequestHandler webRequestHandler;

    public UIInfoPresenter(IModel model, IUIInfoView view, WebRequestHandler requestHandler)
    {
        modelData = model;
        uiInfoView = view;
        webRequestHandler = requestHandler;

        SubscribeToEvents();
    }

    private void ModelData_OnStartLoadingMovieDataEvent(object sender, EventArgs e)
    {
        uiInfoView.ShowLoadingMovieData();
    }

    private void ModelData_OnFinishedLoadingMovieDataEvent(object sender, EventArgs e)
    {
        uiInfoView.HideLoadingMovieData();
    }

    private void WebRequestHandler_OnNetworkErrorEvent(object sender, string errorText)
    {
        uiInfoView.ShowError(errorText);
    }

    private void SubscribeToEvents()
    {
        modelData.OnStartLoadingMovieDataEvent += ModelData_OnStartLoadingMovieDataEvent;
        modelData.OnFinishedLoadingMovieDataEvent += ModelData_OnFinishedLoadingMovieDataEvent;
        webRequestHandler.OnNetworkErrorEvent += WebRequestHandler_OnNetworkErrorEvent;
        uiInfoView.OnRetryEvent += UiInfoView_OnRetryEvent;
    }

    private void UiInfoView_OnRetryEvent(object sender, EventArgs e)
    {
        // Retry restarts by reloading the whole main scene rather than resending the failed
        // request.
        SceneManager.LoadScene(Constants.MAIN_SCENE_NAME);
    }

    public void Dispose()
    {
        modelData.OnStartLoadingMovieDataEvent -= ModelData_OnStartLoadingMovieDataEvent;
        modelData.OnFinishedLoadingMovieDataEvent -= ModelData_OnFinishedLoadingMovieDataEvent;
        webRequestHandler.OnNetworkErrorEvent -= WebRequestHandler_OnNetworkErrorEvent;
        uiInfoView.OnRetryEvent -= UiInfoView_OnRetryEvent;
    }
}
