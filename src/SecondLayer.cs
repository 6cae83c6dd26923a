/*
 * Spawns rows of four bottles that drop in on staggered timers. Once every bottle spawned so far
 * is destroyed, it spawns another row after a random wait. LayerManager calls SecondLayerUpdate
 * each in-game frame, and that call checks the row only after a ten-second timer set at each
 * spawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecondLayer : MonoBehaviour
{
    public LayerManager layerManagerRef;
    public GameObject bottlePrefab;
    public List<GameObject> BottleList;
    public string[] randNames;

    private float delayTime;
    private int NoOfObjects;
    private int listIndex;

    // Use this for initialization
    void Start()
    {
        randNames = new string[] { "GreenBottle", "GreenBottle", "GreenBottle"
									, "GreenBottle", "GreenBottle", "BlueBottle"};
	NoOfObjects = 4;
        listIndex = 0;

        BottleList = new List<GameObject>();
        delayTime = Time.time + 10;

        layerManagerRef = GetComponent<LayerManager>();
        // Created Bottles Here..!
        createObjects(Time.time + 1);
    }
    void createObjects(float delay)
    {
        List<string> tempNames = new List<string>(randNames);

        // Create Objects Here..!
        for (int i = 0; i < NoOfObjects; i++)
        {
            GameObject currBottle = Instantiate(bottlePrefab) as GameObject;
            Vector3 tempPos = currBottle.transform.position;

            currBottle.GetComponent<TargetManager>().rotationType = TargetManager.RotationType.MoveDown;
            // Example: with a delay of 11, the four bottles start dropping at 11, 11.5, 12 and
            // 12.5 seconds, spaced 2 units apart in x.
            currBottle.GetComponent<TargetManager>().delayTimer = delay + (0.5f * i);
            currBottle.transform.position = new Vector3(tempPos.x + i * 2f, tempPos.y, tempPos.z);
            currBottle.name = "Bottle_" + i;

            GameObject obj = currBottle.transform.FindChild("BottlePrefab").gameObject;

            // Names are drawn without replacement from a copy of the six-name list. A row
            // therefore holds at most one BlueBottle, and it includes it with probability 4/6.
            // Only the blue one gets a new texture.
            string tagName = tempNames[Random.Range(0, tempNames.Count)];
            if (tagName == "GreenBottle")
            {
                obj.name = tagName;
                tempNames.Remove(tagName);
            }
            else if (tagName == "BlueBottle")
            {
                obj.renderer.material.mainTexture = Resources.Load("GamePlay/BlueBottle") as Texture;
                obj.name = tagName;
                tempNames.Remove(tagName);
            }

            BottleList.Add(currBottle);
        }
        // The row is not checked again for ten seconds after spawning.
        delayTime = Time.time + 10;
    }

    public void SecondLayerUpdate()
    {
        if (Time.time > delayTime)
        {
            checkAvailableBottles();
        }
    }
    void checkAvailableBottles()
    {
        // Check For Null Objects..!
        int nullObjCounter = 0;
        for (int i = 0; i < BottleList.Count; i++)
        {
            if (BottleList[i] == null)
            {
                nullObjCounter++;
            }
        }

        // If All Objects Are Destroyed Create Another Round Again
        if (nullObjCounter == BottleList.Count)
        {
            // BottleList keeps destroyed entries from earlier rows, so the all-null test covers
            // every bottle ever spawned. The integer Random.Range gives a 4 to 7 second wait
            // before the drop.
            float delay = Time.time + Random.Range(4, 8);
            createObjects(delay);
        }
    }
}
