using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary> One test a job, each through the scene as the example builds it. </summary>
public class JobTests
{
    [Fact]
    public void StartFetchesConfigurationOnceAndPutsEveryMovieOnTheCarousel()
    {
        bool loadingShown = false;
        // The first start is done by hand rather than with FirstStart, so that frames can be
        // stepped and the loading panel checked between them.
        string[] first = Game.RequestsDuring(() =>
        {
            Game.NewDataFolder();
            Game.NewProcess();
            Scenes.AddToBuild(false);
            SceneManager.LoadScene(Constants.MAIN_SCENE_NAME);

            // Runs at least one frame, then keeps running while the engine reports it is busy, up
            // to 3000 frames with a short sleep after each, so that the server's replies have time
            // to arrive.
            for (int i = 0; i < 3000 && (i == 0 || Engine.Busy); i++)
            {
                Engine.RunFrame();
                System.Threading.Thread.Sleep(1);
                loadingShown |= Scenes.Main.LoadingPanel.activeSelf;
            }
        });

        Assert.Contains("/3/configuration", first);
        Assert.Contains("/3/genre/movie/list", first);
        Assert.Contains("/3/movie/popular", first);
        Assert.Equal("http://127.0.0.1:" + Game.ServerPort + "/t/p/", PlayerPrefs.GetString("Image Base URL"));
        Assert.True(loadingShown);
        Assert.False(Scenes.Main.LoadingPanel.activeSelf);
        Assert.Equal(Game.PopularOrder, Game.MoviesShown());
        // Eight movies are spaced 360 / 8 = 45 degrees apart, starting at 0.
        Assert.Equal(new float[] { 0, 45, 90, 135, 180, 225, 270, 315 }, Game.Slots());

        Game.Do("quit");
        // A restart that does not clear the configuration reuses the stored one, so only the movie
        // list is fetched again.
        string[] later = Game.RequestsDuring(() => Game.Restart(false));
        Assert.DoesNotContain("/3/configuration", later);
        Assert.Contains("/3/movie/popular", later);
        Assert.Equal(8, Game.MoviesShown().Length);

        Game.Do("quit");
        // With clearConfig true, the configuration is requested anew.
        Assert.Contains("/3/configuration", Game.RequestsDuring(() => Game.Restart(true)));
    }

    [Fact]
    public void PostersAreShownCachedOnDiskReusedOnReloadAndDeletedOnQuit()
    {
        Game.FirstStart();

        foreach (MovieDataDisplayItem item in Player.DisplayedItems())
        {
            // Decodes the server's own poster file to learn its size, which the sprite's texture
            // must match.
            Texture2D poster = new Texture2D(0, 0);
            poster.LoadImage(File.ReadAllBytes(Path.Combine(MovieDatabaseServer.DefaultDataFolder, "posters", "p" + item.MovieDataID + ".jpg")));
            Sprite sprite = item.GetComponent<SpriteRenderer>().sprite;

            Assert.Equal((poster.width, poster.height), (sprite.texture.width, sprite.texture.height));
            Assert.Equal("Show", item.GetComponent<Animator>().PlayedState);
        }
        // Each of the eight posters is written as a JPEG into the ImageCache folder.
        Assert.Equal(8, Directory.GetFiles(Game.CacheFolder, "*.jpg").Length);

        // A retry fetches the movie list again, but the posters come from the cache, so no /t/p/
        // image path is requested.
        string[] reload = Game.RequestsDuring(() => Game.Do("retry"));
        Assert.Contains("/3/movie/popular", reload);
        Assert.DoesNotContain(reload, path => path.StartsWith("/t/p/"));
        Assert.All(Player.DisplayedItems(), item => Assert.NotNull(item.GetComponent<SpriteRenderer>().sprite));

        Game.Do("quit");
        Assert.False(Directory.Exists(Game.CacheFolder));

        // A poster the server does not have: its error is logged and nothing is cached for it.
        StringWriter errors = new StringWriter();
        // Console.Error is swapped so that the logged error can be read, and the finally block
        // restores it even if the start throws.
        TextWriter console = Console.Error;
        Console.SetError(errors);
        try
        {
            // Deleting p1005.jpg from a private copy of the data makes that one poster request
            // fail; the private server is disposed once the start is done.
            Game.FirstStartWith(data => File.Delete(Path.Combine(data, "posters", "p1005.jpg"))).Dispose();
        }
        finally
        {
            Console.SetError(console);
        }
        Assert.Equal("HTTP/1.1 404 Not Found", errors.ToString().Trim());
        // Seven of the eight posters are cached; the failed one is not.
        Assert.Equal(7, Directory.GetFiles(Game.CacheFolder, "*.jpg").Length);
    }

