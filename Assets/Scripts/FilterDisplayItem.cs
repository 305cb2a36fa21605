/*
 * A pooled toggle that shows one genre's name and keeps the Genre it stands for. Recycle and
 * Activate hide or show its object and flip IsInUse for the object pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class FilterDisplayItem : Toggle, IRecyclableObject
{
    public Text DisplayText;

    public bool IsInUse { get; private set; }
    public Genre GenreToUse { get; private set; }

    public void SetGenre(Genre genre)
    {
        GenreToUse = genre;
        DisplayText.text = genre.name;
    }

    public void Recycle()
    {
        gameObject.SetActive(false);
        IsInUse = false;
    }

    public void Activate()
    {
        gameObject.SetActive(true);
        IsInUse = true;
    }
}
