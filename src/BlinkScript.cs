using UnityEngine;
using UnityEngine.UI;

public class BlinkScript : MonoBehaviour
{
    [Header("Blink Settings")] public GameObject targetObject;
    public float blinkInterval = 0.5f;
    public bool isBlinking = true;

    Coroutine blinkCoroutine;

    void Start()
    {
        if (targetObject == null)
        {
            targetObject = gameObject; // Default to the script's GameObject
        }

        if (isBlinking)
        {
            StartBlinking();
        }
    }

    /// <summary>
    /// Guarded so that repeated calls never start a second toggling coroutine.
    /// </summary>
    public void StartBlinking()
    {
        if (blinkCoroutine == null)
        {
            blinkCoroutine = StartCoroutine(Blink());
        }
    }

    public void StopBlinking()
    {
        if (blinkCoroutine != null)
        {
            StopCoroutine(blinkCoroutine);
            blinkCoroutine = null;
        }

        // Left visible even if stopped mid-blink.
        targetObject.SetActive(true); // Ensure object is active when stopping
        if (targetObject == gameObject)
            GetComponent<Graphic>().enabled = true;
    }

    System.Collections.IEnumerator Blink()
    {
        while (true)
        {
            // One toggle per blinkInterval, so 0.5 s gives a full on/off cycle every second. The
            // script's own object blinks its graphic, as going inactive would end this coroutine.
            if (targetObject == gameObject)
                GetComponent<Graphic>().enabled = !GetComponent<Graphic>().enabled;
            else
                targetObject.SetActive(!targetObject.activeSelf);
            yield return new WaitForSeconds(blinkInterval);
        }
    }
}
