/*
 * Builds a level around a BackgroundGenerator on a camera, with a 20-wide background row,
 * prototypes under an inactive root and a final scene far off at 500, then scrolls the camera
 * right frame by frame. The tests check where rows, transition copies, enemies and the final scene
 * end up, and how many transitions are placed for various level sizes and list lengths.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Gives the sorted x of the active objects with a tag; prototypes under the inactive root are
    /// left out.
    /// </summary>
    static float[] Xs(string tag) =>
        GameObject.FindGameObjectsWithTag(tag).Select(o => o.transform.position.x).OrderBy(x => x).ToArray();

    (GameObject camera, BackgroundGenerator generator, GameObject finalScene) BuildLevel(int transitions, int secondaryTransitions)
    {
        GameObject prefabs = Make();
        prefabs.SetActive(false);
        GameObject background = Make("Background");
        background.AddComponent<SpriteRenderer>().size = new Vector2(20, 1);
        GameObject finalScene = Make("Final", 500);
        Make(parent: finalScene).AddComponent<SpriteRenderer>().size = new Vector2(30, 1);
        GameObject enemy = Make("Enemy", parent: prefabs);
        GameObject camera = Make();
        var generator = camera.AddComponent<BackgroundGenerator>();
        generator.characterCamera = camera.AddComponent<Camera>();
        generator.initialBackgroundObjects = new List<GameObject> { background };
        generator.enemies = new List<GameObject> { enemy };
        generator.playerZ = -2;
        generator.finalScene = finalScene;
        generator.levelSize = 4;
        generator.primaryBackgroundTransitions = Enumerable.Range(0, transitions).Select(i => Make("Primary" + i, 0, 3, prefabs)).ToList();
        generator.secondaryBackgroundTransitions = Enumerable.Range(0, secondaryTransitions).Select(i => Make("Secondary" + i, 0, -3, prefabs)).ToList();
        return (camera, generator, finalScene);
    }

    static void ScrollToEnd(GameObject camera)
    {
        // Runs thirty frames with the camera at x 0, 3, and so on up to 87.
        for (float x = 0; x < 90; x += 3)
        {
            camera.transform.position = new Vector3(x, 0, -10);
            Frames(1);
        }
    }

    [Fact]
    public void RowsTransitionsEnemiesAndFinalSceneFollowTheCamera()
    {
        var (camera, _, finalScene) = BuildLevel(2, 2);
        ScrollToEnd(camera);

        // Expects four rows 20 apart and transitions at 20, 40 and 60, with enemies at distinct x
        // among those three points and z matching playerZ of -2; the final scene must move from
        // 500 to 75.
        Assert.Equal(new float[] { 0, 20, 40, 60 }, Xs("Background"));
        Assert.Equal(new float[] { 20 }, Xs("Primary0"));
        Assert.Equal(new float[] { 40, 60 }, Xs("Primary1"));
        Assert.Equal(new float[] { 20 }, Xs("Secondary0"));
        Assert.Equal(new float[] { 40, 60 }, Xs("Secondary1"));
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(enemies.Length, enemies.Select(e => e.transform.position.x).Distinct().Count());
        Assert.All(enemies, e => Assert.Contains(e.transform.position, new[] { 20, 40, 60 }.Select(x => new Vector3(x, 0, -2))));
        Assert.Equal(75, finalScene.transform.position.x);
    }

    /// <summary>
    /// For example, five rows with two transitions of each kind place 4 of each, while two
    /// primaries against one secondary, or empty lists, place none, and six of each in four rows
    /// place only 3.
    /// </summary>
    [Theory]
    [InlineData(4, 2, 1, 0)]
    [InlineData(5, 2, 2, 4)]
    [InlineData(4, 0, 0, 0)]
    [InlineData(4, 6, 6, 3)]
    public void EveryRowIsBuiltAndTransitionsOnlyFromEqualNonEmptyLists(int levelSize, int transitions, int secondaryTransitions, int placed)
    {
        var (camera, generator, _) = BuildLevel(transitions, secondaryTransitions);
        generator.levelSize = levelSize;
        ScrollToEnd(camera);

        Assert.Equal(Enumerable.Range(0, levelSize).Select(i => i * 20f), Xs("Background"));
        Assert.Equal(placed, Enumerable.Range(0, transitions).Sum(i => Xs("Primary" + i).Length));
        Assert.Equal(placed, Enumerable.Range(0, secondaryTransitions).Sum(i => Xs("Secondary" + i).Length));
    }
}
