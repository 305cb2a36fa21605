/*
 * A pooled carousel item that shows the sprite of the image data bound to it. UpdateData drops the
 * handler on any earlier data, hides the renderer and subscribes to the new data's sprite event.
 * When a sprite arrives it is assigned and the Show animation plays. OnDestroy removes the handler
 * so the data no longer holds this item.
 */
using UnityEngine;

public class MovieDataDisplayItem : MonoBehaviour, IRecyclableObject
{
    [SerializeField] private SpriteRenderer movieImageSpriteRenderer;
    [SerializeField] private Animator animator;

    private IImageUpdateable imageData;

    public bool IsInUse { get; set; }

    public int MovieDataID
    {
        get
        {
            if (imageData == null)
                return -1;

            return imageData.id;
        }
    }

    public void UpdateData(IImageUpdateable data)
    {
        UnsubscribeFromEvents();

        // The renderer stays hidden until a sprite event arrives, so a reused item does not show
        // the previous movie's image.
        movieImageSpriteRenderer.enabled = false;

        imageData = data;
        imageData.OnSpriteUpdatedEvent += Data_OnSpriteUpdatedEvent;
    }

    private void Data_OnSpriteUpdatedEvent(object sender, Sprite newSprite)
    {
        movieImageSpriteRenderer.sprite = newSprite;

        animator.Play("Show");
    }

    private void OnDestroy()
    {
        UnsubscribeFromEvents();
    }

    private void UnsubscribeFromEvents()
    {
        if (imageData != null)
        {
            imageData.OnSpriteUpdatedEvent -= Data_OnSpriteUpdatedEvent;
        }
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
