/*
 * Passes a mouse click on this object's collider to the combo lock's dial at dialIndex.
 */
using UnityEngine;

public class DialClick : MonoBehaviour
{
    public int dialIndex;
    public ComboLock comboLock;

    void OnMouseDown()
    {
        comboLock.RotateDial(dialIndex);
    }
}
