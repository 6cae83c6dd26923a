/*
 * Jitters this object's position and rotation around the pose captured at Start while
 * shake_intensity is positive, then snaps back to that pose.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    private Vector3 originPosition;
    private Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;

    // Use this for initialization
    void Start()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            shake_intensity -= shake_decay;
        }
        else
        {
            transform.position = originPosition;
            transform.rotation = originRotation;
        }
    }
    public void ShakeScreen(float shakeAmount, float time)
    {
        shake_intensity = shakeAmount;
        // The second argument becomes the amount subtracted from the intensity each frame. For
        // example, an amount of 0.5 with 0.05 shakes for ten frames, whatever the frame rate.
        shake_decay = time;
    }
}
