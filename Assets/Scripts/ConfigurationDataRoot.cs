/*
 * Shapes for deserializing the configuration JSON; the bootstrap uses only images.base_url, as the
 * image base URL.
 */
using System.Collections.Generic;

public class ConfigurationDataRoot
{
    public ImageConfigurationData images { get; set; }
    public List<string> change_keys { get; set; }
}

public class ImageConfigurationData
{
    /// <summary>
    /// Must be non-empty for the configuration to count as retrieved.
    /// </summary>
    public string base_url { get; set; }
    public string secure_base_url { get; set; }
    public List<string> backdrop_sizes { get; set; }
    public List<string> logo_sizes { get; set; }
    public List<string> poster_sizes { get; set; }
    public List<string> profile_sizes { get; set; }
    public List<string> still_sizes { get; set; }
}
