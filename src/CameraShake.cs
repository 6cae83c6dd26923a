using UnityEngine;

/// <summary>
/// Jitters the camera around the position saved when a shake starts, then restores that position.
/// </summary>
public class CameraShake : MonoBehaviour
{

    public Transform camTransform;

    // How long the object should shake for.
    public float shake;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    public bool isShakeCamera = false;


    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    public void shakeCamera(float time, float sAmount)
    {
        shake = time;
        shakeAmount = sAmount;
        // Calling this during a shake keeps the position saved when the first shake started.
        if (!isShakeCamera)
            originalPos = camTransform.localPosition;
        isShakeCamera = true;
    }

    void Update()
    {
        if (isShakeCamera)
        {
            if (shake > 0)
            {
                camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                // Duration counts down at decreaseFactor per second. At 1.0 that is real seconds.
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                // Snap back to the exact saved position once time runs out.
                shake = 0f;
                camTransform.localPosition = originalPos;
                isShakeCamera = false;
            }
        }
    }
}
