/*
 * Pans the object back and forth along x between -54 and 54, turning at each limit. It eases the
 * camera's field of view toward 40 at x up to 16 and toward 60 at x from 17 upward.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {

    public float speed = 0.1f;
    bool Direction;
    Camera cam;
    // Use this for initialization
    void Start () {

        cam = GetComponent<Camera>();
        Direction = true;
    }
	
	// Update is called once per frame
	void Update () {

        // Limits are checked before moving, so the object can pass a limit by one step before it
        // turns.
        if(transform.position.x >= 54)
        {
            Direction = false;
        }
        if(transform.position.x <= -54)
        {
            Direction = true;
        }

        if (Direction)
        {
            // Vector3.left times a negative speed moves toward positive x in the object's own
            // space.
            transform.Translate(Vector3.left * -speed);
        }
       if(!Direction)
        {
            transform.Translate(Vector3.left * speed);
        }
        if (transform.position.x <= 16)
        {
            // Lerp with deltaTime/4 covers a small share of the gap each frame, about 0.4% at 60
            // fps (1/60/4), so the change is gradual; between x 16 and 17 neither target applies.
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 40, Time.deltaTime / 4f);
        }
        if(transform.position.x >= 17)
        {
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 60, Time.deltaTime / 4f);
        }
    }
}
