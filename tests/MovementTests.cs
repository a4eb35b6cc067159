/*
 * Checks MovementControllor and the Player and PlayerAvatar components against boxes built with
 * BoxCollider2D in a cleared scene. controller sets a controller up with wide world bounds, a
 * start position and bouncing at the bounds. The tests then step it in fixed 0.02 s updates, or
 * run whole scene frames. Clip moves read JSON animation files that clip writes under Resources
 * just before the call. near compares positions and speeds within 0.01.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MovementTests
{
    /// <summary>
    /// The box's collider is what the controller finds as floor, wall, ledge or ceiling.
    /// </summary>
    static void box(Vector3 center, Vector2 size)
    {
        GameObject go = new GameObject("Box");
        go.transform.position = center;
        go.AddComponent<BoxCollider2D>().size = size;
    }

    // A floor with its top at y 1 and a wall whose left face is at x 2.5.
    static void floorAndWall()
    {
        SceneRunner.clear();
        // 40 wide and 1 high around y 0.5, spanning y 0 to 1.
        box(new Vector3(0, 0.5f), new Vector2(40, 1));
        // 1 wide and 10 high around (3,5), spanning x 2.5 to 3.5 and y 0 to 10.
        box(new Vector3(3, 5), new Vector2(1, 10));
    }

    // Set up as Player.Start does.
    static MovementControllor controller(Vector3 position)
    {
        MovementControllor m = new MovementControllor();
        Bounds world = new Bounds();
        // Flat in z, spanning x from -100000 to 100000 and y from 0 to 10000.
        world.SetMinMax(new Vector3(-100000, 0, 0), new Vector3(100000, 10000, 0));
        m.setWorldBounds(world);
        m.setPosition(position);
        m.setCheckBoundsReflect(true);
        return m;
    }

    static void near(Vector3 expected, Vector3 actual)
    {
        // Compares the length of the difference rather than each axis, and names both vectors on
        // failure.
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
    }

    static void updates(MovementControllor m, int count)
    {
        for (int i = 0; i < count; i++)
        {
            m.update(0.02f);
        }
    }

    // moveRefCertainAnimation loads its clip from Resources, so the clip is written there.
    static string clip(string name, string keys)
    {
        // The file sits under Resources next to the test binaries. The returned name is relative
        // to Resources and has no extension.
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "MovementTests");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, name + ".anim"), "{ \"keys\": [" + keys + "] }");
        return "MovementTests/" + name;
    }

    // From where it starts: up 2 at half time, and 2 across and 0.5 up at the end (1 s).
    static string hop()
    {
        return clip("Hop", "{\"time\":0,\"position\":[0,0,0]},{\"time\":0.5,\"position\":[1,2,0]},{\"time\":1,\"position\":[2,0.5,0]}");
    }

    static Sprite[] sprites(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
    }

    [Fact]
    public void PlayerFallsBouncesJumpsAndAWallStopsIt()
    {
        floorAndWall();
        GameObject body = new GameObject("Body");
        body.transform.position = new Vector3(0, 10, 0);
        body.AddComponent<Player>();
        // low holds the lowest y so far, and rise the largest climb above it, which is the bounce
        // height.
        float low = 10, rise = 0;
        for (int i = 0; i < 150; i++)
        {
            SceneRunner.runFrame();
            low = Math.Min(low, body.transform.position.y);
            rise = Math.Max(rise, body.transform.position.y - low);
        }
        // Lands at about 13.4; 0.4 of that is over the minimum 5: it bounces about 1.4 up once.
        Assert.InRange(rise, 1.3f, 1.6f);
        // At rest on the floor's top at y 1.
        near(new Vector3(0, 1), body.transform.position);

        // The queued click presses Player's Jump Test button on a coming frame.
        GUI.queueClick("Jump Test");
        SceneRunner.runFrames(20);
        Assert.True(body.transform.position.x > 0.5f && body.transform.position.y > 1.5f);
        SceneRunner.runFrames(60);
        // The first jump ends at x 2.14, short of the wall face at 2.5. The second is stopped by
        // that face.
        near(new Vector3(2.14f, 1), body.transform.position);
        GUI.queueClick("Jump Test");
        SceneRunner.runFrames(80);
        near(new Vector3(2.5f, 1), body.transform.position);
    }

    [Fact]
    public void AvatarShowsIdleFramesEveryFiveStepsAndSwitchesFromButtons()
    {
        SceneRunner.clear();
        GameObject go = new GameObject("Avatar");
        PlayerAvatar avatar = go.AddComponent<PlayerAvatar>();
        avatar.BodySpriteRender = go.AddComponent<SpriteRenderer>();
        avatar.IdleSprite = sprites("idle", 3);
        avatar.RunSprite = sprites("run", 2);
        avatar.FireSprite = sprites("fire", 2);
        avatar.BloodSprite = sprites("blood", 1);
        List<string> shown = new List<string>();
        for (int i = 0; i < 20; i++)
        {
            SceneRunner.runFrame();
            shown.Add(avatar.BodySpriteRender.sprite?.name);
        }
        // Nothing shows through frame 3. From frame 4 the idle frame changes every 5 frames: 1,
        // then 2, then back to 0 after the last of three sprites, then 1.
        Assert.Equal(new[] { null, "idle1", "idle2", "idle0", "idle1" }, new[] { shown[3], shown[4], shown[9], shown[14], shown[19] });

        foreach (string name in new[] { "run", "fire", "blood" })
        {
            GUI.queueClick("play " + name);
            // Two frames after a button click, the first sprite of that set shows.
            SceneRunner.runFrames(2);
            Assert.Equal(name + "0", avatar.BodySpriteRender.sprite.name);
        }
    }

    [Fact]
    public void FloorAndWallBouncesScaleByTheRatesAndStopUnderTheMinimums()
    {
        floorAndWall();
        // After one step: landing at 20.2 bounces at 0.4 of it, at 10.2 stops (minimum 5);
        // hitting the wall at 19.8 bounces at 0.2 of it, at 9.8 stops (minimum 3).
        var cases = new[]
        {
            (new Vector3(0, 1), new Vector3(0, -20), new Vector3(0, 8.08f)),
            (new Vector3(0, 1), new Vector3(0, -10), Vector3.zero),
            (new Vector3(2.5f, 1), new Vector3(20, 0), new Vector3(-3.96f, 0)),
            (new Vector3(2.5f, 1), new Vector3(10, 0), Vector3.zero),
        };
        foreach (var (at, speed, after) in cases)
        {
            MovementControllor m = controller(at);
            m.setSpeed(speed);
            m.update(0.02f);
            // Worked: 0.4 × 20.2 gives 8.08 up, and 0.2 × 19.8 gives 3.96 back to the left.
            near(after, m.getSpeed());
            // Moving left is moving too.
            Assert.Equal(after == Vector3.zero, m.isStatic());
        }
    }

    [Fact]
    public void WallsFloorsAndCeilingsComeFromTheScenesColliders()
    {
        floorAndWall();
        box(new Vector3(1, 3), new Vector2(2, 1));  // a ledge over x 0..2, y 2.5..3.5
        // position -> (floor, ceiling, right limit)
        var cases = new[]
        {
            (new Vector3(-3, 1.5f), (1f, 11.5f, 2.5f)),
            (new Vector3(-3, 3), (1f, 13f, 0f)),      // the ledge's side is the nearer wall
            (new Vector3(1, 4), (3.5f, 14f, 2.5f)),   // standing on the ledge
            (new Vector3(1, 2), (0f, 2.5f, 2.5f)),    // under the ledge
        };
        foreach (var (at, limits) in cases)
        {
            MovementControllor m = controller(at);
            // One update lets the controller read the colliders around it into its world bounds.
            m.update(0.02f);
            Bounds b = m.getWorldBounds();
            // With nothing overhead the ceiling comes out 10 above the position (1.5 gives 11.5, 3
            // gives 13, 4 gives 14). Under the ledge it is the ledge's bottom, 2.5.
            Assert.Equal(limits, (b.min.y, b.max.y, b.max.x));
        }
    }

    [Fact]
    public void AnimationMoveFollowsTheClipThenHandsBackToGravityOrEndsOnABounce()
    {
        floorAndWall();
        MovementControllor m = controller(new Vector3(-3, 1));
        m.moveRefCertainAnimation(hop());
        // 25 steps of 0.02 s reach 0.5 s into the clip. Its offset (1,2) from the start (-3,1)
        // gives (-2,3), and one Animation object exists while it plays.
        updates(m, 25);
        near(new Vector3(-2, 3), m.getPosition());
        Assert.Single(GameObject.FindObjectsOfType<Animation>());
        updates(m, 25);
        near(new Vector3(-1, 1.5f), m.getPosition());
        // At 1 s the clip's offset (2,0.5) gives (-1,1.5). The speed kept is that of the last
        // segment: 1 across and -1.5 up over 0.5 s, which is (2,-3).
        near(new Vector3(2, -3), m.getSpeed());
        // The next frame removes the Animation object. The following step adds gravity, taking -3
        // to -3.2 in 0.02 s.
        SceneRunner.runFrame();
        Assert.Empty(GameObject.FindObjectsOfType<Animation>());
        m.update(0.02f);
        Assert.Equal(-3.2f, m.getSpeed().y, 3);

        // Diving into the floor at 30 bounces, which ends the move.
        m = controller(new Vector3(-3, 2));
        // Dive moves 3 down in 0.1 s, a speed of -30, so from y 2 the floor at 1 is hit within two
        // steps.
        m.moveRefCertainAnimation(clip("Dive", "{\"time\":0,\"position\":[0,0,0]},{\"time\":0.1,\"position\":[0,-3,0]},{\"time\":1,\"position\":[0,-3,0]}"));
        updates(m, 2);
        // 0.4 of 30 leaves 12 up.
        Assert.Equal(12f, m.getSpeed().y, 2);
        m.update(0.02f);
        // After the bounce the controller moves up off the floor instead of following the clip
        // down.
        Assert.True(m.getPosition().y > 1);
    }

    [Fact]
    public void ASecondClipMoveOnTheSameControllerFollowsItsOwnOffsets()
    {
        floorAndWall();
        MovementControllor m = controller(new Vector3(-3, 1));
        m.moveRefCertainAnimation(hop());
        updates(m, 50);
        // As in the previous test, this frame removes the first clip's Animation object before the
        // second starts.
        SceneRunner.runFrame();
        m.moveRefCertainAnimation(clip("Shove", "{\"time\":0,\"position\":[0,0,0]},{\"time\":1,\"position\":[-1,0,0]}"));
        m.update(0.02f);
        near(new Vector3(-1, 0), m.getSpeed());
        // Shove's offsets start from where the controller stands, (-1,1.5). Moving 1 left over 1 s
        // is a speed of -1, so one 0.02 s step puts x at -1.02.
        near(new Vector3(-1.02f, 1.5f), m.getPosition());
    }
}
