// The engine's part of the scene files: builds Main and Long Details Display with every behaviour
// on its object, every [SerializeField] set, the camera and the two pools' prefabs.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles to the main scene's objects, filled by BuildMain so Player can drive and read them
/// without searching the hierarchy.
/// </summary>
public class MainScene
{
    public PopularMovieDisplayBootstrap Bootstrap;
    public ImageCarousel Carousel;
    public Transform DisplayItemParent;
    public ClickableArea ClickableArea;
    public GameObject LoadingPanel;
    public GameObject ErrorPanel;
    public Text ErrorText;
    public MovieInfoDisplay MovieInfoDisplay;
    public GameObject InfoPanel;
    public Text TitleText;
    public Text OverviewText;
    public ControlBar ControlBar;
    public Slider Slider;
    public Text CountText;
    public UIInfoDisplay UIInfoDisplay;
    public FilterResultsView FilterResultsView;
    public ObjectPool FilterPool;
}

/// <summary>
/// Handles to the details scene; Texts follows the field-name order in BuildDetails.
/// </summary>
public class DetailsScene
{
    public LongMovieDetailsDisplay Display;
    public Text[] Texts;
    public Image Poster;
}

public static class Scenes
{
    /// <summary>
    /// After any build exactly one of Main and Details is set, because each builder sets its own
    /// and nulls the other.
    /// </summary>
    public static MainScene Main;
    public static DetailsScene Details;
    public static string Current;

    /// <summary> Puts both scenes in the build; clearConfigDataOnStart is the bootstrap's inspector value. </summary>
    public static void AddToBuild(bool clearConfigDataOnStart)
    {
        // Builders are stored, not built now; the lambda captures the flag, so any later build of
        // Main gets the same value.
        Engine.ScenesInBuild[Constants.MAIN_SCENE_NAME] = () => BuildMain(clearConfigDataOnStart);
        Engine.ScenesInBuild[Constants.LONG_DETAILS_DISPLAY_SCENE_NAME] = BuildDetails;
    }

    /// <summary> Sets a serialized field, private ones too, as the scene file does. </summary>
    public static void Set(object target, string field, object value)
    {
        // Walks from the object's own type up through its base types, because DeclaredOnly with
        // NonPublic finds a private field only on the type that declares it; the most derived
        // field of that name wins.
        for (System.Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }

        // A name found on no type in the chain throws, so a misspelled or renamed field stops the
        // build instead of leaving a reference unset.
        throw new System.MissingFieldException(target.GetType().Name, field);
    }

    private static GameObject Child(string name, GameObject parent, bool active = true)
    {
        GameObject child = new GameObject(name);
        // A null parent makes the object a scene root.
        child.transform.parent = parent == null ? null : parent.transform;
        // Objects created inactive here are the panels hidden at start and the two prefabs.
        child.SetActive(active);
        return child;
    }

