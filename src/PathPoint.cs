using UnityEngine;

/*
 * This class contains the handle and anchor points, it's BezierCurve & specific formulas.  
 */
[ExecuteInEditMode]
public class PathPoint : MonoBehaviour
{
    /// <summary>
    /// Awake replaces this with a fresh curve, and BezierPath overwrites its points on the next
    /// update.
    /// </summary>
    public BezierCurve BezierCurve = new BezierCurve(Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero);

    [HideInInspector]
    public Vector3 Point;       // Anchor Point
    [HideInInspector]
    public Vector3 Tangent;     //Where h1 goes in the BezierCurve

    /// <summary>
    /// Offset from Point. In code, Point + Handle becomes this curve's h1 and Point - Handle
    /// becomes the previous curve's h2.
    /// </summary>
    public Vector3 Handle;      // h2 of the previous point, Point+Handle = h2

    private BezierPath path;


    void Awake()
    {
        // The point must be a direct child of an object that has a BezierPath. OnDrawGizmos reads
        // that path's Color.
        path = transform.parent.GetComponent<BezierPath>();

        BezierCurve = new BezierCurve(Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero);
    }
    void OnDrawGizmos()
    {
        // Point and Tangent are refreshed only here, during gizmo drawing.
        Point = transform.position;
        Tangent = Point + Handle;

        Gizmos.matrix = transform.localToWorldMatrix;

        Gizmos.color = path.Color;
        Gizmos.DrawCube(Vector3.zero, new Vector3(.5f, .5f, .5f));
    }

    [ContextMenu("Print Bezier Curves")]
    private void PrintBezierCurves()
    {
        Debug.Log(BezierCurve);
    }
}
