/*
 * Each frame, every direct child moves sideways and rotates by random amounts of up to speed times
 * the matching amount. With the defaults, that is up to 0.5 units and 0.5 degrees per frame.
 */
using UnityEngine;

public class Shaking : MonoBehaviour
{
    public float speed = 5.0f;
    public float amountPosition = 0.1f;
    public float amountRotation = 0.1f;

    void Update()
    {
        foreach (Transform item in transform)
        {
            float movementX = speed * Random.Range(-1f, 1f) * amountPosition;
            float movementY = speed * Random.Range(-1f, 1f) * amountPosition;

            float rotation = speed * Random.Range(-1f, 1f) * amountRotation;

            item.position = item.position + new Vector3(movementX, 0, 0);

            item.Rotate(new Vector3(0, 0, rotation));
        }
    }
}
