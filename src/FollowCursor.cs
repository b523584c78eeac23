/*
 * Each frame, moves this object to the mouse position projected into the world _distanceZ units in
 * front of the main camera.
 */
using UnityEngine;

public class FollowCursor : MonoBehaviour
{
    public float _distanceZ = 50f;


    void Start(){}

    // Update is called once per frame
    void Update()
    {
        Vector3 distancePosition = Input.mousePosition;
        distancePosition.z = _distanceZ;

        this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(distancePosition);

    }
}
