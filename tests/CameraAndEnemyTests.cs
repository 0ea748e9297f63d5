/*
 * Moves the player and sends trigger and collision messages by hand between frames. The camera
 * must track the player only rightward and start the boss fight once, at xBossPosition. The chaser
 * must move toward the player only between enter and exit, the turret must aim, fire and fall
 * silent on exit or when deactivated, and contacts must be logged to the console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraAndEnemyTests : SceneTest
{
    [Fact]
    public void CameraFollowsRightOnlyAndStartsTheBossFightOnce()
    {
        GameObject player = MakePlayer(3);
        GameObject camera = Make();
        var follow = camera.AddComponent<CharacterCamera>();
        follow.player = player;
        follow.xBossPosition = 10;
        follow.bossMusic = new AudioClip();
        follow.mainSource = camera.AddComponent<AudioSource>();
        Camera view = camera.AddComponent<Camera>();

        Frames(1);
        Assert.Equal(3, camera.transform.position.x);
        // Moving the player back to x 1 must leave the camera at 3, the furthest point it has
        // reached.
        player.transform.position = new Vector3(1, 0, 0);
        Frames(1);
        Assert.Equal(3, camera.transform.position.x);
        Assert.Equal(5, view.orthographicSize);
        Assert.False(follow.mainSource.isPlaying);

        // Reaching the xBossPosition of 10 doubles the camera size from 5 and plays the boss clip.
        player.transform.position = new Vector3(10, 0, 0);
        Frames(1);
        Assert.Equal(10, view.orthographicSize);
        Assert.Same(follow.bossMusic, follow.mainSource.clip);
        Assert.True(follow.mainSource.isPlaying);
        // With the music stopped by hand, moving on to 12 still moves the camera but must not
        // replay the music, so the fight starts only once.
        follow.mainSource.Stop();
        player.transform.position = new Vector3(12, 0, 0);
        Frames(1);
        Assert.Equal(12, camera.transform.position.x);
        Assert.False(follow.mainSource.isPlaying);
    }

    [Fact]
    public void ChasingEnemyMovesTowardThePlayerOnlyWhileInRange()
    {
        GameObject player = MakePlayer(10);
        GameObject enemy = Make();
        enemy.AddComponent<Enemy_Follow>().speed = 2;

        Frames(2);
        Assert.Equal(0, enemy.transform.position.x);
        Trigger("OnTriggerEnter", enemy, player);
        Frames(1);
        // One frame in range moves the enemy 0.5 toward the player at 10; forty more frames end
        // exactly on 10 without overshooting.
        Assert.Equal(0.5f, enemy.transform.position.x);
        Frames(40);
        Assert.Equal(10, enemy.transform.position.x);
        Trigger("OnTriggerExit", enemy, player);
        // After exit the enemy stays at 10, though the player moves away.
        player.transform.position = new Vector3(20, 0, 0);
        Frames(4);
        Assert.Equal(10, enemy.transform.position.x);
    }

    [Fact]
    public void TurretAimsFiresAndStops()
    {
        GameObject player = MakePlayer(4, 5);
        GameObject prefabs = Make();
        prefabs.SetActive(false);
        // The prototype sits under an inactive root, so it is not counted as a shot; the stub's
        // Instantiate makes a root copy that keeps the prototype's own active flag, so copies are
        // counted.
        GameObject projectile = Make("Shot", parent: prefabs);
        projectile.AddComponent<Rigidbody>();
        GameObject turret = Make("Untagged", 4);
        var script = turret.AddComponent<Enemy_Turret>();
        script.projectileObject = projectile;
        script.speed = 3;
        AudioSource sound = turret.AddComponent<AudioSource>();
        GameObject muzzle = Make("Untagged", 3, 0, turret);
        Animator animator = Make(parent: muzzle).AddComponent<Animator>();
        Func<int> shots = () => GameObject.FindGameObjectsWithTag("Shot").Length;

        Frames(1);
        Trigger("OnTriggerEnter", turret, player);
        Assert.True(sound.isPlaying);
        Assert.True(animator.GetBool("isShooting"));
        Frames(2);
        // Aiming must reach -90 degrees about z after two frames, with the first shot coming only
        // on the third.
        Assert.True(turret.transform.rotation == Quaternion.Euler(0, 0, -90));
        Assert.Equal(0, shots());
        Frames(1);
        GameObject shot = GameObject.FindGameObjectsWithTag("Shot").Single();
        // The shot starts at the muzzle, (3, 0, 0), and moves at the turret's speed of 3 along y.
        Assert.True(shot.transform.position == new Vector3(3, 0, 0));
        Assert.True(shot.GetComponent<Rigidbody>().velocity == new Vector3(0, 3, 0));

        Trigger("OnTriggerExit", turret, player);
        Assert.False(sound.isPlaying);
        Assert.False(animator.GetBool("isShooting"));
        Frames(4);
        Assert.Equal(1, shots());

        Trigger("OnTriggerEnter", turret, player);
        // Deactivating while in range must stop firing, and re-entering while inactive must start
        // neither the sound nor the animation.
        script.isActive = false;
        Frames(4);
        Assert.Equal(1, shots());
        Trigger("OnTriggerExit", turret, player);
        Trigger("OnTriggerEnter", turret, player);
        Assert.False(sound.isPlaying);
        Assert.False(animator.GetBool("isShooting"));
    }

    [Fact]
    public void ContactsAreLogged()
    {
        GameObject player = MakePlayer();
        GameObject enemy = Make();
        enemy.AddComponent<Enemy_Follow_Hit>();
        var output = new StringWriter();
        // Console output is redirected to capture the log and restored in finally, so later tests
        // write to the real console.
        TextWriter standardOutput = Console.Out;
        Console.SetOut(output);
        try
        {
            enemy.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
            Trigger("OnTriggerEnter", enemy, player);
        }
        finally
        {
            Console.SetOut(standardOutput);
        }
        // Carriage returns are stripped so that the expected text matches on either newline
        // convention.
        Assert.Equal("collision\ncollision trigger\n", output.ToString().Replace("\r", ""));
    }
}
