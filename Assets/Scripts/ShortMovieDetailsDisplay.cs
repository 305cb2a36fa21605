/*
 * Copies a short details record's title and description into two UI text fields, leaving the
 * panel's visibility unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShortMovieDetailsDisplay : MonoBehaviour
{
    [SerializeField] private Text movieTitleText;
    [SerializeField] private Text movieDescriptionText;

    public void DisplayDetails(ShortMovieDetails details)
    {
        movieTitleText.text = details.MovieTitle;
        movieDescriptionText.text = details.MovieDescription;
    }
}
