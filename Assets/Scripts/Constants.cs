/// <summary>
/// Shared constants: the token replaced in URL templates, the key put in its place, and the scene
/// names used for scene loads.
/// </summary>
public static class Constants
{
    public const string API_KEY_REPLACEMENT_KEY = "<<api_key>>";
    public const string API_KEY = "YOUR_API_KEY";

    public const string MAIN_SCENE_NAME = "Main";
    public const string LONG_DETAILS_DISPLAY_SCENE_NAME = "Long Details Display";
}
