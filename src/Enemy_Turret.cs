/*
 * Turret that aims at the player and fires a projectile from its first child every half second,
 * but only while the player is inside its trigger and isActive is true. Entering the trigger
 * starts its audio and sets isShooting on the Animator of the first child's first child; leaving
 * stops both. isActive can be cleared from outside to stop aiming and firing.
 */
using UnityEngine;

public class Enemy_Turret : MonoBehaviour
{
    public GameObject projectileObject;
    GameObject player;
    Vector3 playerPos;
    bool isPlayerInRange = false;
    public float speed = 1.0f;
    Vector3 dir;
    int counter = 0;
    Transform startingShootingPos;
    float timer;
    float currentTime;
    public bool isActive = true;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // Child 0 is the spawn point for projectiles.
        startingShootingPos = gameObject.transform.GetChild(0).gameObject.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlayerInRange && isActive)
        {
            Vector3 lookVector = (player.transform.position - transform.position);
            lookVector.Normalize();
            float newRotation = Mathf.Atan2(lookVector.y, lookVector.x) * Mathf.Rad2Deg;
            // For example, a player directly to the right gives 0 degrees, which becomes a z
            // rotation of -180.
            transform.rotation = Quaternion.Euler(0, 0, newRotation - 180);
            currentTime += Time.deltaTime;
            // currentTime builds up only while aiming and resets on each shot, so the turret fires
            // at most about twice a second; the value is kept when the player leaves.
            if (currentTime > 0.5f)
            {
               currentTime = 0;
                var gob = Instantiate(projectileObject, startingShootingPos.position, transform.rotation);
                // Velocity points at the player's position at firing time with magnitude speed, so
                // the projectile prefab needs a Rigidbody.
                gob.GetComponent<Rigidbody>().velocity = (player.transform.position - transform.position).normalized * speed;
               
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Entering while inactive is ignored, but exiting always resets the audio, range flag and
        // animation.
        if ((other.gameObject.tag == "Player") && isActive)
        {
            isPlayerInRange = true;
            GetComponent<AudioSource>().Play();
            gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isShooting", true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if ((other.gameObject.tag == "Player"))
        {
            Debug.Log("exit");
            GetComponent<AudioSource>().Stop();
            isPlayerInRange = false;
            gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isShooting", false);
        }
    }
}
