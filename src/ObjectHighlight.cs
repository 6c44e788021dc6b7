/*
 * Shows or hides this object's outline by setting the Outline width to 3 or to 0.
 */
using UnityEngine;

public class ObjectHighlight : MonoBehaviour
{
    private Outline outlineComponent;

    void Start()
    {
        outlineComponent = GetComponent<Outline>();

        if (outlineComponent == null)
        {
            Debug.LogError("No Outline component found on this GameObject.");
            // Disabling stops only Unity's callbacks, not calls from other scripts, so both public
            // methods still check for null.
            enabled = false;
        }
    }

    public void HighlightObject()
    {
        if (outlineComponent != null)
        {
            outlineComponent.OutlineWidth = 3f;
        }
    }

    public void ResetHighlight()
    {
        if (outlineComponent != null)
        {
            outlineComponent.OutlineWidth = 0f;
        }
    }
}
