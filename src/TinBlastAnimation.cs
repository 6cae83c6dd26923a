using UnityEngine;

public class TinBlastAnimation : MonoBehaviour
{

    // Use this for initialization
    private float speed;
    void Start()
    {
        // The int overload gives 5 to 11.
        speed = Random.Range(5, 12);
    }
    /// <summary>
    /// Removed once no camera renders it.
    /// </summary>
    void OnBecameInvisible()
    {
        GameObject.Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        // Degrees per frame, so the spin rate follows the frame rate.
        transform.Rotate(Vector3.forward * speed);
    }
}
