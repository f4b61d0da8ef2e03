/*
 * Each frame, rotates a UI image about Z so it points from the player toward the exit in the XY
 * plane.
 */
using UnityEngine;

public class Kompas : MonoBehaviour
{

    public Transform playerPos;
    public Transform Exit;
    public UnityEngine.UI.Image compassImage;

   

    void Update()
    {
        Vector3 direction = Exit.position - playerPos.position;
        // Angle counterclockwise from +X, ignoring Z; an exit straight above the player gives
        // Atan2(1, 0) = 90 degrees.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        compassImage.rectTransform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
