/*
 * Makes the camera follow the player's x and never move back left. When that x first reaches
 * xBossPosition, the camera widens its orthographic size to 10 and switches mainSource to
 * bossMusic.
 */
using UnityEngine;
public class CharacterCamera : MonoBehaviour
{
    public GameObject player;
    public float xBossPosition;
    public AudioClip bossMusic;
    public AudioSource mainSource;

    private bool bossFight;

    void LateUpdate()
    {
        Vector3 cameraPosition = new Vector3(player.transform.position.x, transform.position.y, transform.position.z);
        if (cameraPosition.x >= transform.position.x)
        {
            transform.position = cameraPosition;
        }

        if (cameraPosition.x>= xBossPosition && !bossFight)
        {
            // ResizeCamera
             GetComponent<Camera>().orthographicSize = 10f;
            // The bossFight flag makes the resize and music switch happen only once.
            bossFight = true;
            playBossMusic();
        }
    }

    private void playBossMusic()
    {
        mainSource.clip = bossMusic;
        mainSource.Play();
    }
}
