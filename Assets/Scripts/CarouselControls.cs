/*
 * Rotates the carousel's item parent about world Y from mouse drags. While the left button is held
 * it turns by the horizontal mouse delta each frame. On release it keeps turning that way at a
 * speed that decays to zero, then snaps to the nearest item slot given by the positioner's
 * AngleBetweenElements.
 */
using UnityEngine;

public class CarouselControls : MonoBehaviour
{
    [SerializeField] private float rotationSpeed = 5f;
    [SerializeField] private float speedDecayRate = 1f;
    [SerializeField] private CarouselDisplayItemPositioner childItemPositioner;
    [SerializeField] private Transform displayItemParent;

    private float speed = 0f;

    private bool allowScrolling = false;
    private bool shouldDecaySpeed = false;

    private Vector3 rotationEulers = Vector3.zero;

    private float horizontalMouseAxis = 0;

    private void Update()
    {
        HandleScrolling();
    }

    private void HandleScrolling()
    {
        allowScrolling = Input.GetMouseButton(0);

        if (allowScrolling)
        {
            shouldDecaySpeed = false;
            ScrollCarousel();
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Coasting starts at full rotationSpeed and reuses the last horizontalMouseAxis read
            // while dragging as its direction.
            speed = rotationSpeed;
            shouldDecaySpeed = true;
        }

        if(shouldDecaySpeed)
        {
            DecaySpeed();
        }
    }

    private void ScrollCarousel()
    {
        horizontalMouseAxis = Input.GetAxis("Mouse X");
        rotationEulers.y = horizontalMouseAxis * rotationSpeed * Time.deltaTime;
        displayItemParent.Rotate(rotationEulers, Space.World);
    }

    private void DecaySpeed()
    {
        rotationEulers.y = horizontalMouseAxis * speed * Time.deltaTime;
        displayItemParent.Rotate(rotationEulers, Space.World);
        speed -= speedDecayRate * Time.deltaTime;

        if (speed <= 0f)
        {
            shouldDecaySpeed = false;
            SnapToBestAngle();
        }
    }

    private void SnapToBestAngle()
    {
        Vector3 localEuler = displayItemParent.localEulerAngles;
        float angleBetweenElements = childItemPositioner.AngleBetweenElements;

        // Rounds to the nearest multiple of the slot angle: with four items (90 degrees) a Y of
        // 130 gives round(1.44) = 1, so 90.
        localEuler.y = Mathf.Round(localEuler.y / angleBetweenElements) * angleBetweenElements;
        displayItemParent.localEulerAngles = localEuler;
    }
}
