/*
 * Runs once when the scene starts and adjusts scene objects to the screen's aspect ratio. It
 * measures how far that ratio is from a 1.5 reference, then shifts two groups of objects apart
 * along x and narrows a third group. Update does nothing, so resizing the window later has no
 * effect.
 */
using UnityEngine;

public class CameraResolutionController : MonoBehaviour
{

    public GameObject[] addPosition;
    public GameObject[] subPosition;
    public GameObject[] setScale;

    // Use this for initialization
    void Start()
    {
        // ********** In Development Resolution, Width Is Constant
        float aspectW = 1.32f;
        float devW = 1.5f;
        // ***************************************************************

        // GetRatio
        float ratio = (float)Screen.width / Screen.height;
        ratio = (float)System.Math.Round(ratio, 2);

        // GetRatio Factor
        float ratFactor = ratio / devW;
        ratFactor = (float)System.Math.Round(ratFactor, 2);

        // Change Width
        Camera orthogCam = GetComponent<Camera>();
        // Below a factor of 1.1 the extra width term is dropped. Above 1.18 it grows to 1.5.
        // Between those it stays 1.32.
        if (ratFactor < 1.1f)
        {
            aspectW = 0;
        }
        else if (ratFactor > 1.18f)
        {
            aspectW = 1.50f;
        }


        aspectW = aspectW * ratFactor;

        // A factor of exactly 1, as on a 3:2 screen, leaves every object untouched.
        if (ratFactor != 1)
        {
            for (int i = 0; i < addPosition.Length; i++)
            {
                Vector3 orgPos = addPosition[i].transform.position;
                // Example: at 1920x1080 the ratio is 1.78 and the factor is 1.19, so aspectW
                // becomes 1.5 × 1.19 = 1.785. Each object then moves 1.19 + 1.785 × 1.19 ≈ 3.31
                // units.
                addPosition[i].transform.position = new Vector3(orgPos.x + ((ratFactor) + (aspectW * ratFactor)), orgPos.y, orgPos.z);
            }
            for (int i = 0; i < subPosition.Length; i++)
            {
                Vector3 orgPos = subPosition[i].transform.position;
                subPosition[i].transform.position = new Vector3(orgPos.x - ((ratFactor) + (aspectW * ratFactor)), orgPos.y, orgPos.z);
            }

            for (int i = 0; i < setScale.Length; i++)
            {
                Vector3 orgScale = setScale[i].transform.localScale;
                // The scale cut uses the rounded ratio rather than the factor. At 1.78 that
                // removes about 7.48 from the x scale.
                setScale[i].transform.localScale = new Vector3(orgScale.x - ratio * 4.2f, orgScale.y, orgScale.z);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
