/*
 * Fills the long-details scene from the LongMovieDetails held in PersistentData as soon as the
 * object wakes. It sets the poster sprite, title, indented description, labelled release date,
 * rating and vote count, and joins the genre names into one line. LoadMainScene returns to the
 * main scene.
 */
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LongMovieDetailsDisplay : MonoBehaviour
{
    [SerializeField] private Text movieTitleText;
    [SerializeField] private Text descriptionText;
    [SerializeField] private Text releaseDateText;
    [SerializeField] private Text genreText;
    [SerializeField] private Text ratingText;
    [SerializeField] private Text numberOfVotesText;
    [SerializeField] private Image posterDisplayImage;

    private void Awake()
    {
        IPersistentData persistentData = PersistentData.Instance;
        // The stored details are read only here, so later changes to PersistentData are not shown
        // until the scene loads again.
        LongMovieDetails details = persistentData.LongFormMovieDetails;

        UpdateData(details);
    }

    private void UpdateData(LongMovieDetails details)
    {
        posterDisplayImage.sprite = details.DisplaySprite;
        movieTitleText.text = details.MovieTitle;
        descriptionText.text = "   " + details.MovieDescription;
        releaseDateText.text = "Release date: " + details.ReleaseDate;
        genreText.text = CreateGenreText(details.GenreNames);
        ratingText.text = "Rating: " + details.AverageRating.ToString();
        numberOfVotesText.text = "Votes: " + details.NumberOfVotes.ToString();
    }

    private string CreateGenreText(string[] genreNames)
    {
        StringBuilder stringBuilder = new StringBuilder();

        for (int i = 0; i < genreNames.Length; i++)
        {
            stringBuilder.Append(genreNames[i]);

            // Separators go only between names: {"Drama","Comedy"} gives "Drama, Comedy", a single
            // name gets no comma, and an empty array gives an empty string.
            if(i < genreNames.Length-1)
            {
                stringBuilder.Append(", ");
            }
        }

        return stringBuilder.ToString();
    }

    public void LoadMainScene()
    {
        SceneManager.LoadScene(Constants.MAIN_SCENE_NAME);
    }
}
