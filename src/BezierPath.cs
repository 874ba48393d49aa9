using System.Collections.Generic;
using UnityEngine;

/*
 * This class contains all the Bezier Curves through which the player follows a path & the level gets designed.
 */
public class BezierPath : MonoBehaviour
{
    [HideInInspector]
    public List<PathPoint> PathPoints = new List<PathPoint>();
    private List<PathPoint> PathPointsExtended = new List<PathPoint>();

    public Color Color = Color.cyan;          //Color of the gizmos
    public Color LineColor = Color.magenta;   //Color of the 'wireframe' line
    public bool ShowLineHandles;
    public int LineSegmentsPerCurve = 20;   //How many straight lines together form one curve
    /// <summary>
    /// Point count from the last UpdateBezierCurves. BetterPathPlayerController uses it as the
    /// length at which t wraps.
    /// </summary>
    public int numPoints;

    void Start()
    {
        UpdateBezierCurves();
    }
    /// <summary>
    /// Rebuilding on every gizmo draw keeps the curves in step with points moved in the editor.
    /// </summary>
    void OnDrawGizmos()
    {
        UpdateBezierCurves();
    }

    private void Rebuild()
    {
        // Loops over a copy because the body appends to PathPoints, and changing a list while
        // enumerating it throws.
        foreach (PathPoint pp in new List<PathPoint>(PathPoints))//DO NOT REMOVE NEW.
        {
            PathPoint a = pp.gameObject.AddComponent<PathPoint>();

            a.Point = pp.Point;
            a.Tangent = pp.Tangent;
            a.Handle = pp.Handle;

            // The destroyed component leaves PathPoints, and its copy joins the end, so the
            // order stays.
            PathPoints.Remove(pp);
            DestroyImmediate(pp);

            PathPoints.Add(a);
        }
    }

    /// <summary>
    /// Stops at the first missing curve, because Rebuild replaces every point at once.
    /// </summary>
    private void CheckPathPointsForNulls()
    {
        foreach (PathPoint p in PathPoints)
        {
            if (p.BezierCurve == null)
            {
                Debug.LogWarning("A BezierCurve was about to throw a NullReferenceException! Did you duplicate a duplicate? That is not always working correctly. I'w working on it..");
                Rebuild();
                return;
            }
        }
    }


    //Update all BezierCurves in this BezierPath
    private void UpdateBezierCurves()
    {
        //Clear up empty indices (in case you removed a node.)
        foreach (PathPoint pp in new List<PathPoint>(PathPoints))
        {
            // Unity's overloaded == reports destroyed components as null, so deleted nodes are
            // caught here, before Rebuild could touch them.
            if (pp == null)
            {
                PathPoints.Remove(pp);
            }
        }
        CheckPathPointsForNulls();

        //Display action when last node is gone
        if (PathPoints.Count <= 0)
        {
            Debug.LogWarning("You cannot have an empty BezierPath. Remove the top node if you wanted to destroy it, or undo your deletion.");
            return;
        }
        numPoints = PathPoints.Count;

        Vector3 h2;

        // The modulo closes the loop, so the last curve ends at PathPoints[0]. With 4 points, i =
        // 3 ends at point 0.
        for (int i = 0; i < numPoints; i++)
        {
            //To calculate h2, take the next point in the series, g to it's h1 handle.
            //gh2 = 'gp2+' + 'gp2-h1' where 'g' is the next point, gp2+ its new position, and gp2-h1 its h1 handle.
            h2 = PathPoints[(i + 1) % numPoints].Point - PathPoints[(i + 1) % numPoints].Handle;
            // Point and Tangent are read as PathPoint last stored them. That happens only in its
            // OnDrawGizmos.
            PathPoints[i].BezierCurve.Update(PathPoints[i].Point, PathPoints[i].Tangent, h2, PathPoints[(i + 1) % numPoints].Point);
        }
    }

    // Return the "position" value on the Bezier curve at point t, for a given BezierCurve. The next point is p2 of the current curve. (t has to be between 0 and 1)
    //I found this formula on the internet https://en.wikipedia.org/wiki/Bezier_curve .
    public Vector3 CalculateBezierPoint(float t, BezierCurve bc)
    {
        Vector3 p1 = bc.p1;
        Vector3 p2 = bc.p2;
        Vector3 h1 = bc.h1;
        Vector3 h2 = bc.h2;

        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        float uuu = uu * u;
        float ttt = tt * t;

        Vector3 p = uuu * p1;
        p += 3 * uu * t * h1;
        p += 3 * u * tt * h2;
        p += ttt * p2;

        return p;
    }
    //Returns the *tangent* of a bezier curve at a certain value t
    //Passing this form t=p1 to t=p2.
    public Vector3 CalculateBezierDerivative(float t, BezierCurve bc)
    {
        Vector3 p1 = bc.p1;
        Vector3 p2 = bc.p2;
        Vector3 h1 = bc.h1;
        Vector3 h2 = bc.h2;

        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;

        Vector3 p = 3 * uu * (h1 - p1);
        p += 6 * u * t * (h2 - h1);
        p += 3 * tt * (p2 - h2);

        return p;
    }

    //Returns a Vector3 position on a courbe, given t [0-[
    //t is an int that represents the indexPoint on a PathPoints List.
    public Vector3 GetPositionOnPath(float t)
    {

        // t is clamped, not wrapped. With 5 points, t = 7 becomes 4, which is the start of the
        // last curve.
        t = Mathf.Clamp(t, 0, PathPoints.Count - 1);
        // The whole part selects the curve and the fractional part is the local t. For t = 2.25,
        // curve 2 is evaluated at 0.25.
        int i = (int)t;

        //get current curve from the index.
        BezierCurve bc = PathPoints[i].BezierCurve;

        return CalculateBezierPoint(t-i,bc);
    }

    public Vector3 [] GetPositionAndVelocityOnPath(float t) {
        // This check only logs. Callers must keep t in [0, Count) themselves, as
        // BetterPathPlayerController.Move does.
        if (t<0 || t>= PathPoints.Count) {
            Debug.LogError("DS: t out of range in call to GetPositionAndTangentOnPath, t= " + t);
        }
        int i = (int)t;
        //get current curve from the index.
        BezierCurve bc = PathPoints[i].BezierCurve;

        // Element 0 is the position and element 1 is the derivative.
        return new Vector3[] { CalculateBezierPoint(t-i,bc), CalculateBezierDerivative(t-i,bc) };
    }
       

    //Debug commands (right click component/wrench icon)

    //Updates all beziercurves of a path defined in only BezierPath class.
    [ContextMenu("Update Bezier Curves")]
    private void UpdateBezierCurvesFromMenu()
    {
        UpdateBezierCurves();
    }
    //Prints the order of points on a BezierPath
    [ContextMenu("Print PathPointOrder")]
    private void PrintPathPointOrder()
    {
        foreach (PathPoint pp in PathPoints)
        {
            Debug.Log(pp.transform.name + " " + pp.BezierCurve);
        }
    }

}
