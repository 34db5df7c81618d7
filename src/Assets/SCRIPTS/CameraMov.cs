/*
 * Eases the camera each frame toward a point above the Follow target, held at a fixed Height.
 */
using UnityEngine;

public class CameraMov : MonoBehaviour
{
    public Transform Follow;
    public float Height = 17f;
    public float speed = 10f;
    private void Update()
    {
        Vector3 Goal = new Vector3(Follow.position.x, Height, Follow.position.z);
        Vector3 Pos = new Vector3(transform.position.x, Height, transform.position.z);

        if ((Goal - Pos).magnitude >= 0.1f)
        {
            // Pos takes Height rather than the camera's own y, so only x and z move, each frame by
            // a fraction of the remaining gap.
            transform.Translate((Goal - Pos) * speed * Time.deltaTime, Space.World);
        }

    }

}
