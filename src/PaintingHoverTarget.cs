/*
 * Names the object that PaintingInteractables shows while this collider is under the mouse.
 */
using UnityEngine;

public class PaintingHoverTarget : MonoBehaviour
{
    public GameObject objectToActivate;
}
