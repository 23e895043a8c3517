using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and builds its objects with the example's scene code.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest() => Engine.Reset();

    public void Dispose() => Engine.Reset();

    protected static Scenes.Core Level(float playerX = 0, Action<Scenes.Core> more = null)
    {
        Scenes.Core core = null;
        Engine.Load(() =>
        {
            core = Scenes.Base(playerX);
            more?.Invoke(core);
        });
        return core;
    }

    protected static GameObject[] Named(string name) => Engine.SceneObjects.Where(g => g.name == name).ToArray();

    protected static Vector3 At(Component c) => c.transform.position;

    // A player bullet (or another layer's body) placed where it touches what is there.
    protected static GameObject Shot(Vector3 at, int layer = 13)
    {
        var shot = Scenes.Make("Shot", at.x, at.y, at.z, layer: layer);
        Scenes.Box(shot, 0.3f, 0.3f, 0.3f);
        Scenes.Body(shot, false);
        return shot;
    }
}
