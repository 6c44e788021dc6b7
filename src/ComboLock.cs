using UnityEngine;

public class ComboLock : MonoBehaviour
{
    [Header("Dials Settings")] public Transform[] dials; // Array of dial transforms
    /// <summary>
    /// Needs at least as many entries as there are dials, each 0–9. Otherwise the check indexes out
    /// of range or never matches.
    /// </summary>
    public int[] correctCode; // The correct combination (0-9)
    int[] currentNumbers; // Current numbers displayed on the dials

    [Header("Zoom Settings")] public Camera lockCamera;
    public Vector3 zoomOutPosition;
    public Vector3 zoomOutRotation;
    public float zoomDuration = 2f;

    [Header("Lock and Object Activation")] public GameObject lockObject;
    public GameObject objectToReveal;
    public GameManager gameManager;

    void Start()
    {
        // Initialize the current numbers to 0
        currentNumbers = new int[dials.Length];
        for (int i = 0; i < currentNumbers.Length; i++)
        {
            currentNumbers[i] = 0;
        }
    }

    /// <summary>
    /// dialIndex must be within dials. Each click turns 36°, a tenth of a turn, matching the wrap
    /// from 9 back to 0, so a dial's angle always agrees with its number.
    /// </summary>
    public void RotateDial(int dialIndex)
    {
        // Rotate the dial by 36 degrees (backward)
        dials[dialIndex].Rotate(0, 0, -36);

        // Update the number at that dial index
        currentNumbers[dialIndex] = (currentNumbers[dialIndex] + 1) % 10;

        // Check if the current combination matches the correct combination
        CheckCombination();
    }

    /// <summary>
    /// Runs after every click, so cycling a dial back to the code unlocks again.
    /// </summary>
    void CheckCombination()
    {
        // Check if the current combination matches the correct combination
        for (int i = 0; i < currentNumbers.Length; i++)
        {
            if (currentNumbers[i] != correctCode[i])
            {
                return; // Exit if any number doesn't match
            }
        }

        // If all numbers match, unlock
        Unlock();
    }

    void Unlock()
    {
        Debug.Log("Combo Lock Unlocked!");
        // Set before the zoom, so the solved state doesn't wait for the animation.
        gameManager.puzzleSolved = true;

        if (lockCamera != null)
        {
            StartCoroutine(ZoomOutAndReveal());
        }
        else
        {
            RevealObject(); // If no camera is set, just reveal the object
        }
    }

    System.Collections.IEnumerator ZoomOutAndReveal()
    {
        Vector3 startPosition = lockCamera.transform.position;
        Quaternion startRotation = lockCamera.transform.rotation;
        Quaternion targetRotation = Quaternion.Euler(zoomOutRotation);

        float elapsedTime = 0f;

        // Zoom out over the specified duration
        while (elapsedTime < zoomDuration)
        {
            // t runs from 0 toward 1. With zoomDuration 2 and 0.5 s elapsed, t is 0.25. A duration
            // of 0 or less skips the loop and snaps to the end pose.
            float t = elapsedTime / zoomDuration;
            lockCamera.transform.position = Vector3.Lerp(startPosition, zoomOutPosition, t);
            lockCamera.transform.rotation = Quaternion.Lerp(startRotation, targetRotation, t);

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Ensure camera reaches the final position and rotation
        lockCamera.transform.position = zoomOutPosition;
        lockCamera.transform.rotation = targetRotation;

        RevealObject();
    }

    void RevealObject()
    {
        if (objectToReveal != null)
        {
            objectToReveal.SetActive(true); // Reveal the hidden object
        }

        if (lockObject != null)
        {
            lockObject.SetActive(false); // Disable the lock object
        }
    }
}