    private static Text TextChild(string name, GameObject parent, string text = "")
    {
        Text label = Child(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static void BuildMain(bool clearConfigDataOnStart)
    {
        MainScene scene = new MainScene();

        GameObject camera = Child("Main Camera", null);
        // Player.MovieAhead casts its ray from Camera.main, which in Unity finds a camera by this
        // tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        Child("Persistent Data", null).AddComponent<PersistentData>();

        GameObject carouselObject = Child("Image Carousel", null);
        // Active items sit under Display Items and removed ones under its sibling Removed Items;
        // Player.DisplayedItems reads only the first.
        scene.DisplayItemParent = Child("Display Items", carouselObject).transform;
        Transform removedItems = Child("Removed Items", carouselObject).transform;

        CarouselDisplayItemPositioner positioner = carouselObject.AddComponent<CarouselDisplayItemPositioner>();
        Set(positioner, "displayItemParent", scene.DisplayItemParent);
        Set(positioner, "removedItemsParent", removedItems);

        // This pool makes carousel items from the display-item prefab, under the carousel's own
        // transform.
        ObjectPool itemPool = carouselObject.AddComponent<ObjectPool>();
        Set(itemPool, "objectToPoolPrefab", DisplayItemPrefab());
        Set(itemPool, "objectParent", carouselObject.transform);

        scene.Carousel = carouselObject.AddComponent<ImageCarousel>();
        Set(scene.Carousel, "displayItemPositioner", positioner);
        Set(scene.Carousel, "objectPool", itemPool);

        CarouselControls controls = carouselObject.AddComponent<CarouselControls>();
        Set(controls, "childItemPositioner", positioner);
        Set(controls, "displayItemParent", scene.DisplayItemParent);

        scene.ClickableArea = Child("Clickable Area", null).AddComponent<ClickableArea>();
        Set(scene.ClickableArea, "imageCarousel", scene.Carousel);

        GameObject canvas = Child("Canvas", null);

        scene.UIInfoDisplay = canvas.AddComponent<UIInfoDisplay>();
        // Both panels start inactive, so the first Screen reports both hidden.
        scene.LoadingPanel = Child("Loading Panel", canvas, false);
        scene.ErrorPanel = Child("Error Panel", canvas, false);
        scene.ErrorText = TextChild("Error Text", scene.ErrorPanel);
        Set(scene.UIInfoDisplay, "loadingDisplayObject", scene.LoadingPanel);
        Set(scene.UIInfoDisplay, "errorDisplayObject", scene.ErrorPanel);
        Set(scene.UIInfoDisplay, "errorDisplayText", scene.ErrorText);
        // The error sound's AudioSource lives on the error panel itself.
        Set(scene.UIInfoDisplay, "errorSoundSource", scene.ErrorPanel.AddComponent<AudioSource>());

        scene.MovieInfoDisplay = canvas.AddComponent<MovieInfoDisplay>();
        // Starts hidden; Screen prints its title and overview only while it is active.
        scene.InfoPanel = Child("Short Details Panel", canvas, false);
        ShortMovieDetailsDisplay shortDetails = scene.InfoPanel.AddComponent<ShortMovieDetailsDisplay>();
        scene.TitleText = TextChild("Title", scene.InfoPanel);
        scene.OverviewText = TextChild("Overview", scene.InfoPanel);
        Set(shortDetails, "movieTitleText", scene.TitleText);
        Set(shortDetails, "movieDescriptionText", scene.OverviewText);
        Set(scene.MovieInfoDisplay, "shortDetailsDisplay", shortDetails);

        GameObject controlBarObject = Child("Control Bar", canvas);
        scene.ControlBar = controlBarObject.AddComponent<ControlBar>();
        scene.Slider = Child("Slider", controlBarObject).AddComponent<Slider>();
        // The slider and the count text both start at 20, so the two agree until the first slider
        // command.
        scene.Slider.value = 20;
        scene.CountText = TextChild("Count", controlBarObject, "20");
        Set(scene.ControlBar, "displayItemPositioner", positioner);
        Set(scene.ControlBar, "amountToDisplayText", scene.CountText);

        GameObject filterPanel = Child("Filter Panel", canvas);
        GameObject toggles = Child("Genre Toggles", filterPanel);
        scene.FilterResultsView = filterPanel.AddComponent<FilterResultsView>();
        // A second ObjectPool, separate from the carousel's, makes the genre toggles under Genre
        // Toggles; Player.Toggles reads this pool.
        scene.FilterPool = filterPanel.AddComponent<ObjectPool>();
        Set(scene.FilterPool, "objectToPoolPrefab", GenreTogglePrefab());
        Set(scene.FilterPool, "objectParent", toggles.transform);
        Set(scene.FilterResultsView, "objectPool", scene.FilterPool);

        // The bootstrap is built last, after every object it refers to exists.
        GameObject bootstrapObject = Child("Bootstrap", null);
        bootstrapObject.AddComponent<URLCreator>();
        WebRequestHandler webRequestHandler = bootstrapObject.AddComponent<WebRequestHandler>();
        ImageRetriever imageRetriever = bootstrapObject.AddComponent<ImageRetriever>();
        scene.Bootstrap = bootstrapObject.AddComponent<PopularMovieDisplayBootstrap>();
        // Comes from the --clear-config option through Player.Start.
        Set(scene.Bootstrap, "clearConfigDataOnStart", clearConfigDataOnStart);
        Set(scene.Bootstrap, "imageCarousel", scene.Carousel);
        Set(scene.Bootstrap, "webRequestHandler", webRequestHandler);
        Set(scene.Bootstrap, "imageRetriever", imageRetriever);
        Set(scene.Bootstrap, "movieInfoDisplay", scene.MovieInfoDisplay);
        Set(scene.Bootstrap, "uiInfoDisplay", scene.UIInfoDisplay);
        Set(scene.Bootstrap, "filterResultsView", scene.FilterResultsView);

        // Main becomes the current scene and Details is dropped, so Player's details branch no
        // longer applies.
        Main = scene;
        Details = null;
        Current = Constants.MAIN_SCENE_NAME;
    }

    /// <summary> A poster on a quad: the sprite renderer, its animator and a collider for the click's raycast. </summary>
    private static GameObject DisplayItemPrefab()
    {
        // Created inactive at the root; Engine.MakePrefab is given the finished object with all
        // its components set.
        GameObject prefab = Child("Movie Display Item", null, false);
        MovieDataDisplayItem item = prefab.AddComponent<MovieDataDisplayItem>();
        Set(item, "movieImageSpriteRenderer", prefab.AddComponent<SpriteRenderer>());
        Set(item, "animator", prefab.AddComponent<Animator>());
        // A 4 by 6 by 0.1 box is a thin upright slab in the item's plane, which the
        // Player.MovieAhead ray hits.
        prefab.AddComponent<BoxCollider>().size = new Vector3(4f, 6f, 0.1f);
        Engine.MakePrefab(prefab);
        return prefab;
    }

    private static GameObject GenreTogglePrefab()
    {
        GameObject prefab = Child("Genre Toggle", null, false);
        FilterDisplayItem toggle = prefab.AddComponent<FilterDisplayItem>();
        // Player.Toggle finds a toggle by this Label's text.
        toggle.DisplayText = TextChild("Label", prefab);
        Engine.MakePrefab(prefab);
        return prefab;
    }

    private static void BuildDetails()
    {
        DetailsScene scene = new DetailsScene();
        GameObject canvas = Child("Canvas", null);
        scene.Display = canvas.AddComponent<LongMovieDetailsDisplay>();

        // Each name is both the child object's name and the LongMovieDetailsDisplay field it
        // fills; Screen prints the name beside the text, as in "ratingText: ...".
        string[] fields = { "movieTitleText", "descriptionText", "releaseDateText", "genreText", "ratingText", "numberOfVotesText" };
        scene.Texts = new Text[fields.Length];

        for (int i = 0; i < fields.Length; i++)
        {
            scene.Texts[i] = TextChild(fields[i], canvas);
            // Set throws MissingFieldException if LongMovieDetailsDisplay has no field of this
            // name.
            Set(scene.Display, fields[i], scene.Texts[i]);
        }

        scene.Poster = Child("Poster", canvas).AddComponent<Image>();
        // Screen reports this image's sprite size as the poster.
        Set(scene.Display, "posterDisplayImage", scene.Poster);

        // Details becomes current and Main is dropped, so Player's commands for Main do nothing
        // until Main is built again.
        Details = scene;
        Main = null;
        Current = Constants.LONG_DETAILS_DISPLAY_SCENE_NAME;
    }
}
