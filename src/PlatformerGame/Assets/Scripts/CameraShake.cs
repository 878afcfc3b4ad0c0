/*
 * Jitters the camera's local position randomly around where it started. ShakeCamera starts the
 * Shake coroutine for 0.1 seconds. Once the duration runs out, the camera is put back at the saved
 * position.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
    // Transform of the camera to shake. Grabs the gameObject's transform
    // if null.
    public Transform camTransform;
    
    public  float shakeDuration = 0f;
    
    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    /// <summary>
    /// Scales how fast shakeDuration counts down; 2 halves the shake time.
    /// </summary>
    public float decreaseFactor = 1.0f;
    
    Vector3 originalPos;
    
    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }
    
    void OnEnable()
    {
    }
    
    public void ShakeCamera()
    {
        // Saved before shaking so the camera can return here; a second call during a shake saves
        // the jittered position.
        originalPos = camTransform.localPosition;
        shakeDuration = 0.1f;
        StartCoroutine("Shake");
    }

    IEnumerator Shake()
    {
        // The duration ends below zero, not at zero, so the else branch resets it to exactly 0 to
        // end the loop.
        while (shakeDuration != 0f)
        {
            if (shakeDuration > 0)
            {
                camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                shakeDuration -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shakeDuration = 0.0f;
                camTransform.localPosition = originalPos;
            }
            yield return null;
        }
    }
}