    [Fact]
    public void DragTurnsTheCarouselWhichCoastsThenSnapsToASlot()
    {
        Game.FirstStart();
        Transform carousel = Scenes.Main.DisplayItemParent;

        Game.Do("drag 20 10");
        float released = carousel.localEulerAngles.y;
        Game.Do("wait 1");
        float afterOneSecond = carousel.localEulerAngles.y;
        Game.Do("wait 1");
        float afterTwoSeconds = carousel.localEulerAngles.y;
        Game.Do("wait 4");

        // The coast is checked by comparing the turn gained in the first second with the turn
        // gained in the next.
        Assert.InRange(released, 15f, 20f);
        Assert.True(afterOneSecond - released > afterTwoSeconds - afterOneSecond, "the coast slows down");
        float rotation = Player.Degrees(carousel.localEulerAngles.y);
        Assert.NotEqual(0f, rotation);
        Assert.Equal(0f, rotation % 45f);
        // A turn of r degrees brings item (8 − r/45) mod 8 to the front: at r = 45 it is index 7.
        Assert.Equal(Game.MoviesShown()[(8 - (int)(rotation / 45f)) % 8], Player.MovieAhead());
    }

    [Fact]
    public void SliderTrimsFromTheEndAndBringsItemsBackInTheirOrder()
    {
        Game.FirstStart();

        Game.Do("slider 3");
        // Trimming keeps the first three items in popularity order and respaces them 360 / 3 = 120
        // degrees apart.
        Assert.Equal(Game.PopularOrder.Take(3), Game.MoviesShown());
        Assert.Equal(new float[] { 0, 120, 240 }, Game.Slots());
        Assert.Equal("3", Scenes.Main.CountText.text);

        // Raising the count back to 8 returns the dropped items in their original order.
        Game.Do("slider 8");
        Assert.Equal(Game.PopularOrder, Game.MoviesShown());
        Assert.Equal("8", Scenes.Main.CountText.text);
    }

    [Fact]
    public void ClickSelectsTheMovieStraightAhead()
    {
        Game.FirstStart();

        // With no turn, the first popular movie, 1002, is ahead, so its title and overview fill
        // the info panel.
        Game.Do("click");
        Assert.True(Scenes.Main.InfoPanel.activeSelf);
        Assert.Equal("Midnight Parcel", Scenes.Main.TitleText.text);
        Assert.Equal("A courier has one night to deliver a box nobody will sign for.", Scenes.Main.OverviewText.text);

        // After a drag and six seconds of coasting and snapping, another movie is ahead, and the
        // panel shows its title.
        Game.Do("drag 20 10");
        Game.Do("wait 6");
        Game.Do("click");
        Assert.NotEqual(1002, Player.MovieAhead());
        Assert.Equal(Game.Title(Player.MovieAhead()), Scenes.Main.TitleText.text);
    }

