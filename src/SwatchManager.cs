/*
 * Runs a color-mixing puzzle. Left-clicks through paintingCamera that hit one of the paint swirl
 * objects pick a color by the swirl's name, and each pick shows the child with the same name in
 * the next swatch stack. Once every stack has a pick, the mix button appears. MixColors then
 * checks the picks against correctColors, and on a match it shows the symbol, disables the
 * InteractiveHighlight script, moves the camera back to its default pose and hides the palette.
 * ResetSwatches clears the picks and hides every swatch and button, so picking starts again from
 * the first stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SwatchManager : MonoBehaviour
{
    [Header("Paint Swirl Objects")]
    public GameObject[] paintSwirls;

    [Header("Swatch Stacks")]
    public GameObject[] swatchStacks;

    [Header("Buttons")]
    public GameObject mixButton;
    public GameObject redoButton;

    [Header("Correct Colors")]
    public string[] correctColors;

    [Header("Debug")]
    public List<string> selectedColors = new List<string>();

    [Header("Symbol and Interaction Settings")]
    public GameObject symbolToActivate;
    public InteractiveHighlight interactableScript;
    public GameObject palette;

    [Header("Camera Settings")]
    public Camera paintingCamera;
    public Vector3 defaultCameraPosition;
    public Quaternion defaultCameraRotation;
    public float zoomOutSpeed = 2.0f;

    [Header("Layer Settings")]
    public LayerMask interactableLayer;

    /// <summary>
    /// Index of the next stack to fill; it rises by one with each pick and goes back to 0 only in
    /// ResetSwatches.
    /// </summary>
    private int currentSwatchIndex = 0;

    void Start()
    {
        ResetSwatches();
        mixButton.SetActive(false);
        redoButton.SetActive(false);
    }

    void Update()
    {
        HandlePaintSelection();
    }

    private void HandlePaintSelection()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = paintingCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out RaycastHit hit, Mathf.Infinity, interactableLayer))
            {
                GameObject clickedObject = hit.collider.gameObject;

                // A hit only counts when it is one of the listed swirls; other objects on the
                // layer are ignored.
                if (Array.Exists(paintSwirls, swirl => swirl == clickedObject))
                {
                    SelectColor(clickedObject);
                }
            }
        }
    }

    public void SelectColor(GameObject paintSwirl)
    {
        // Once every stack has a pick, further clicks are ignored until ResetSwatches runs.
        if (currentSwatchIndex < swatchStacks.Length)
        {
            // A color is identified only by the swirl's object name, e.g. a swirl named "Red"
            // shows the child named "Red" in the current stack.
            string colorName = paintSwirl.name;
            selectedColors.Add(colorName);
            Debug.Log($"Color Selected: {colorName}");

            GameObject[] swatchStack = GetSwatchesFromStack(currentSwatchIndex);

            foreach (GameObject swatch in swatchStack)
            {
                if (swatch.name == colorName)
                {
                    swatch.SetActive(true);
                    Debug.Log($"Swatch Activated: {swatch.name} in stack {currentSwatchIndex + 1}");
                    // Only the first child with a matching name is shown.
                    break;
                }
            }

            // The index advances even when no child matched, so that stack stays blank but still
            // counts as filled.
            currentSwatchIndex++;
            redoButton.SetActive(true);

            // With 3 stacks the mix button appears right after the third pick.
            if (currentSwatchIndex == swatchStacks.Length)
            {
                mixButton.SetActive(true);
                Debug.Log("All swatches selected. Mix button enabled.");
            }
        }
    }

    public void MixColors()
    {
        bool isCorrect = true;

        // The check is only about membership, so order, extra picks and repeats do not matter.
        // With correct colors Red and Blue, the picks Blue, Red, Green pass; an empty
        // correctColors always passes.
        foreach (string correctColor in correctColors)
        {
            if (!selectedColors.Contains(correctColor))
            {
                isCorrect = false;
                break;
            }
        }

        if (isCorrect)
        {
            Debug.Log("Correct combination! Unlocking symbol.");

            if (symbolToActivate != null)
            {
                symbolToActivate.SetActive(true);
                Debug.Log($"Symbol Activated: {symbolToActivate.name}");
            }

            if (interactableScript != null)
            {
                // Turning the script off does not stop its mouse callbacks; Unity still sends
                // mouse events to disabled scripts.
                interactableScript.enabled = false;
                Debug.Log($"Interactable Script Disabled: {interactableScript.name}");
            }

            StartCoroutine(ZoomOutCamera());
        }
        else
        {
            Debug.Log("Incorrect combination. Try again.");
        }
    }

    private IEnumerator ZoomOutCamera()
    {
        Debug.Log("Zooming out camera.");
        Vector3 startPosition = paintingCamera.transform.position;
        Quaternion startRotation = paintingCamera.transform.rotation;

        float elapsedTime = 0f;
        while (elapsedTime < 1f)
        {
            // Here elapsedTime is a fraction from 0 to 1 that grows by zoomOutSpeed per second, so
            // a speed of 2 takes about half a second. It grows before the lerp, so the camera
            // already moves on the first frame.
            elapsedTime += Time.deltaTime * zoomOutSpeed;
            paintingCamera.transform.position = Vector3.Lerp(startPosition, defaultCameraPosition, elapsedTime);
            paintingCamera.transform.rotation = Quaternion.Lerp(startRotation, defaultCameraRotation, elapsedTime);
            yield return null;
        }

        // Setting the defaults after the loop leaves the camera exactly on them, whatever the last
        // fraction was.
        paintingCamera.transform.position = defaultCameraPosition;
        paintingCamera.transform.rotation = defaultCameraRotation;
        Debug.Log("Camera returned to default position.");

        if (palette != null)
        {
            palette.SetActive(false);
            Debug.Log("Palette hidden after completion.");
        }
    }

    public void ResetSwatches()
    {
        Debug.Log("Resetting swatches and clearing selections.");
        // Clearing the picks and the index together keeps them in step, so the next pick fills the
        // first stack again.
        selectedColors.Clear();
        currentSwatchIndex = 0;

        foreach (GameObject swatchStack in swatchStacks)
        {
            GameObject[] swatches = GetSwatchesFromStack(swatchStack);
            // Every child of every stack is hidden, not only the ones that were shown.
            foreach (GameObject swatch in swatches)
            {
                swatch.SetActive(false);
                Debug.Log($"Swatch Reset: {swatch.name}");
            }
        }

        mixButton.SetActive(false);
        redoButton.SetActive(false);
        Debug.Log("Mix and redo buttons hidden.");
    }

    /// <summary>
    /// Only direct children count as swatches, returned in hierarchy order.
    /// </summary>
    private GameObject[] GetSwatchesFromStack(GameObject stack)
    {
        List<GameObject> children = new List<GameObject>();
        foreach (Transform child in stack.transform)
        {
            children.Add(child.gameObject);
        }
        return children.ToArray();
    }

    private GameObject[] GetSwatchesFromStack(int index)
    {
        // Callers must keep the index below swatchStacks.Length; SelectColor checks this before
        // calling.
        return GetSwatchesFromStack(swatchStacks[index]);
    }
}
