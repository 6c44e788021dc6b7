/*
 * Highlights a painting on hover, either by widening its Outline or by showing a separate object,
 * and on click moves the painting camera to a close-up view with a coroutine. When the move
 * finishes, the palette and back button appear and hover and click stop responding. The back
 * button runs the reverse move, and at its end interaction is restored and the palette and button
 * are hidden. isInteractable and isZoomedIn are changed by the coroutine only after a move
 * finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InteractiveHighlight : MonoBehaviour
{
    [Header("Highlight Settings")]
    public bool useOutline;
    public GameObject objectToActivate;
    public Outline outlineComponent;

    [Header("Camera Settings")]
    public Vector3 zoomedInPosition;
    public bool shouldRotate; 
    public Vector3 zoomedInRotation;
    public Vector3 defaultPosition;
    public Vector3 defaultRotation;
    public Camera paintingCamera;
    public GameObject backButton;

    [Header("Palette Settings")]
    public GameObject palette;
    public bool isInteractable = true;
    public float zoomDuration = 2f;

    private bool isZoomedIn;

    void Start()
    {
        if (useOutline && outlineComponent == null)
        {
            // When the outline mode is chosen but none is assigned, this falls back to an Outline
            // on the same object.
            outlineComponent = GetComponent<Outline>();
            if (outlineComponent == null)
            {
                Debug.LogError($"No Outline component found on {gameObject.name}.");
            }
        }

        if (!useOutline && objectToActivate == null)
        {
            Debug.LogError($"No object assigned to activate on {gameObject.name}.");
        }

        if (backButton != null)
        {
            backButton.SetActive(false);
            // The back button is wired once here and is the only caller of ResetCameraToDefault in
            // this code.
            backButton.GetComponent<Button>().onClick.AddListener(ResetCameraToDefault);
        }

        if (palette != null)
        {
            palette.SetActive(false);
        }
    }

    private void OnMouseEnter()
    {
        if (isInteractable)
        {
            HighlightObject();
        }
    }

    private void OnMouseExit()
    {
        // The highlight is cleared whatever isInteractable is, so it does not stay on after the
        // pointer leaves.
        ResetHighlight();
    }

    private void OnMouseDown()
    {
        if (isInteractable && !isZoomedIn)
        {
            MoveCameraToZoom();
        }
    }

    private void HighlightObject()
    {
        if (useOutline && outlineComponent != null && isInteractable)
        {
            outlineComponent.OutlineWidth = 3f;
        }
        else if (objectToActivate != null)
        {
            objectToActivate.SetActive(true);
        }
    }

    private void ResetHighlight()
    {
        if (useOutline && outlineComponent != null)
        {
            outlineComponent.OutlineWidth = 0f;
        }
        else if (objectToActivate != null)
        {
            objectToActivate.SetActive(false);
        }
    }

    private void MoveCameraToZoom()
    {
        if (paintingCamera != null)
        {
            // Stopping the running coroutine keeps two moves from fighting over the camera
            // transform; the new move starts from wherever the camera is now.
            StopAllCoroutines();
            // Without shouldRotate the target rotation is the camera's current one, so only the
            // position changes.
            StartCoroutine(SmoothCameraMove(zoomedInPosition, shouldRotate ? zoomedInRotation : paintingCamera.transform.eulerAngles, true));
        }
    }

    private void ResetCameraToDefault()
    {
        if (paintingCamera != null)
        {
            StopAllCoroutines();
            // Interaction is turned back on as soon as the return move starts; the coroutine sets
            // it again when the move ends.
            isInteractable = true;
            StartCoroutine(SmoothCameraMove(defaultPosition, defaultRotation, false));
        }
    }


    private IEnumerator SmoothCameraMove(Vector3 targetPosition, Vector3 targetRotation, bool zoomingIn)
    {
        Vector3 startPosition = paintingCamera.transform.position;
        Quaternion startRotation = paintingCamera.transform.rotation;
        Quaternion targetQuaternion = Quaternion.Euler(targetRotation);

        float elapsedTime = 0f;

        while (elapsedTime < zoomDuration)
        {
            // Both lerps start from the values captured at the start, so the motion is linear over
            // zoomDuration; with 2 seconds the camera is halfway after 1 second. Unscaled time
            // keeps it moving even when Time.timeScale is 0.
            float t = elapsedTime / zoomDuration;
            paintingCamera.transform.position = Vector3.Lerp(startPosition, targetPosition, t);
            paintingCamera.transform.rotation = Quaternion.Lerp(startRotation, targetQuaternion, t);

            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }

        // The last step in the loop has t below 1, so the exact target is set here.
        paintingCamera.transform.position = targetPosition;
        paintingCamera.transform.rotation = targetQuaternion;

        isZoomedIn = zoomingIn;

        if (palette != null)
        {
            palette.SetActive(zoomingIn);
        }

        // While zoomed in, hover highlighting and clicks on this object are ignored.
        isInteractable = !zoomingIn;

        if (backButton != null)
        {
            backButton.SetActive(zoomingIn);
        }
    }
}
