/*
 * Draws the edge of this object's EdgeCollider2D with its LineRenderer. init caches the collider
 * and must run before updateLineRendererPosition, which copies every collider point into the
 * renderer.
 */
using UnityEngine;

public class DrawEdgeCollider2D : MonoBehaviour
{
    private EdgeCollider2D edgeCollider;

    public void init()
    {
        edgeCollider = transform.GetComponent<EdgeCollider2D>();

        updateLineRendererPosition();
    }

    public void updateLineRendererPosition()
    {
        LineRenderer lineRenderer = transform.GetComponent<LineRenderer>();

        lineRenderer.positionCount = edgeCollider.pointCount;

        Vector3[] points = new Vector3[edgeCollider.pointCount];

        for (int i = 0; i < edgeCollider.pointCount; i++)
        {
            // Collider points are stored in local 2D space. TransformPoint applies this object's
            // position, rotation and scale, with z set to 0.
            points[i] = transform.TransformPoint(new Vector3(edgeCollider.points[i].x, edgeCollider.points[i].y, 0));
        }

        lineRenderer.SetPositions(points);
    }
}
