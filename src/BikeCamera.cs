using UnityEngine;

/// <summary>
/// Keeps the camera at its starting offset from the bike, and sets the bike back upright facing
/// forward when BikeSystems asks after a wall hit.
/// </summary>
public class BikeCamera : MonoBehaviour
{
    public Transform target;
    Vector3 offset;

    void Start()
    {
        offset = transform.position - target.position;
    }

    void Update()
    {
        transform.position = target.position + offset;
    }

    public void RestBike()
    {
        target.eulerAngles = new Vector3(0, 0, 0);
    }
}
