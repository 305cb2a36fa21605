/*
 * Reads a UI slider's value, truncated to an int, applies it as the carousel item count and shows
 * the number in a text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlBar : MonoBehaviour
{
    [SerializeField] private CarouselDisplayItemPositioner displayItemPositioner;
    [SerializeField] private Text amountToDisplayText;

    public void SetNumberOfDisplayItems(Slider slider)
    {
        int amount = (int)slider.value;
        displayItemPositioner.SetAmountOfItemsToDisplay(amount);

        amountToDisplayText.text = amount.ToString();
    }
}
