using UnityEngine;
using Xunit;

// The stand-in's scene and clock are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, as a level loads, and builds its objects as the scene would.
/// </summary>
public abstract class Scene
{
    protected Scene()
    {
        PlayerLoop.Clear();
        GameData.isStop = false;
        GameData.isGameOver = false;
    }
}
