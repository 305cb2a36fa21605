/*
 * Checks the smaller rules the jobs rest on by calling them directly: genre lookups on a fixed
 * list, the image cache's memory and disk tiers, slot angles, item count limits, and dropping
 * clicks while clicking is disabled. The genre and cache tests build their objects by hand. The
 * carousel and click tests run a full first start, then call the components directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary> The rules that the jobs rest on. </summary>
public class RuleTests
{
    /// <summary>
    /// Three known ids, 5, 9 and 12; any other id counts as unknown.
    /// </summary>
    private static readonly List<Genre> genres = new List<Genre>
    {
        new Genre { id = 5, name = "Action" },
        new Genre { id = 9, name = "Drama" },
        new Genre { id = 12, name = "Comedy" },
    };

    [Fact]
    public void GenreNamesComeOnePerKnownIdInTheMoviesOrder()
    {
        // Names follow the order of the movie's ids: 12 then 5 gives Comedy, Action. A null genre
        // list gives an empty result.
        Assert.Equal(new[] { "Comedy", "Action" }, MovieDetailsFactory.GetGenreDisplayNamesForMovie(new List<int> { 12, 5 }, genres));
        Assert.Empty(MovieDetailsFactory.GetGenreDisplayNamesForMovie(new List<int> { 12 }, null));
    }

    [Fact]
    public void GenresForMovieAreEmptyForMissingInputAndSkipUnknownIds()
    {
        Assert.Empty(MovieDetailsFactory.GetGenresForMovie(null, genres));
        Assert.Empty(MovieDetailsFactory.GetGenresForMovie(new List<int> { 5 }, null));
        // Id 77 is not in the list, so it is skipped while the order of the rest is kept.
        Assert.Equal(new[] { "Drama", "Action" }, MovieDetailsFactory.GetGenresForMovie(new List<int> { 9, 77, 5 }, genres).Select(g => g.name));
    }

    [Fact]
    public void MemoryTierKeepsAtMostTenSpritesAndDiskServesWhenMemoryMisses()
    {
        Game.NewDataFolder();
        ImageCache cache = new ImageCache();
        // Eleven sprites, one more than the memory tier keeps.
        Sprite[] sprites = Enumerable.Range(0, 11).Select(i => Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f))).ToArray();

        for (int i = 0; i < sprites.Length; i++)
            cache.CacheImageLocally("/m" + i + ".jpg", sprites[i]);

        Assert.Same(sprites[9], cache.RetrieveCachedSprite("/m9.jpg"));
        // The eleventh sprite is not kept in memory, and nothing was written to disk for it.
        Assert.False(cache.IsImageCached("/m10.jpg"));

        cache.CacheImageToDisk("/d.jpg", new Texture2D(3, 5));
        // A fresh cache over the same data folder finds the disk copy and decodes it back at 3 ×
        // 5.
        ImageCache afterReload = new ImageCache();

        Assert.True(afterReload.IsImageCached("/d.jpg"));
        Texture2D loaded = afterReload.RetrieveCachedSprite("/d.jpg").texture;
        Assert.Equal((3, 5), (loaded.width, loaded.height));
    }

    [Fact]
    public void SlotAngleIsAFullCircleWithNoChildren()
    {
        Engine.Reset();
        GameObject parent = new GameObject("Display Items");
        CarouselDisplayItemPositioner positioner = parent.AddComponent<CarouselDisplayItemPositioner>();
        // The positioner's item parent has no children, so the angle per element is a full 360
        // degrees.
        Scenes.Set(positioner, "displayItemParent", parent.transform);

        Assert.Equal(360f, positioner.AngleBetweenElements);
    }

    [Fact]
    public void CarouselAmountIsClampedBetweenOneAndTheMaximum()
    {
        Game.FirstStart();

        // A count of 0 is raised to one item, and 25 is lowered to the eight movies available.
        Scenes.Main.Carousel.SetAmountOfItemsToDisplay(0);
        Assert.Single(Game.MoviesShown());

        Scenes.Main.Carousel.SetAmountOfItemsToDisplay(25);
        Assert.Equal(Game.PopularOrder, Game.MoviesShown());
    }

    [Fact]
    public void ClicksAreDroppedWhileClickingIsDisabled()
    {
        Game.FirstStart();

        // While clicking is disabled, a click opens no info panel; once it is enabled again, the
        // same click does.
        Scenes.Main.ClickableArea.DisableClick();
        Game.Do("click");
        Assert.False(Scenes.Main.InfoPanel.activeSelf);

        Scenes.Main.ClickableArea.EnableClick();
        Game.Do("click");
        Assert.True(Scenes.Main.InfoPanel.activeSelf);
    }
}
