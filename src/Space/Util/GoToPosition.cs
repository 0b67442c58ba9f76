/*
 * Moves this object in a straight line toward a target given to MoveToLocation, at velocity world
 * units per second. Once within radius of the target, Done clears canMove and movement stops; z is
 * never changed.
 */
using UnityEngine;

public class GoToPosition : MonoBehaviour {

    public float velocity = 0.25f;
    private Vector2 destiny;
    private float radius = 0.1f;
    private bool canMove;

    public void MoveToLocation(Vector2 location)
    {
        this.destiny = location;
        this.canMove = true;
    }

    // Use this for initialization
    void Start () {
	
	}

    public void Done()
    {
        this.canMove = false;
    }
	// Update is called once per frame
	void Update () {
	    
        if (isMoving)
        {
            Vector2 v1 = this.transform.position;

            Vector2 dif = destiny - v1;

            // Stopping within radius ends the motion even when the last step would not land
            // exactly on the target.
            if (dif.magnitude < radius)
            {
                Done();
                return;
            }

            float distanceFrame = velocity * Time.deltaTime;

            // The step is shortened to distanceFrame only when the target is farther away, so the
            // final step lands on it. At velocity 0.25 and 0.02 s per frame, each step is 0.005.
            if (dif.magnitude > distanceFrame)
            {
                dif = dif.normalized * distanceFrame;
            }

            this.transform.position = this.transform.position + new Vector3(dif.x, dif.y, 0);
            
        }

    }

    public bool isMoving { get { return this.canMove; } }
}
