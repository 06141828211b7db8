using System.Collections.Generic;
using UnityEngine;

public class Resetpoints : MonoBehaviour
{
    List<Transform> path;
    Color rayColor = Color.white;

    /// <summary>
    /// An editor-only path preview. It is rebuilt on every draw, so hierarchy edits show at once.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = rayColor;
        // This includes this object and all its descendants in hierarchy order; the root itself is
        // skipped below.
        Transform[] PathTransforms = gameObject.GetComponentsInChildren<Transform>();
        path = new List<Transform>();

        //Loop through all the children that aren't this object itself and add them to the list
        foreach (Transform path_obj in PathTransforms)
        {
            if (path_obj != transform)
            {
                path.Add(path_obj);
            }
        }

        //Draw out the lines for each position in the list
        for (int i = 0; i < path.Count; i++)
        {
            Vector3 position = path[i].position;

            // Each point links to the one before it. The first point gets no sphere, the path is
            // not closed, and fewer than two children draw nothing.
            if (i > 0)
            {
                Vector3 previous = path[i - 1].position;
                Gizmos.DrawLine(previous, position);
                Gizmos.DrawWireSphere(position, 0.1f);
            }
        }
    }
}
