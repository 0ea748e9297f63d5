using UnityEngine;
using Xunit;

// The stand-in's scene is one for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds its objects in an empty scene, as a scene file would hold them.</summary>
public abstract class SceneTest
{
    protected SceneTest() => PlayerLoop.Clear();

    protected static GameObject Make(string tag = "Untagged", float x = 0, float y = 0, GameObject parent = null)
    {
        var gameObject = new GameObject { tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    protected static GameObject MakePlayer(float x = 0, float y = 0)
    {
        GameObject player = Make("Player", x, y);
        player.AddComponent<Collider>();
        return player;
    }

    protected static void Frames(int count, float deltaTime = 0.25f)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.RunFrame(deltaTime);
    }

    protected static void Trigger(string message, GameObject target, GameObject other) =>
        target.SendMessage(message, other.GetComponent<Collider>());
}
