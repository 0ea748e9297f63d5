/*
 * Once the Player enters its trigger, sets the insert animation and, after 0.6 seconds, spawns an
 * active copy of drop every 1.1 seconds at its own x and z with y 0.57.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Syringe_Animation : MonoBehaviour
{

    float timer = 0f;
    bool isReady = false;
    public GameObject drop;

    // Update is called once per frame
    void Update()
    {
        // The timer counts even before the syringe is ready, so the first drop can appear right at
        // the 0.6-second mark.
        timer += Time.deltaTime;
        if (timer > 1.1f && isReady) { 
            timer = 0f;

            Vector3 newPosition = new Vector3(transform.position.x, 0.57f, transform.position.z);

            GameObject gob = Instantiate(drop, newPosition, transform.rotation);
            gob.SetActive(true);
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        if ((other.gameObject.tag == "Player"))
        {
            GetComponent<Animator>().SetBool("insert", true);
            // Re-entering the trigger starts another coroutine, which only sets isReady to true
            // again.
            StartCoroutine(InitialCooldown());
        }
    }

    IEnumerator InitialCooldown()
    {
        yield return new WaitForSeconds(0.6f);
        isReady = true;
    }
}