    [Fact]
    public void MoreOpensTheSelectedMoviesDetailsAndBackReturnsToMain()
    {
        // Movie 1002 also lists a genre id that the genre list lacks; it gives no name.
        using (Game.FirstStartWith(data => File.WriteAllText(Path.Combine(data, "movies.json"),
            File.ReadAllText(Path.Combine(data, "movies.json")).Replace("[28, 35]", "[28, 99, 35]"))))
        {
            Game.Do("click");
            Game.Do("more");

            Assert.Equal(Constants.LONG_DETAILS_DISPLAY_SCENE_NAME, Scenes.Current);
            // The overview is indented with three spaces, and the unknown genre id 99 yields no
            // name, so only Action and Comedy are listed.
            Assert.Equal(new[] { "Midnight Parcel", "   A courier has one night to deliver a box nobody will sign for.", "Release date: 2025-06-20", "Action, Comedy", "Rating: 6.9", "Votes: 2310" },
                Scenes.Details.Texts.Select(t => t.text));
            Assert.Equal(400, Scenes.Details.Poster.sprite.texture.width);

            Game.Do("back");
            Assert.Equal(Constants.MAIN_SCENE_NAME, Scenes.Current);
            // Back on the main scene, all eight movies are shown again in popularity order.
            Assert.Equal(Game.PopularOrder, Game.MoviesShown());
        }
    }

    [Fact]
    public void GenreFilterShowsMoviesWithAnyTickedGenreAndClearShowsAll()
    {
        Game.FirstStart();
        // There is one toggle per genre, with these labels in this order.
        Assert.Equal(new[] { "Action", "Comedy", "Science Fiction", "Drama", "Horror" }, Player.Toggles().Select(t => t.DisplayText.text));

        Game.Do("toggle Horror");
        Game.Do("filter");
        Assert.Equal(new[] { 1004 }, Game.MoviesShown());

        Game.Do("toggle Comedy");
        Game.Do("filter");
        // A movie with either ticked genre is shown; the ids are sorted because the display order
        // is not part of this rule.
        Assert.Equal(new[] { 1002, 1004, 1005, 1007 }, Game.MoviesShown().OrderBy(id => id));

        Game.Do("clear");
        Assert.All(Player.Toggles(), t => Assert.False(t.isOn));
        Assert.Equal(Game.PopularOrder, Game.MoviesShown());

        // Filtering with nothing ticked shows no movies, whereas clear alone shows them all.
        Game.Do("filter");
        Assert.Empty(Game.MoviesShown());
    }

    [Fact]
    public void ErrorsShowOnTheErrorPanelAndRetryAsksAgain()
    {
        // FreePort releases the port it finds, so nothing listens there and the first start cannot
        // connect.
        int port = Game.FreePort();
        Game.FirstStart(Game.ApiRoot(port));
        Assert.True(Scenes.Main.ErrorPanel.activeSelf);
        Assert.Contains("Connection refused", Scenes.Main.ErrorText.text);
        Assert.Empty(Game.MoviesShown());

        // A server is then started on that same port and disposed at the end of the block.
        using (Game.StartServer(port))
        {
            Game.Do("retry");
            Assert.False(Scenes.Main.ErrorPanel.activeSelf);
            Assert.Equal(Game.PopularOrder, Game.MoviesShown());
        }

        // An API root with an unknown path makes the configuration request fail, so the movie list
        // is never requested.
        string[] requests = Game.RequestsDuring(() => Game.FirstStart("http://127.0.0.1:" + Game.ServerPort + "/unknown"));
        Assert.Equal("Failed to download configuration data!", Scenes.Main.ErrorText.text);
        Assert.True(Scenes.Main.ErrorPanel.activeSelf);
        Assert.DoesNotContain(requests, path => path.Contains("popular"));
    }

    [Fact]
    public void GenreToggleInspectorShowsDisplayTextThenTheTogglesFields()
    {
        Game.FirstStart();

        string inspector = Player.Inspect("Drama");

        Assert.Contains("FilterDisplayItemEditor", inspector);
        // The output ends with the Display Text field, then the toggle's own Is On field, each
        // indented by two spaces.
        Assert.EndsWith("  Display Text: Label (Text)\n  Is On: False\n", inspector);
    }
}
