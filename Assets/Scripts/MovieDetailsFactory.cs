using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Builds view-facing detail objects from IMovieData, resolving genre ids against the model's genre
/// list.
/// </summary>
public static class MovieDetailsFactory
{
    public static ShortMovieDetails CreateShortMovieDetails(IMovieData data)
    {
        ShortMovieDetails details = new ShortMovieDetails();

        details.ID = data.id;
        details.MovieTitle = data.title;
        details.MovieDescription = data.overview;

        return details;
    }

    public static LongMovieDetails CreateLongMovieDetails(IMovieData data, List<Genre> genres)
    {
        LongMovieDetails details = new LongMovieDetails();
        details.ID = data.id;
        details.MovieTitle = data.title;
        details.MovieDescription = data.overview;
        details.DisplaySprite = data.DisplaySprite;
        details.ReleaseDate = data.release_date;
        details.AverageRating = data.vote_average;
        details.NumberOfVotes = data.vote_count;
        details.GenreNames = GetGenreDisplayNamesForMovie(data.genre_ids, genres);

        return details;
    }

    public static string[] GetGenreDisplayNamesForMovie(List<int> movieGenreIDs, List<Genre> allGenres)
    {
        // Gives one name per known id, in the movie's own order. For example, ids [5, 9] give two
        // names in that order; an id with no match in allGenres, or a null allGenres, gives none.
        string[] genreNames = new string[movieGenreIDs.Count];

        for (int i = 0; i < movieGenreIDs.Count; i++)
        {
            var genre = allGenres?.FirstOrDefault(x => x.id == movieGenreIDs[i]);
            genreNames[i] = genre?.name;
        }
        return genreNames.Where(x => x != null).ToArray();
    }

    /// <summary>
    /// Like the name lookup, this skips ids with no match in allGenres and gives none for a null
    /// allGenres; unlike it, a null id list gives an empty list too.
    /// </summary>
    public static List<Genre> GetGenresForMovie(List<int> movieGenreIDs, List<Genre> allGenres)
    {
        List<Genre> genresForMovie = new List<Genre>();

        if (movieGenreIDs == null)
        {
            return genresForMovie;
        }

        if (allGenres == null)
        {
            return genresForMovie;
        }

        for (int i = 0; i < movieGenreIDs.Count; i++)
        {
            // Where keeps every match, so a genre listed twice in allGenres is added twice.
            var genre = allGenres.Where(x => x.id == movieGenreIDs[i]);
            genresForMovie.AddRange(genre);
        }

        return genresForMovie;
    }
}
