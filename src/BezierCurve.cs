using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Cubic Bezier segment running from p1 to p2, shaped by h1 and h2. It is a class, so BezierPath
/// can rewrite the curve each PathPoint holds in place.
/// </summary>
public class BezierCurve
{
    public Vector3 p1;          // P1, start point
    public Vector3 h1;          // H1, control point 1
    public Vector3 p2;          // P2, end point
    public Vector3 h2;          // H2, control point 2

    // Constructor: create a BezierCurve with given Vector3s
    public BezierCurve(Vector3 p1, Vector3 h1, Vector3 h2, Vector3 p2)
    {
        // Parameters come in travel order p1, h1, h2, p2, which differs from the field order.
        this.p1 = p1;
        this.h1 = h1;
        this.h2 = h2;
        this.p2 = p2;
    }

    // Updates the points & handles of a curve.
    public void Update(Vector3 p1, Vector3 h1, Vector3 h2, Vector3 p2)
    {
        // Changes this instance in place, so anything holding a reference to it sees the new
        // points.
        this.p1 = p1;
        this.h1 = h1;
        this.h2 = h2;
        this.p2 = p2;
    }

    // Print the values of the curve.
    override
    public string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("BezierCurve contents:");
        sb.Append(Environment.NewLine);
        sb.Append("P1 " + p1);
        sb.Append(Environment.NewLine);
        sb.Append("H1 " + h1);
        sb.Append(Environment.NewLine);
        sb.Append("H2 " + h2);
        sb.Append(Environment.NewLine);
        sb.Append("P2 " + p2);
        return sb.ToString();
    }
}
