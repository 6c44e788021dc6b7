/*
 * Forwards mouse enter and exit on this object's collider to the ObjectHighlight on the same
 * object, turning its outline on and off.
 */
using UnityEngine;

public class HighlightonMouse : MonoBehaviour
{
    private ObjectHighlight objectHighlight;

    void Start()
    {
        objectHighlight = GetComponent<ObjectHighlight>();

        // This script stays enabled when the component is missing, so each mouse handler checks
        // for null itself.
        if (objectHighlight == null)
        {
            Debug.LogError("No ObjectHighlight component found on this GameObject.");
        }
    }

    void OnMouseEnter()
    {
        if (objectHighlight != null)
        {
            objectHighlight.HighlightObject();
        }
    }

    void OnMouseExit()
    {
        if (objectHighlight != null)
        {
            objectHighlight.ResetHighlight();
        }
    }
}
