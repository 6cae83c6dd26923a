/*
 * After a 20-second start delay, spawns one random bottle or tin at a time at a fixed point and
 * sends it along a cloned curve path. It then waits a random 10 to 19 seconds before the next
 * spawn. LayerManager calls ThirdLayerUpdate every in-game frame.
 */
using UnityEngine;

public class ThirdLayer : MonoBehaviour
{
    public LayerManager layerManagerRef;
    public GameObject bottlePrefab;
    public GameObject TinPrefab;

    private float delayTime;
    private string[] randNames;

    // Use this for initialization
    void Start()
    {
        // Duplicate entries act as weights. Six of the nine names are GreenBottle, so a green
        // bottle comes up two thirds of the time and each other kind one ninth of the time.
        randNames = new string[] { "GreenBottle", "GreenBottle", "GreenBottle"
									, "GreenBottle", "GreenBottle", "GreenBottle", "BlueBottle",
									"AmmoTin","RedTin"};

        delayTime = Time.time + 20;
        layerManagerRef = GetComponent<LayerManager>();
    }
    public void ThirdLayerUpdate()
    {
        if (Time.time > delayTime)
        {
            GameObject obj = null;

            string randomName = randNames[Random.Range(0, randNames.Length)];
            if (randomName == "GreenBottle")
            {
                obj = Instantiate(bottlePrefab) as GameObject;
                obj.name = randomName;
            }
            else if (randomName == "BlueBottle")
            {
                obj = Instantiate(bottlePrefab) as GameObject;
                obj.name = randomName;
                obj.renderer.material.mainTexture = Resources.Load("GamePlay/BlueBottle") as Texture;
            }
            else if (randomName == "AmmoTin")
            {
                obj = Instantiate(TinPrefab) as GameObject;
                obj.name = randomName;
                obj.renderer.material.mainTexture = Resources.Load("GamePlay/AmmoTin") as Texture;
            }
            else if (randomName == "RedTin")
            {
                obj = Instantiate(TinPrefab) as GameObject;
                obj.name = randomName;
            }
            obj.transform.position = new Vector3(-8, -0.5f, 6);
            obj.GetComponent<TargetManager>().rotationType = TargetManager.RotationType.CurveRotation;
            // rotationType is set first, then initLevelThird builds the waypoint clones that
            // curveMovement follows from this start point.
            obj.GetComponent<TargetManager>().initLevelThird();

            delayTime = Time.time + Random.Range(10, 20);
        }
    }
}
