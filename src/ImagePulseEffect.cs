/*
 * Fades an Image's alpha back and forth between minAlpha and maxAlpha, moving pulseSpeed alpha
 * units per second and reversing at each bound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImagePulseEffect : MonoBehaviour
{
    [Header("Pulse Settings")]
    public float pulseSpeed = 1f;
    public float minAlpha = 0.3f;
    public float maxAlpha = 1f;

    private Image imageComponent;
    private float currentAlpha;
    private bool increasing = true;

    void Start()
    {
        imageComponent = GetComponent<Image>();

        if (imageComponent == null)
        {
            Debug.LogError("No Image component found on this GameObject.");
            // Disabling stops Update from running, so a missing Image is never read.
            enabled = false;
        }

        // Starting at maxAlpha while increasing is true makes the first frame clamp and turn
        // downward.
        currentAlpha = maxAlpha;
    }

    void Update()
    {
        if (increasing)
        {
            // With pulseSpeed 1 and bounds 0.3 to 1, each half of the pulse takes 0.7 seconds; the
            // clamp keeps the value from overshooting a bound.
            currentAlpha += Time.deltaTime * pulseSpeed;
            if (currentAlpha >= maxAlpha)
            {
                currentAlpha = maxAlpha;
                increasing = false;
            }
        }
        else
        {
            currentAlpha -= Time.deltaTime * pulseSpeed;
            if (currentAlpha <= minAlpha)
            {
                currentAlpha = minAlpha;
                increasing = true;
            }
        }

        Color color = imageComponent.color;
        color.a = currentAlpha;
        imageComponent.color = color;
    }
}
