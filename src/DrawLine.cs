/*
 * Draws a LineRenderer trail that follows the mouse while the left button is held. Each point sits
 * zDistance beyond the camera's near plane. The trail is emptied when the button is pressed and
 * again when it is released.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawLine : MonoBehaviour
{
    LineRenderer lineRenderer;
    public Camera thisCamera;
    int lineCount;

    List<Vector3> linePoints = new List<Vector3>();

    public float startWidth = 1;
    public float endWidth = 1;
    public float zDistance = 2f;

    Vector3 lastPos = Vector3.one * float.MaxValue;

    private void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
    }

    void Update()
    {
        // Press and release both empty the list and push a zero-length line, so the previous drag
        // vanishes at once.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            linePoints.Clear();
            lineCount = 0;
            UpdateLine();
        }

        if (!Input.GetMouseButton(0))
        {
            if (lineCount > 0 || linePoints.Count > 0)
            {
                return;
            }
        }

        Vector3 mousePos = Input.mousePosition;
        // ScreenToWorldPoint reads z as the distance in front of the camera, so every point lies
        // at nearClipPlane + zDistance from it.
        mousePos.z = thisCamera.nearClipPlane + zDistance;
        Vector3 currentMousePosition = thisCamera.ScreenToWorldPoint(mousePos);
        float dist = Vector3.Distance(lastPos, currentMousePosition);
        lastPos = currentMousePosition;

        if (linePoints == null)
        {
            linePoints = new List<Vector3>();
        }

        linePoints.Add(currentMousePosition);

        UpdateLine();
    }

    void UpdateLine()
    {

        lineRenderer.startWidth = startWidth;
        lineRenderer.endWidth = endWidth;
        lineRenderer.positionCount = linePoints.Count;

        // Only points added since the last call are written, starting at lineCount, which holds
        // the count from the previous call.
        for (int i = lineCount; i < linePoints.Count; i++)
        {
            lineRenderer.SetPosition(i, linePoints[i]);
        }

        // Storing the count here is what lets the next call skip the points already written.
        lineCount = linePoints.Count;
    }
}
