using UnityEngine;

public class DrawLineRenderer : MonoBehaviour
{
    LineRenderer lineRenderer;
    float counter;
    float dist;

    public Transform origin;
    public Transform destination;
    
    public float lineDrawSpeed = 6f;
    
    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>(); lineRenderer.SetPosition(0, origin.position);
        // The distance is sampled once, so moving endpoints later do not change the final line
        // length.
        dist = Vector3.Distance(origin.position, destination.position );
    }
    
    void Update()
    {
        if (counter < 1)
        {
            // Counter climbs 0.1/lineDrawSpeed per frame, and Lerp clamps at 1, so the drawn
            // length stops at dist when counter reaches 1, whatever dist is.
            counter += .1f / lineDrawSpeed;
            
            float x = Mathf.Lerp(0f, dist, counter);
            Vector3 from = origin.position;
            Vector3 to = destination.position;
            Vector3 lineEnd = x * Vector3.Normalize(to - from) + from;
            lineRenderer.SetPosition(1, lineEnd );
        }
    }
}
