/*
 * Tests for level scenery, moving platforms, pendulums, camera, paths and object pools, each run
 * on a simulated engine. Every test builds objects inside a Level or Engine.Load callback and
 * advances time with Engine.Step. It then checks positions, angles and whether objects are active.
 * Signed and Take turn rotation angles and path enumerators into values that can be compared
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void PlatformsGoToAndFroAndCarryThePlayer()
    {
        // These are assigned inside the setup callback so that the assertions can use them after
        // Level returns.
        GameObject platform = null, lift = null;
        var c = Level(3, core =>
        {
            core.player.transform.position = new Vector3(3, 1.3f, 0);
            // The asserts expect the platform to travel along x between 3 and 8 and the lift to
            // climb along y from 1 towards 4.
            platform = Scenes.Path<FollowPath>("Platform", 3, 1, 8, 1);
            lift = Scenes.Path<FollowPath_Rb>("Lift", 12, 1, 12, 4);
        });
        Engine.Step(0.5f);
        // The player's x offset from the platform is taken after 0.5 s. The later asserts show the
        // offset is kept, which means the platform carries the player both out and back.
        float offset = At(c.player).x - At(platform.transform).x;
        Assert.InRange(At(lift.transform).y, 1.8f, 2.2f);
        Engine.Step(1.5f);
        Assert.InRange(At(platform.transform).x, 6.5f, 7.5f);
        Assert.Equal(At(platform.transform).x + offset, At(c.player).x, 2);
        Assert.Equal(1.25f, At(c.player).y, 2);
        Assert.InRange(At(lift.transform).y, 2.7f, 3.3f);
        Engine.Step(3);
        // At 5 s the platform has turned back and is between x 3 and 4.
        Assert.InRange(At(platform.transform).x, 3, 4);
        Assert.Equal(At(platform.transform).x + offset, At(c.player).x, 2);
    }

    /// <summary>
    /// Maps Euler angles from 0..360 onto -180..180. For example, 340 becomes -20, so a swing to
    /// either side can be checked against ±20.
    /// </summary>
    static float Signed(float degrees) => degrees > 180 ? degrees - 360 : degrees;

    [Fact]
    public void PendulumsSwingBothWaysAndLeaveFadingTraces()
    {
        GameObject pendolo = null, pendulum = null;
        Level(more: _ =>
        {
            Scenes.Traces(3);
            pendolo = Scenes.Pendulum<Pendolo>(0, 8);
            pendulum = Scenes.Pendulum<PendulumNew>(10, 8);
        });
        var angles = new List<float>();
        var others = new List<float>();
        // Samples 30 steps of 0.05 s, which is 1.5 s of swinging.
        for (int i = 0; i < 30; i++)
        {
            Engine.Step(0.05f);
            angles.Add(Signed(pendolo.transform.eulerAngles.z));
            others.Add(Signed(pendulum.transform.eulerAngles.z));
        }
        Assert.True(angles.Max() > 20 && angles.Min() < -20);
        Assert.True(others.Max() > 20 && others.Min() < -20);
        // The pendolo's position does not change while it swings.
        Assert.Equal(new Vector3(0, 8, 3), At(pendolo.transform));
        var traces = Engine.SceneObjects.Where(g => g.GetComponent<_Trace>() != null).ToList();
        Assert.True(traces.Count > 3);
        // Every active trace sits 3 units from the pendolo, checked to one decimal place.
        Assert.All(traces.Where(t => t.activeSelf), t => Assert.Equal(3, Vector3.Distance(At(t.transform), At(pendolo.transform)), 1));
        pendolo.SetActive(false);
        // Once the pendolo is switched off, 0.6 s is enough for every trace to become inactive.
        Engine.Step(0.6f);
        Assert.DoesNotContain(traces, t => t.activeSelf);
    }

    [Fact]
    public void CameraFollowsThePlayerAtItsOffset()
    {
        var c = Level();
        Input.SetAxis("Horizontal", 1);
        Engine.Step(0.5f);
        // The camera ends up exactly at the player's position plus (0, 3, -12.85).
        Assert.Equal(At(c.player) + new Vector3(0, 3, -12.85f), c.camera.transform.position);
    }

    [Fact]
    public void SceneryTurnsDriftsAndFaces()
    {
        GameObject coin = null, moon = null, sign = null;
        var c = Level(more: core =>
        {
            coin = Scenes.Make("Coin");
            coin.AddComponent<CoinController>();
            moon = Scenes.Make("Moon", 0, 30, 50);
            moon.AddComponent<MoonMove>();
            sign = Scenes.Make("Sign", 5, 3);
            Scenes.Add<MyLoockAt>(Scenes.Make("LookAt"), ("Target", core.player.gameObject), ("obj1", new[] { sign }));
        });
        Engine.Step(0.5f);
        // 50° about y after 0.5 s and 0.5 units along x after 0.5 s: the coin turns at 100°/s and
        // the moon drifts at 1 unit/s.
        Assert.Equal(50, coin.transform.eulerAngles.y, 0);
        Assert.Equal(0.5f, At(moon.transform).x, 2);
        // The sign ends up facing the player.
        Assert.Equal((At(c.player) - At(sign.transform)).normalized, sign.transform.forward);
    }

    [Fact]
    public void PathGizmosJoinTheAssignedPoints()
    {
        var path = Scenes.Make("Path").AddComponent<PathDefinition>();
        Transform a = Scenes.Make("A", 1).transform, b = Scenes.Make("B", 2).transform, c = Scenes.Make("C", 3).transform;
        // The null entry is skipped, so the gizmo lines join a–b and b–c only.
        path.Points = new[] { a, null, b, c };
        path.OnDrawGizmos();
        Assert.Equal(new[] { (At(a), At(b)), (At(b), At(c)) }, Gizmos.lines);
    }

    [Fact]
    public void PathOrderHoldsOnePointAndPingPongsThree()
    {
        var path = Scenes.Make("Path").AddComponent<PathDefinition>();
        Transform a = Scenes.Make("A").transform, b = Scenes.Make("B").transform, c = Scenes.Make("C").transform;
        path.Points = new[] { a };
        // A single point repeats forever. Three points ping-pong without repeating the ends: a, b,
        // c, b, a, b.
        Assert.Equal(new[] { a, a, a }, Take(path.GetPathEnumerator(), 3));
        path.Points = new[] { a, b, c };
        Assert.Equal(new[] { a, b, c, b, a, b }, Take(path.GetPathEnumerator(), 6));
    }

    static Transform[] Take(IEnumerator<Transform> points, int count)
    {
        // Stops at count, or earlier if the enumerator ends.
        var taken = new List<Transform>();
        while (taken.Count < count && points.MoveNext()) taken.Add(points.Current);
        return taken.ToArray();
    }

    [Fact]
    public void PoolsHandOutInactiveObjectsAndGrowOnlyWhenAllowed()
    {
        NewObjectPoolerScript right = null;
        LeftNOPS left = null;
        Engine.Load(() =>
        {
            right = Scenes.Add<NewObjectPoolerScript>(Scenes.Make("Right"), ("objInstantiate", Scenes.Make("R")), ("pooledAmount", 2));
            left = Scenes.Add<LeftNOPS>(Scenes.Make("Left"), ("objInstantiate", Scenes.Make("L")), ("pooledAmount", 2));
        });
        Engine.Step(0.02f);
        // The same checks run on both pooler types, through a getter, the pool list and a willGrow
        // setter.
        foreach (var (get, pool, grow) in new (System.Func<GameObject>, List<GameObject>, System.Action<bool>)[]
        {
            (right.GetPooledObject, right.pooledObjects, v => right.willGrow = v),
            (left.GetPooledObject, left.pooledObjects, v => left.willGrow = v),
        })
        {
            GameObject first = get();
            Assert.False(first.activeSelf);
            first.SetActive(true);
            get().SetActive(true);
            // With both pooled members active, the pool grows to 3 and hands out the new object
            // already active.
            GameObject grown = get();
            Assert.Equal(3, pool.Count);
            Assert.True(grown.activeSelf);
            grow(false);
            // With growth off and every member active, the getter returns null.
            Assert.Null(get());
        }
    }

    [Fact]
    public void TracePoolHandsOutTheNextFreeMemberThenCopiesTheFirst()
    {
        Engine.Load(() => Scenes.Traces(3));
        var traces = Engine.SceneObjects.ToList();
        Pendolo._TraceTime = 5;
        for (int i = 1; i <= 3; i++) _Trace._Get(new Vector3(i, 0, 0));
        // Traces 1, 2 and 3 land in members 1, 2 and 0. Handing out starts after the first member
        // and wraps around to it.
        Assert.Equal(new[] { 3f, 1, 2 }, traces.Select(t => At(t.transform).x));
        _Trace._Get(new Vector3(4, 0, 0));
        // With every member busy, a fourth request creates a clone of the first member.
        GameObject copy = Engine.SceneObjects.Except(traces).Single();
        Assert.Equal(4, At(copy.transform).x);
        Assert.Equal(traces[0].name + "(Clone)", copy.name);
    }

    [Fact]
    public void APooledBulletSwitchedOffEarlyGetsAFreshTimer()
    {
        GameObject bullet = null;
        Engine.Load(() => bullet = Scenes.Add<BulletDestroyScript>(Scenes.Make("Bullet"), ("timeDestroy", 1f)).gameObject);
        Engine.Step(0.6f);
        bullet.SetActive(false);
        bullet.SetActive(true);
        // 1.2 s have passed in total, but only 0.6 s since reactivation, so the 1 s timer has not
        // expired.
        Engine.Step(0.6f);
        Assert.True(bullet.activeSelf);
        // 1.1 s after reactivation the timer has run out and the bullet switches itself off.
        Engine.Step(0.5f);
        Assert.False(bullet.activeSelf);
    }
}
