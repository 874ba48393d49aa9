/*
 * Tests BezierPath, which keeps one cubic curve per PathPoint running from that point to the next,
 * with the last curve going back to the first point. A position parameter's whole part picks the
 * curve and its fraction the place along it. The tests check positions and velocities on a square,
 * rebuilding after points move or vanish, the printed curve dump, and a follower walking the path.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PathTests
{
    // a closed path of four points on a square of side 10, run until the gizmos refresh its curves
    static BezierPath Square()
    {
        Host.Clear();
        GameObject go = new GameObject("Square");
        BezierPath path = go.AddComponent<BezierPath>();
        Vector3[] corners = { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) };
        for (int i = 0; i < corners.Length; i++)
        {
            GameObject point = new GameObject("Corner" + i);
            point.transform.parent = go.transform;
            point.transform.position = corners[i];
            // The points are registered in this order, which is the order the curves run.
            path.PathPoints.Add(point.AddComponent<PathPoint>());
        }
        Host.Frame();
        Host.Frame();
        return path;
    }

    [Fact]
    public void CurvesRunThroughThePointsAndFollowMovedPoints()
    {
        BezierPath path = Square();
        // Each curve's handles sit on its ends, making a straight line, so t = 0.5 lands halfway
        // along the first side at (5, 0, 0).
        Assert.Equal(new Vector3(5, 0, 0), path.GetPositionOnPath(0.5f));
        Vector3[] atHalf = path.GetPositionAndVelocityOnPath(1.5f);
        Assert.Equal(new Vector3(10, 0, 5), atHalf[0]);
        // The velocity at the middle of such a curve is 1.5 times its chord: 1.5 × (0, 0, 10) =
        // (0, 0, 15).
        Assert.Equal(new Vector3(0, 0, 15), atHalf[1]);
        path.PathPoints[1].transform.position = new Vector3(20, 0, 0);
        Host.Frame();
        Host.Frame();
        // With corner 1 moved to (20, 0, 0), the first curve's midpoint becomes (10, 0, 0).
        Assert.Equal(new Vector3(10, 0, 0), path.GetPositionOnPath(0.5f));
    }

    [Fact]
    public void LastCurveClosesTheLoopAndPositionsClamp()
    {
        BezierPath path = Square();
        Assert.Equal(new Vector3(0, 0, 0), path.PathPoints[3].BezierCurve.p2);
        Assert.Equal(new Vector3(0, 0, 5), path.GetPositionAndVelocityOnPath(3.5f)[0]);
        // A t past the end reads as point 3, the start of the closing curve, and a negative t as
        // point 0.
        Assert.Equal(new Vector3(0, 0, 10), path.GetPositionOnPath(7));
        Assert.Equal(new Vector3(0, 0, 0), path.GetPositionOnPath(-1));
    }

    [Fact]
    public void PointsWithoutCurvesAreRebuiltAndDeletedPointsSwept()
    {
        BezierPath path = Square();
        PathPoint lost = path.PathPoints[0];
        lost.BezierCurve = null;
        Host.Frame();
        // The point with no curve is destroyed and replaced, so the count and the first curve's
        // midpoint stay the same.
        Assert.True(lost == null);
        Assert.Equal(4, path.numPoints);
        Assert.Equal(new Vector3(5, 0, 0), path.GetPositionOnPath(0.5f));
        UnityEngine.Object.DestroyImmediate(path.PathPoints[2]);
        Host.Frame();
        // A destroyed point is dropped; old corner 3 moves up to index 2 and its curve still
        // starts at (0, 0, 10).
        Assert.Equal(3, path.numPoints);
        Assert.Equal(new Vector3(0, 0, 10), path.PathPoints[2].BezierCurve.p1);
        // a deleted point whose curve reads null is swept, not rebuilt
        PathPoint gone = path.PathPoints[0];
        gone.BezierCurve = null;
        UnityEngine.Object.DestroyImmediate(gone);
        Host.Frame();
        Assert.Equal(2, path.numPoints);
    }

    [Fact]
    public void ContextMenuCommandsPrintTheCurvesInOrder()
    {
        BezierPath path = Square();
        StringWriter printed = new StringWriter();
        TextWriter before = Console.Error;
        // The commands print to standard error, which is captured here and restored once they have
        // run.
        Console.SetError(printed);
        foreach (Component target in new Component[] { path, path.PathPoints[1] })
        {
            // Every non-public instance method that carries ContextMenu is run, first on the path
            // and then on point 1.
            foreach (MethodInfo command in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (command.GetCustomAttribute<ContextMenuAttribute>() != null)
                {
                    command.Invoke(target, null);
                }
            }
        }
        Console.SetError(before);
        Assert.Matches("Corner0 BezierCurve contents:\\s+P1 \\(0.00, 0.00, 0.00\\)[\\s\\S]*Corner3 [\\s\\S]*P2 \\(0.00, 0.00, 0.00\\)", printed.ToString());
        // Point 1's own dump comes last, with its handles on its ends.
        Assert.EndsWith("BezierCurve contents:\nP1 (10.00, 0.00, 0.00)\nH1 (10.00, 0.00, 0.00)\nH2 (10.00, 0.00, 10.00)\nP2 (10.00, 0.00, 10.00)\n", printed.ToString());
    }

    [Fact]
    public void FollowerMovesAlongThePathFacingItsWayAndStopsAtTheEnd()
    {
        BezierPath path = Square();
        GameObject go = new GameObject("Follower");
        BetterPathController follower = go.AddComponent<BetterPathController>();
        follower.path = path;
        follower.speed = 2;
        // At speed 2 the parameter grows 1/30 a frame, so 45 frames give t = 1.5, halfway along
        // the second side heading +z with an identity rotation.
        for (int i = 0; i < 45; i++)
        {
            Host.Frame();
        }
        Assert.Equal(path.GetPositionOnPath(1.5f).x, go.transform.position.x, 3);
        Assert.Equal(0, go.transform.rotation.y, 3);
        Assert.Equal(1, go.transform.rotation.w, 3);
        // 120 more frames run past the end; the follower stops at point 3, turned a quarter turn
        // to face −x.
        for (int i = 0; i < 120; i++)
        {
            Host.Frame();
        }
        Assert.Equal(new Vector3(0, 0, 10), go.transform.position);
        Assert.Equal(-0.707f, go.transform.rotation.y, 3);
    }
}
