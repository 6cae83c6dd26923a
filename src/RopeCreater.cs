/*
 * Draws a LineRenderer through a list of node objects. When a node is destroyed, it splits the
 * rope. Nodes before the gap stay here, and nodes after it move to a new sibling "rope" object
 * that gets its own LineRenderer and RopeCreater.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeCreater : MonoBehaviour
{
    public List<GameObject> linkNodes;
    private LineRenderer Rope;
    /// <summary>
    /// This is the number of vertices positioned each frame. It is set to the node count at start
    /// and to the break position after a split.
    /// </summary>
    private int index;
    private bool isCutRope;
    // Use this for initialization
    void Start()
    {
        isCutRope = false;
        Rope = GetComponent<LineRenderer>();
        Rope.SetVertexCount(linkNodes.Count);
        index = linkNodes.Count;

        Rope.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

        for (int i = 0; i < linkNodes.Count; i++)
        {
            if ((linkNodes[i] == null))
            {
                Rope.SetVertexCount(i);

                // Example: with six nodes where node 2 is destroyed, the vertex count drops to 2
                // and the null entry is removed. The nodes that follow are copied to the new rope
                // and then removed from this list, leaving two nodes here.
                linkNodes.RemoveAt(i);

                GameObject tmpPrefRopeGroup = new GameObject("rope");
                tmpPrefRopeGroup.transform.parent = transform.parent;

                tmpPrefRopeGroup.AddComponent<LineRenderer>();
                tmpPrefRopeGroup.GetComponent<LineRenderer>().SetVertexCount(0);
                tmpPrefRopeGroup.AddComponent<RopeCreater>();
                tmpPrefRopeGroup.GetComponent<RopeCreater>().linkNodes = new List<GameObject>();

                tmpPrefRopeGroup.GetComponent<LineRenderer>().material = Rope.material;
                tmpPrefRopeGroup.GetComponent<LineRenderer>().SetWidth(0.2f, 0.2f);
                index = i;
                for (int j = index; j < linkNodes.Count; j++)
                {
                    tmpPrefRopeGroup.GetComponent<RopeCreater>().linkNodes.Add(linkNodes[j]);
                }
                // Now Delete Nodes Form Existing Object
                for (int k = 0; k < tmpPrefRopeGroup.GetComponent<RopeCreater>().linkNodes.Count; k++)
                {
                    if (linkNodes.Contains(tmpPrefRopeGroup.GetComponent<RopeCreater>().linkNodes[k]))
                    {
                        linkNodes.Remove(tmpPrefRopeGroup.GetComponent<RopeCreater>().linkNodes[k]);
                    }
                }

                // Only the first gap found in a frame is handled. Any later gap is caught on a
                // following frame, in whichever rope then holds it.
                break;
            }
        }

            for (int i = 0; i < index; i++)
            {
                Rope.SetPosition(i, linkNodes[i].transform.position);
            }
    }
}
