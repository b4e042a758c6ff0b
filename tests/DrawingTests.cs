using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DrawingTests : EngineTest
{
    public DrawingTests()
    {
        // Half of this height, 8, equals the orthographic size set below, which gives one world
        // unit per pixel.
        Screen.width = 16;
        Screen.height = 16;
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 8f;
    }

    /// <summary>
    /// Holds the left button over each world point for a frame; on this screen and camera a world
    /// point is its pixel less 8.
    /// </summary>
    static void Hold(params Vector3[] points)
    {
        // The key stays down across every point, so all of them fall into one stroke until Release
        // lifts it.
        Input.SetKey(KeyCode.Mouse0, true);
        foreach (Vector3 point in points)
        {
            Input.mousePosition = point + new Vector3(8f, 8f, 0f);
            // Each point gets exactly one frame of Step seconds, so the drawer sees each position
            // once.
            Player.Frame(Step);
        }
    }

    static void Release()
    {
        Input.SetKey(KeyCode.Mouse0, false);
        // The frame with the button up is the one that turns a held line into a falling body.
        Player.Frame(Step);
    }

    [Theory]
    [InlineData(typeof(DrawLineAndCollider))]
    [InlineData(typeof(Draw))]
    [InlineData(typeof(Level8Draw))]
    public void A_stroke_becomes_a_line_body_with_a_box_a_segment_that_falls_on_release(Type drawer)
    {
        new GameObject("Drawing").AddComponent(drawer);
        // Five points make four segments. The repeated last pair yields a fourth box of length 0.
        Vector3[] points = { new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 0f), new Vector3(0f, 2f, 0f), new Vector3(0f, 3f, 0f), new Vector3(0f, 3f, 0f) };

        Hold(points);
        // The first stroke is named Obj0 and the next one Obj1, as the end of this test checks.
        GameObject stroke = GameObject.Find("Obj0");
        LineRenderer line = stroke.GetComponent<LineRenderer>();
        Rigidbody2D body = stroke.GetComponent<Rigidbody2D>();
        Assert.True(body.isKinematic);
        Assert.True(line.useWorldSpace);
        Assert.Equal(Color.black, line.startColor);
        Assert.Equal(0.2f, line.startWidth);
        // While the button is held, the line stores every point in world space, the repeated one
        // included.
        Assert.Equal(points, Enumerable.Range(0, line.positionCount).Select(line.GetPosition));

        Release();
        Assert.False(body.isKinematic);
        Assert.False(line.useWorldSpace);
        Assert.Equal(Color.green, line.endColor);
        // DrawLineAndCollider keeps a mass of 1. The other two drawers give Step per point: 5 ×
        // 1/16 = 0.3125.
        Assert.Equal(drawer == typeof(DrawLineAndCollider) ? 1f : points.Length * Step, body.mass);
        BoxCollider2D[] boxes = Enumerable.Range(0, stroke.transform.childCount).Select(i => stroke.transform.GetChild(i).GetComponent<BoxCollider2D>()).ToArray();
        Assert.Equal(4, boxes.Length);
        // Each box sits at its segment's midpoint. For (0,0)→(1,1) that is (0.5,0.5), with length
        // √2 and angle 45°. For (1,1)→(0,2) the direction (−1,1) is checked as −45°, the same axis
        // as 135°. For (0,2)→(0,3) it is (0,2.5), with length 1 and angle 90°.
        Vector3[] centres = { new Vector3(0.5f, 0.5f, 0f), new Vector3(0.5f, 1.5f, 0f), new Vector3(0f, 2.5f, 0f), new Vector3(0f, 3f, 0f) };
        float[] lengths = { MathF.Sqrt(2f), MathF.Sqrt(2f), 1f, 0f };
        float[] angles = { 45f, -45f, 90f };
        for (int i = 0; i < boxes.Length; i++)
        {
            AssertNear(centres[i], boxes[i].transform.position);
            Assert.Equal(lengths[i], boxes[i].size.x, 4);
            Assert.Equal(0.2f, boxes[i].size.y);
            // Only the zero-length box is left inactive, and its angle is not checked because it
            // has no direction.
            Assert.Equal(i < 3, boxes[i].gameObject.activeSelf);
            if (i < 3)
            {
                Vector3 axis = boxes[i].transform.rotation * new Vector3(1f, 0f, 0f);
                Assert.Equal(angles[i], MathF.Atan2(axis.y, axis.x) * Mathf.Rad2Deg, 2);
            }
        }

        // A one-point stroke still makes a new object, so the name counter moves on to Obj1.
        Hold(points[0]);
        Release();
        Assert.NotNull(GameObject.Find("Obj1"));
    }

    [Theory]
    [InlineData(typeof(DrawLineAndCollider))]
    [InlineData(typeof(Draw))]
    [InlineData(typeof(Level8Draw))]
    public void A_press_made_while_paused_draws_nothing_and_leaves_the_next_stroke_whole(Type drawer)
    {
        new GameObject("Drawing").AddComponent(drawer);
        // The flag sits on the manager that the main menu scene built in the base constructor.
        GameManagers.instance.isGamePause = true;

        // The press starts while paused and the button stays down after pause lifts. Still, no
        // Obj0 exists after release, so the whole stroke is dropped.
        Hold(new Vector3(0f, 0f, 0f));
        GameManagers.instance.isGamePause = false;
        Hold(new Vector3(1f, 1f, 0f), new Vector3(2f, 2f, 0f));
        Release();
        Assert.Null(GameObject.Find("Obj0"));

        // The next stroke takes the name Obj0 and gets one box for its two points, so the dropped
        // press left no points behind.
        Hold(new Vector3(0f, 3f, 0f), new Vector3(1f, 3f, 0f));
        Release();
        Assert.Equal(1, GameObject.Find("Obj0").transform.childCount);
    }

    [Fact]
    public void Draw_records_no_point_at_or_below_its_cut_off_where_Level8Draw_records_all()
    {
        GameObject drawing = new GameObject("Drawing");
        drawing.AddComponent<Draw>();
        // A stroke may start below the cut-off.
        Vector3[] dip = { new Vector3(0f, -0.25f, 0f), new Vector3(1f, 0f, 0f), new Vector3(2f, -0.25f, 0f), new Vector3(3f, 0f, 0f) };

        Hold(new Vector3(0f, -1f, 0f));
        Release();
        Assert.Null(GameObject.Find("Obj0"));
        Hold(dip);
        Release();
        // Only the two points at y = 0 are recorded, giving one segment and one box.
        Assert.Equal(1, GameObject.Find("Obj0").transform.childCount);

        // Both objects are removed so that Level8Draw's first stroke is again named Obj0.
        UnityEngine.Object.Destroy(drawing);
        UnityEngine.Object.Destroy(GameObject.Find("Obj0"));
        new GameObject("Drawing").AddComponent<Level8Draw>();
        Hold(dip);
        Release();
        // Level8Draw keeps all four points of dip, so there are three boxes.
        Assert.Equal(3, GameObject.Find("Obj0").transform.childCount);
    }
}
