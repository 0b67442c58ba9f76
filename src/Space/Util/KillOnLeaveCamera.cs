using UnityEngine;

public class KillOnLeaveCamera : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the object needs a Renderer, and it is destroyed as soon as the
        // check returns false.
        if (GetComponent<Renderer>().IsVisibleFrom(Camera.main) == false)
        {
            Destroy(gameObject);
        }
    }
}
