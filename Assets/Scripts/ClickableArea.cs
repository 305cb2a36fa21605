/*
 * Forwards clicks to the image carousel's raycast selection, except while DisableClick is in
 * effect and until EnableClick is called.
 */
using UnityEngine;

public class ClickableArea : MonoBehaviour
{
    [SerializeField] private ImageCarousel imageCarousel;

    private bool isClickingEnabled = true;

    public void OnClick()
    {
        if (!isClickingEnabled)
            return;

        imageCarousel.OnClick();
    }

    public void DisableClick()
    {
        isClickingEnabled = false;
    }

    public void EnableClick()
    {
        isClickingEnabled = true;
    }
}
