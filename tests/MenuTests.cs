/*
 * Checks menu components against objects built in an empty scene: ChangeColor's per-channel
 * setters and its click on a Renderer or a Light, ActiveStateToggler flipping an object's own
 * active flag even under an inactive parent, and two quit components that each raise
 * Application.quitting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void SettersChangeTheirChannelAndAClickGivesAnOpaqueColour()
    {
        GameObject cube = Make();
        Renderer renderer = cube.AddComponent<Renderer>();
        var colour = cube.AddComponent<ChangeColor>();
        colour.SetRed(0.2f);
        colour.SetGreen(0.4f);
        // Blue and alpha keep their starting 1, so each setter changes only its own channel.
        Assert.Equal(new Color(0.2f, 0.4f, 1, 1), renderer.material.color);
        colour.SetBlue(0.6f);
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1), renderer.material.color);
        // All channels are zeroed so the click's effect on alpha shows.
        renderer.material.color = new Color(0, 0, 0, 0);
        colour.OnPointerClick(new PointerEventData());
        Assert.Equal(1, renderer.material.color.a);

        GameObject lamp = Make();
        Light light = lamp.AddComponent<Light>();
        // With a Light and no Renderer, the light's colour is expected to change.
        lamp.AddComponent<ChangeColor>().SetBlue(0.3f);
        Assert.Equal(new Color(1, 1, 0.3f, 1), light.color);
    }

    [Fact]
    public void ToggleFlipsTheObjectsOwnFlag()
    {
        GameObject menu = Make();
        GameObject panel = Make(parent: menu);
        var toggler = panel.AddComponent<ActiveStateToggler>();
        toggler.ToggleActive();
        Assert.False(panel.activeSelf);
        toggler.ToggleActive();
        Assert.True(panel.activeInHierarchy);

        // Under an inactive parent, toggling still flips activeSelf while activeInHierarchy stays
        // false.
        menu.SetActive(false);
        toggler.ToggleActive();
        Assert.False(panel.activeSelf);
        toggler.ToggleActive();
        Assert.True(panel.activeSelf);
        Assert.False(panel.activeInHierarchy);
    }

    [Fact]
    public void BothQuitButtonsQuit()
    {
        int quits = 0;
        System.Action count = () => quits++;
        // The handler is removed before the assertion so it does not outlive this test.
        Application.quitting += count;
        Make().AddComponent<ApplicationManager>().Quit();
        Make().AddComponent<ExitMenuButtonOnClick>().CloseGame();
        Application.quitting -= count;
        Assert.Equal(2, quits);
    }
}
