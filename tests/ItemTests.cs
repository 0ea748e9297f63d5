/*
 * Checks that ItemInteraction counts a pickup by the item's tag in the controller's
 * PlayerController, plays its sound and hides the item, but only for the player. It also checks
 * that a triggered syringe shows drops on a fixed frame schedule.
 */
using UnityEngine;
using Xunit;

public class ItemTests : SceneTest
{
    [Fact]
    public void PlayerPicksUpItemsByTheirTag()
    {
        GameObject controller = Make("GameController");
        var player = controller.AddComponent<PlayerController>();
        AudioSource sound = controller.AddComponent<AudioSource>();
        GameObject pill = Make("Pill");
        pill.AddComponent<ItemInteraction>();
        GameObject mask = Make("Mask");
        mask.AddComponent<ItemInteraction>();
        // Has a Collider but is not the player made by MakePlayer, so touching the pill with it
        // must change nothing.
        GameObject walker = Make();
        walker.AddComponent<Collider>();
        GameObject body = MakePlayer();
        Frames(1);

        Trigger("OnTriggerEnter", pill, walker);
        Assert.False(sound.isPlaying);
        Assert.Empty(player.items);
        Assert.True(pill.activeInHierarchy);

        Trigger("OnTriggerEnter", pill, body);
        Assert.True(sound.isPlaying);
        Assert.Equal(1, player.items["Pill"]);
        Assert.False(pill.activeInHierarchy);
        // Stopped so that the next isPlaying check proves the mask pickup played the sound again.
        sound.Stop();
        Trigger("OnTriggerEnter", mask, body);
        Assert.True(sound.isPlaying);
        Assert.Equal(1, player.items["Mask"]);
        Assert.Equal(2, player.items.Count);
        Assert.False(mask.activeInHierarchy);
    }

    [Fact]
    public void SyringeDripsAfterTheDelayOncePerTimerRound()
    {
        GameObject syringe = Make("Untagged", 2, 3);
        var animator = syringe.AddComponent<Animator>();
        var script = syringe.AddComponent<Syringe_Animation>();
        script.drop = Make("Drop", parent: syringe);
        script.drop.SetActive(false);
        GameObject player = MakePlayer();
        System.Func<int> drops = () => GameObject.FindGameObjectsWithTag("Drop").Length;

        Frames(10);
        Assert.Equal(0, drops());
        Trigger("OnTriggerEnter", syringe, player);
        Assert.True(animator.GetBool("insert"));
        // Four frames after the trigger the first drop is at (2, 0.57, 0); four more frames keep
        // it at one drop, and the frame after adds a second.
        Frames(2);
        Assert.Equal(0, drops());
        Frames(2);
        GameObject drop = GameObject.FindGameObjectWithTag("Drop");
        Assert.True(drop.transform.position == new Vector3(2, 0.57f, 0));
        Frames(4);
        Assert.Equal(1, drops());
        Frames(1);
        Assert.Equal(2, drops());
    }
}
