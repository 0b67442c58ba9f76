/*
 * Classifies each press and release of the primary pointer as a swipe direction or a tap. It
 * broadcasts the result by method name to this GameObject and its children; DontRequireReceiver
 * lets the message pass when nobody handles it.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    // Update is called once per frame

    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Only the direction of the normalized vector matters, so swipe length is ignored. A
            // release at the press point gives a zero vector, which Normalize leaves at zero, so
            // it falls through to Tap.
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            //create vector from the two points
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

            //normalize the 2d vector
            currentSwipe.Normalize();

            //swipe upwards
            if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
            {
                // On a unit vector |x| < 0.5 means within 30 degrees of vertical. A drag of (30,
                // 100) normalizes to about (0.29, 0.96) and counts as up.
                BroadcastMessage("SwipeUp", SendMessageOptions.DontRequireReceiver);
            }
            //swipe down
            else if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
            {
                BroadcastMessage("SwipeDown", SendMessageOptions.DontRequireReceiver);
            }
            //swipe left
            else if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {
                BroadcastMessage("SwipeLeft", SendMessageOptions.DontRequireReceiver);
            }
            //swipe right
            else if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {
                BroadcastMessage("SwipeRight", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // Diagonals between 30 and 60 degrees off both axes, such as (0.71, 0.71), end
                // here together with zero-length presses.
                BroadcastMessage("Tap", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
