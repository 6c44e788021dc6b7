/*
 * Each frame, while the AnomalyManager reports the Painting room, casts a ray from the mouse
 * through paintingCamera against interactableLayer. When the ray hits an object with a
 * PaintingHoverTarget, that target's object is shown, and it is hidden again when the pointer
 * moves off or the view leaves the painting. At most one object is kept active at a time, through
 * currentActivatedObject.
 */
using TMPro;
using UnityEngine;

public class PaintingInteractables : MonoBehaviour
{
    [Header("Layer Settings")]
    public AnomalyManager anomalyManager;
    public Camera paintingCamera;
    public LayerMask interactableLayer;

    private GameObject lastHoveredObject;
    private GameObject currentActivatedObject;

    void Update()
    {
        if (anomalyManager.currentCameraRoom == Anomaly.RoomName.Painting)
        {
            HandleMouseHover();
        }
        else
        {
            DeactivateLastObject();
            // Clearing the last hovered object means that returning to the painting over the same
            // object shows its target again.
            lastHoveredObject = null;
        }
    }

    private void HandleMouseHover()
    {
        Ray ray = paintingCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, interactableLayer))
        {
            GameObject hoveredObject = hit.collider.gameObject;

            // Acting only when the hovered object changes keeps the target from being re-enabled
            // every frame.
            if (hoveredObject != lastHoveredObject)
            {
                DeactivateLastObject();
                ActivateHoveredObject(hoveredObject);
                // This is recorded even when the hit has no target, so currentActivatedObject
                // stays null and nothing is hidden later.
                lastHoveredObject = hoveredObject;
            }
            return;
        }

        DeactivateLastObject();
        lastHoveredObject = null;
    }

    private void ActivateHoveredObject(GameObject hoveredObject)
    {
        var target = hoveredObject.GetComponent<PaintingHoverTarget>();
        if (target != null && target.objectToActivate != null)
        {
            target.objectToActivate.SetActive(true);
            currentActivatedObject = target.objectToActivate;
        }
    }


    private void DeactivateLastObject()
    {
        if (currentActivatedObject != null)
        {
            currentActivatedObject.SetActive(false);
            currentActivatedObject = null;
        }
    }

}
