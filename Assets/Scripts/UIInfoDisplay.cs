/*
 * Toggles a loading indicator and an error panel whose text is set before it is shown. Retry
 * raises OnRetryEvent for any listener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIInfoDisplay : MonoBehaviour, IUIInfoView
{
    [SerializeField] private GameObject loadingDisplayObject;
    [SerializeField] private GameObject errorDisplayObject;
    [SerializeField] private Text errorDisplayText;
    [SerializeField] private AudioSource errorSoundSource;

    public event EventHandler OnRetryEvent;

    public void ShowLoadingMovieData()
    {
        loadingDisplayObject.SetActive(true);
    }

    public void HideLoadingMovieData()
    {
        loadingDisplayObject.SetActive(false);
    }

    public void ShowError(string errorText)
    {
        // Setting the text before activation means the panel appears with the new message already
        // in place.
        errorDisplayText.text = errorText;
        errorDisplayObject.SetActive(true);
    }

    public void Retry()
    {
        OnRetryEvent?.Invoke(this, new EventArgs());
    }


}
