/*
 * Moves a single target according to rotationType, which Update checks every frame. Drop-in
 * targets wait for delayTimer, tween their StartPoint child down, wait a random 5 to 9 seconds,
 * tween it back up and destroy themselves. Curve targets follow cloned waypoints. Linear and
 * diagonal targets are destroyed when they leave the screen or finish their move.
 */
using UnityEngine;

public class TargetManager : MonoBehaviour
{

    public enum RotationType
    {
        Linear,
        MoveDown,
        MoveUp,
        CurveRotation,
        LeftDiagonal,
        RightDiagonal,
        Idle
    }
    /// <summary>
    /// Defaults to Idle, so a new instance stays still until a spawner picks a type.
    /// </summary>
    public RotationType rotationType = RotationType.Idle;
    public GameObject bottlePrefab;
    public Vector3 targetPos;
    public Transform[] targetPoss_3;
    public Transform[] CurvePath;
    /// <summary>
    /// This is an absolute Time.time after which a MoveDown or MoveUp step starts, not a duration.
    /// </summary>
    public float delayTimer;
    private GameObject CurvePathParent;
    private int cwaypoint;

    private float speed = 3.0f;
    private float rotateSpeed = 8.0f;

    // Use this for initialization
    void Start()
    {

    }
    float speedCalculator()
    {
        float distance = Vector3.Distance(transform.position, targetPos);

        return (distance / 2.5f);
    }

    // ************************ Level: 3 *********************************
    public void initLevelThird()
    {
        float[] heights = { -0.4f, -0.2f, 0.2f, 0.4f };

        float tempHeight = heights[Random.Range(0, heights.Length)];

        // Created Clone Gameobjects..!
        CurvePath = new Transform[targetPoss_3.Length];
        // The waypoints are cloned under a new parent, so the height change below moves these
        // copies rather than the targetPoss_3 transforms.
        CurvePathParent = new GameObject("CurvePath");
        for (int i = 0; i < targetPoss_3.Length; i++)
        {
            CurvePath[i] = Instantiate(targetPoss_3[i]) as Transform;
            CurvePath[i].transform.parent = CurvePathParent.transform;
        }
        CurvePathParent.transform.position = targetPoss_3[0].transform.parent.transform.position;
        CurvePathParent.transform.localScale = targetPoss_3[0].transform.parent.transform.localScale;
        Vector3 tempP = CurvePath[0].parent.position;
        // CurvePath[0].parent is the new CurvePathParent, so this sets the whole cloned path's y
        // to the chosen height, such as -0.2.
        CurvePath[0].parent.position = new Vector3(tempP.x, tempHeight, tempP.z);
    }

    // Update is called once per frame
    void Update()
    {

        switch (rotationType)
        {
            case RotationType.Linear:
                {
                    linearMovement();
                    break;
                }
            case RotationType.CurveRotation:
                {
                    curveMovement();
                    break;
                }
            case RotationType.MoveDown:
                {
                    if (Time.time > delayTimer)
                    {
                        MoveDownDir();
                        // Switching to Idle right after starting the tween stops it from being
                        // restarted every frame. moveDownCompleted later re-arms MoveUp.
                        rotationType = RotationType.Idle;
                    }
                    break;
                }
            case RotationType.MoveUp:
                {
                    if (Time.time > delayTimer)
                    {
                        MoveUpDir(2.0f);
                        rotationType = RotationType.Idle;
                    }
                    break;
                }
            case RotationType.LeftDiagonal:
                {
                    leftDiagonalMove();
                    rotationType = RotationType.Idle;
                    break;
                }
            case RotationType.RightDiagonal:
                {
                    rightDiagonalMove();
                    rotationType = RotationType.Idle;
                    break;
                }
            case RotationType.Idle:
                {
                    break;
                }
        }
    }
    void MoveDownDir()
    {
        GameObject obj = transform.FindChild("StartPoint").gameObject;
        // When the 0.7-second local drop to y -1.5 finishes, iTween calls moveDownCompleted on
        // this object.
        iTween.MoveTo(obj, iTween.Hash("y", -1.5f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.linear
            , "oncomplete", "moveDownCompleted", "oncompletetarget", this.gameObject));
    }

    public void MoveUpDir(float time)
    {
        GameObject obj = transform.FindChild("StartPoint").gameObject;
        iTween.MoveTo(obj, iTween.Hash("y", 3.12f, "islocal", true, "time", time, "easetype", iTween.EaseType.linear
            , "oncomplete", "moveUpComplete", "oncompletetarget", this.gameObject));
    }

    void moveDownCompleted()
    {
        // The integer Random.Range gives a wait of 5 to 9 seconds before rising.
        delayTimer = Time.time + Random.Range(5, 10);
        rotationType = RotationType.MoveUp;
    }
    void moveUpComplete()
    {
        GameObject.Destroy(this.gameObject);
    }
    public void leftDiagonalMove()
    {
        // Both diagonal moves are the same six-second linear tween to targetPos, after which
        // deleteCurrObject removes the target.
        iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", 6,
            "easetype", iTween.EaseType.linear, "oncomplete", "deleteCurrObject", "oncompletetarget", gameObject));
    }

    public void rightDiagonalMove()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", 6,
            "easetype", iTween.EaseType.linear, "oncomplete", "deleteCurrObject", "oncompletetarget", gameObject));
    }
    void deleteCurrObject()
    {
        GameObject.Destroy(this.gameObject);
    }

    void OnDisable()
    {
        // Runs when the target is disabled, including on destruction, so its cloned path is
        // removed along with it.
        GameObject.Destroy(CurvePathParent);
    }

    void linearMovement()
    {
        transform.Translate(-transform.right * speed * Time.deltaTime);
        // Linear targets are destroyed once they pass x = -10.
        if (transform.position.x < -10)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    void curveMovement()
    {
        if (cwaypoint < CurvePath.Length)
        {
            Vector3 target = CurvePath[cwaypoint].position;
            Vector3 moveDirection = target - transform.position;
            // A waypoint counts as reached within 0.2 units, and the target heads for the next one
            // on the following frame.
            if (moveDirection.magnitude < .2f)
            {
                cwaypoint++;
            }
            else
            {
                Vector3 relativePos = (target - transform.position);
                relativePos.Normalize();
                float step = speed * Time.deltaTime;
                // Moves 3 units per second toward the waypoint while spinning 1000 degrees per
                // second around world z.
                transform.position += relativePos * step;
                transform.Rotate(-Vector3.forward * 1000 * Time.deltaTime, Space.World);
            }
        }
        else
        {
            // After the last waypoint, both the cloned path and the target are destroyed.
            GameObject.Destroy(CurvePathParent);
            GameObject.Destroy(this.gameObject);
        }
    }
}
