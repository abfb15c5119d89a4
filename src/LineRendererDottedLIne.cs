/*
 * Each frame copies positions into the LineRenderer and tiles the texture once per whole unit
 * between the first two points; e.g. 3.7 units gives 3 repeats. It needs at least two positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineRendererDottedLIne : MonoBehaviour
{

    LineRenderer lR;
    public List<Vector2> positions;
    Renderer rend;


    // Use this for initialization
    void Start()
    {
        lR = GetComponent<LineRenderer>();
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < positions.Count; i++)
        {
            lR.SetPosition(i, positions[i]);
        }
        rend.material.mainTextureScale = new Vector2((int)Vector2.Distance(positions[0], positions[1]), 1);
    }
}
