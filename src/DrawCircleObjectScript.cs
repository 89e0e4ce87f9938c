/*
 * Extension method that adds a LineRenderer to the GameObject and fills it with 361 points on a
 * circle of the given radius in the local XZ plane.
 */
using UnityEngine;

public static class DrawCircleObjectScript
{
    public static void DrawCircle(this GameObject container, float radius, float lineWidth)
    {
        var segments = 360;
        var line = container.AddComponent<LineRenderer>();
        line.useWorldSpace = false;
        line.startWidth = lineWidth;
        line.endWidth = lineWidth;
        line.positionCount = segments + 1;

        var pointCount = segments + 1; // add extra point to make startpoint and endpoint the same to close the circle
        var points = new Vector3[pointCount];

        for (int i = 0; i < pointCount; i++)
        {
            // Angles step one degree from the +Z axis: i = 0 gives (0, 0, r), i = 90 gives (r, 0,
            // 0), and i = 360 repeats the first point.
            var rad = Mathf.Deg2Rad * (i * 360f / segments);
            points[i] = new Vector3(Mathf.Sin(rad) * radius, 0, Mathf.Cos(rad) * radius);
        }

        line.SetPositions(points);
    }
}
