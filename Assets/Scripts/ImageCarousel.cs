/*
 * Shows movies as pooled display items on the carousel and turns clicks into selections. AddMovie
 * reuses the pool item already bound to the same movie id, or binds an unused one, then parents it
 * under the positioner and lays the ring out again. RemoveMovie recycles the matching item.
 * OnClick casts a ray along the main camera's forward direction and raises OnSelectMovieEvent with
 * the id of the item it hits.
 */
using System;
using UnityEngine;

public class ImageCarousel : MonoBehaviour, IMovieDisplayView
{
    [SerializeField] private CarouselDisplayItemPositioner displayItemPositioner;
    [SerializeField] private ObjectPool objectPool;
    [SerializeField] private int maxDisplayItems = 20;

    public event EventHandler OnRemoveAllMoviesEvent;
    public event EventHandler<int> OnSelectMovieEvent;

    private Transform mainCameraTransform;
    private Transform myTransform;

    private void Awake()
    {
        myTransform = transform;
        mainCameraTransform = Camera.main.transform;
    }

    public void AddMovie(IImageUpdateable data)
    {
        // Because items are looked up by id, adding the same movie twice reuses its item instead
        // of taking a second one.
        MovieDataDisplayItem displayItem = GetDisplayItemInUse(data.id);

        if (displayItem == null)
        {
            displayItem = (MovieDataDisplayItem)objectPool.GetUnusedObject();
            displayItem.UpdateData(data);
        }

        displayItemPositioner.AddDisplayItem(displayItem);
        displayItem.Activate();

        displayItemPositioner.RepositionAllItems();
    }

    public void RemoveMovie(IImageUpdateable data)
    {
        MovieDataDisplayItem displayItem = GetDisplayItemInUse(data.id);

        if (displayItem != null)
        {
            RecycleDisplayItem(displayItem);
        }

        displayItemPositioner.RepositionAllItems();
    }

    private MovieDataDisplayItem GetDisplayItemInUse(int movieID)
    {
        foreach (IRecyclableObject item in objectPool.PoolOfObjects)
        {
            MovieDataDisplayItem displayItem = item as MovieDataDisplayItem;

            // An item with no data reports an id of -1, so it matches only a movieID of -1.
            if (displayItem.MovieDataID == movieID)
            {
                return displayItem;
            }
        }

        return null;
    }

    private void RecycleDisplayItem(MovieDataDisplayItem item)
    {
        item.Recycle();
        // Moving the item out of the ring matters because AngleBetweenElements divides by
        // childCount, which also counts inactive children.
        item.transform.parent = myTransform;
    }

    public void RemoveAllMovies()
    {
        OnRemoveAllMoviesEvent?.Invoke(this, null);
    }

    public void OnClick()
    {
        Ray ray = new Ray(mainCameraTransform.position, mainCameraTransform.forward);

        if (Physics.Raycast(ray, out RaycastHit hit))
        {
            MovieDataDisplayItem displayItem = hit.transform.GetComponent<MovieDataDisplayItem>();

            if (displayItem != null)
            {
                OnSelectMovieEvent?.Invoke(this, displayItem.MovieDataID);
            }
        }
    }

    public void SetAmountOfItemsToDisplay(int amount)
    {
        // With the default maximum of 20, a request of 0 becomes 1 and a request of 30 becomes 20.
        amount = Mathf.Clamp(amount, 1, maxDisplayItems);
        displayItemPositioner.SetAmountOfItemsToDisplay(amount);
    }
}
