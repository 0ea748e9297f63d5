/*
 * Moves this enemy toward the player at speed units per second while a Player-tagged collider is
 * inside its trigger, and stops when that collider leaves.
 */
using UnityEngine;

public class Enemy_Follow : MonoBehaviour
{
    GameObject player;
    bool isPlayerInRange = false;
    public float speed = 1.0f;
    int counter = 0; 

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlayerInRange)
        {
            float step = speed * Time.deltaTime;
            // MoveTowards caps each step at speed times frame time and never overshoots the
            // player.
            transform.position = Vector3.MoveTowards(gameObject.transform.position, player.transform.position, step);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.tag == "Player")){
            isPlayerInRange = true;
            // The player reference is set only here, so isPlayerInRange keeps Update from using it
            // before the first entry.
            player = other.gameObject;
        
        }
    }

    void OnTriggerExit(Collider other)
    {
        if ((other.gameObject.tag == "Player"))
        {
            isPlayerInRange = false;
        }
    }
}
