/*
 * Tests smaller scene scripts one at a time. These are the following camera's easing and turning,
 * the ball script's particle burst and the two trigger volumes, Collector and Destroyer. Input
 * reaches them through Input, contacts through SendMessage and time through Player.Frame or
 * Player.Run. The static Press and Swipe helpers each spend frames, so the time they take is part
 * of each check.
 */
using System;
using UnityEngine;
using Xunit;

public class ScenePieceTests : EngineTest
{
    [Fact]
    public void The_camera_follows_its_target_and_turns_on_arrows_and_long_swipes()
    {
        Transform target = new GameObject("Ball").transform;
        target.position = new Vector3(1f, 0f, 0f);
        CameraFollow follow = new GameObject("Camera").AddComponent<CameraFollow>();
        follow.lookAt = target;

        Player.Frame(Step);
        // 7/16 of the way from (0, 0, 0) to the target plus (0, 3, -5).
        AssertNear(new Vector3(0.4375f, 1.3125f, -2.1875f), follow.transform.position);
        // The camera also turns so that its forward axis points at the target.
        AssertNear((target.position - follow.transform.position).normalized, follow.transform.rotation * new Vector3(0f, 0f, 1f));

        // With a frame of 1/4 s the camera closes the whole gap, so it stands at the offset.
        Func<Action, Vector3> offsetAfter = input =>
        {
            input();
            // The input frame moves time by only Step. The two quarter-second frames that follow
            // leave the camera at its new offset.
            Player.Run(0.5f, 0.25f);
            return follow.transform.position - target.position;
        };
        Action left = () => Press(KeyCode.LeftArrow);
        // Each left press turns the offset a quarter turn, from (0,3,−5) to (−5,3,0), and four
        // presses bring it back to where it started.
        AssertNear(new Vector3(-5f, 3f, 0f), offsetAfter(left));
        offsetAfter(left);
        offsetAfter(left);
        AssertNear(new Vector3(0f, 3f, -5f), offsetAfter(left));
        // A right press turns it the other way, to (5,3,0).
        AssertNear(new Vector3(5f, 3f, 0f), offsetAfter(() => Press(KeyCode.RightArrow)));
        // A 250-pixel drag with button 0 turns the offset, a 100-pixel drag leaves it as it was,
        // and a 250-pixel drag the other way with button 1 turns it again.
        AssertNear(new Vector3(0f, 3f, -5f), offsetAfter(() => Swipe(KeyCode.Mouse0, 400f, 150f)));
        AssertNear(new Vector3(0f, 3f, -5f), offsetAfter(() => Swipe(KeyCode.Mouse0, 400f, 300f)));
        AssertNear(new Vector3(5f, 3f, 0f), offsetAfter(() => Swipe(KeyCode.Mouse1, 150f, 400f)));
    }

    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Player.Frame(Step);
        Input.SetKey(key, false);
    }

    static void Swipe(KeyCode button, float fromX, float toX)
    {
        // The pointer starts at fromX for the press frame and moves to toX for the next frame, so
        // the drag spans two frames.
        Input.mousePosition = new Vector3(fromX, 100f, 0f);
        Press(button);
        Input.mousePosition = new Vector3(toX, 100f, 0f);
        Player.Frame(Step);
    }

    [Fact]
    public void A_ball_hitting_makes_a_particle_burst_where_it_is()
    {
        BallScript ballScript = new GameObject("Cup").AddComponent<BallScript>();
        ballScript.particle = new GameObject("Burst");
        GameObject ball = new GameObject("Ball");
        ball.transform.position = new Vector3(2f, 3f, 0f);

        // An untagged ball makes no burst. Tagged "Red Ball", it makes a clone of the particle
        // object at the ball's position.
        ballScript.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ball));
        Assert.Null(GameObject.Find("Burst(Clone)"));
        ball.tag = "Red Ball";
        ballScript.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ball));

        AssertNear(ball.transform.position, GameObject.Find("Burst(Clone)").transform.position);
    }

    [Fact]
    public void The_collector_destroys_whatever_enters()
    {
        GameObject collector = new GameObject("Collector");
        collector.AddComponent<Collector>();
        GameObject cup = new GameObject("Cup");
        cup.tag = "Cup";

        collector.SendMessage("OnTriggerEnter2D", cup.AddComponent<BoxCollider2D>());

        // The cup compares equal to null, as a destroyed object does, right after the message.
        Assert.True(cup == null);
    }

    [Fact]
    public void The_destroyer_removes_an_object_other_than_the_cup_two_seconds_later()
    {
        GameObject destroyer = new GameObject("Destroyer");
        destroyer.AddComponent<Destroyer>();
        GameObject cup = new GameObject("Cup");
        cup.tag = "Cup";
        BoxCollider2D ball = new GameObject("Ball").AddComponent<BoxCollider2D>();
        BoxCollider2D cupCollider = cup.AddComponent<BoxCollider2D>();

        destroyer.SendMessage("OnTriggerEnter2D", ball);
        destroyer.SendMessage("OnTriggerEnter2D", cupCollider);
        // 1.9375 s is 31 frames, so the ball is still there one frame before two seconds and gone
        // on the 32nd.
        Player.Run(1.9375f, Step);
        Assert.True(ball != null);
        Player.Run(Step, Step);

        Assert.True(ball == null);
        // The whole ball object is removed, not only its collider, while the cup's collider is
        // left alone.
        Assert.True(ball.gameObject == null);
        Assert.True(cupCollider != null);
    }
}
