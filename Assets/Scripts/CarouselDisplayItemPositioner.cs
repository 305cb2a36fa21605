using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places items evenly on a circle under displayItemParent. Trimmed items are parked under
/// removedItemsParent so they drop out of the child count.
/// </summary>
public class CarouselDisplayItemPositioner : MonoBehaviour
{
    [SerializeField] private Transform displayItemParent;
    [SerializeField] private Transform removedItemsParent;
    [SerializeField] private float circleRadius = 15f;

    private const float DEGREES = 360;

    private int childCount
    {
        get { return displayItemParent.childCount; }
    }

    public Transform RemovedItemsParent
    {
        get { return removedItemsParent; }
    }

    public float AngleBetweenElements
    {
        get
        {
            // With no children the division would be by zero, so a full circle is returned.
            if (childCount == 0)
                return DEGREES;

            // Counts all children, active or not; 6 children give 60 degrees.
            return DEGREES / childCount;
        }
    }

    public void AddDisplayItem(MovieDataDisplayItem item)
    {
        item.transform.parent = displayItemParent;
    }

    public void RepositionAllItems()
    {
        //Reset rotation - angle calculations work best  when parent rotation remains at it's original value
        displayItemParent.localRotation = Quaternion.identity;

        Transform[] activeChildren = GetActiveChildren(displayItemParent);

        for (int i = 0; i < activeChildren.Length; i++)
        {
            // Item i sits at i times the slot angle, and the look rotation then faces it away from
            // the centre.
            Vector3 newPosition = Mathematics.GetPointOnCircle(displayItemParent.localPosition, AngleBetweenElements * i, circleRadius);
            activeChildren[i].localPosition = newPosition;
            activeChildren[i].localRotation = Quaternion.LookRotation(activeChildren[i].localPosition - displayItemParent.localPosition);
        }
    }

    private Transform[] GetActiveChildren(Transform parentTransform)
    {
        List<Transform> activeChildren = new List<Transform>();

        foreach (Transform child in parentTransform)
        {
            if (child.gameObject.activeSelf)
            {
                activeChildren.Add(child);
            }
        }

        return activeChildren.ToArray();
    }

    public void SetAmountOfItemsToDisplay(int targetAmount)
    {
        // Counts all children, inactive ones included.
        int moviesBeingDisplayed = displayItemParent.childCount;

        if (moviesBeingDisplayed > targetAmount)
        {
            TrimMovies(targetAmount, moviesBeingDisplayed);
        }

        else if (moviesBeingDisplayed < targetAmount)
        {
            ReAddMovies(targetAmount, moviesBeingDisplayed);
        }
    }

    private void TrimMovies(int targetAmount, int moviesBeingDisplayed)
    {
        // Items are removed from the end: with 10 shown and a target of 7, children 9, 8 and 7
        // move out in that order.
        int amountOfMoviesToRemove = moviesBeingDisplayed - targetAmount;

        //Start with 1 so we can subtract the index,
        //because the movie we want to remove is at the end
        for (int i = 1; i <= amountOfMoviesToRemove; i++)
        {
            MovieDataDisplayItem displayItem = displayItemParent.GetChild(moviesBeingDisplayed - i).GetComponent<MovieDataDisplayItem>();
            displayItem.gameObject.SetActive(false);
            displayItem.transform.parent = removedItemsParent;
        }

        RepositionAllItems();
    }

    private void ReAddMovies(int targetAmount, int moviesBeingDisplayed)
    {
        int amountOfMoviesToAdd = targetAmount - moviesBeingDisplayed;

        int removedMoviesCount = removedItemsParent.childCount;

        //If amountOfMoviesToAdd ends up being greater than the amount of removed movies,
        //we just take all of the removed movies and move them back into the display item parent.
        if (amountOfMoviesToAdd > removedMoviesCount)
        {
            amountOfMoviesToAdd = removedMoviesCount;
        }

        //Start at 1 so we can subtract the index,
        //because the movies we want to re-add will be at the end of the removed items parent
        for (int i = 1; i <= amountOfMoviesToAdd; i++)
        {
            // Taking from the end of the parked list brings the most recently trimmed items back
            // first, which restores their earlier order.
            MovieDataDisplayItem displayItem = removedItemsParent.GetChild(removedMoviesCount - i).GetComponent<MovieDataDisplayItem>();
            displayItem.transform.parent = displayItemParent;
            displayItem.gameObject.SetActive(true);
        }

        RepositionAllItems();
    }
}
