/*
 * Boss part that takes hits from objects tagged Sneeze while FixedUpdate pins it to its starting
 * position and rotation. Each counted hit destroys the projectile, plays a hit animation and
 * reports to the BossController found by tag. Once maxHit is reached, it disables its collider,
 * plays a death animation and switches off any attached turret.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossElement : MonoBehaviour
{
    public Enemy_Turret enemyTurret;
    public int maxHit = 5;
    private int hitCounter = 0;
    private bool hit = false;
    private BossController bossController;
    private Vector3 initialPosition;
    private Quaternion initialDirection;

    private void Start()
    {
        // Start needs an object tagged BossController that carries a BossController component;
        // without one this throws a null reference exception.
        bossController = GameObject.FindGameObjectWithTag("BossController").GetComponent<BossController>();
        initialPosition = transform.position;
        initialDirection = transform.rotation;
    }
    private void FixedUpdate()
    {
        // Physics pushes and rotations are undone on every fixed step.
        if (transform.rotation != initialDirection || initialPosition != transform.position)
        {
            transform.rotation = initialDirection;
            transform.position = initialPosition;
        }

    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Sneeze")
        {
            Destroy(col.gameObject);
            if (!hit)
            {
                hitCounter += 1;
                GetComponent<Animator>().SetTrigger("isHit");
                StartCoroutine(stopHit());
                bool deadStatus = false;
                // With maxHit 5, the fifth counted hit is fatal; disabling the collider stops any
                // further collisions.
                if (hitCounter >= maxHit)
                {
                    GetComponent<Collider>().enabled = false;
                    deadStatus = true;
                    GetComponent<Animator>().SetTrigger("isDead");
                    if (enemyTurret != null)
                    {
                        enemyTurret.isActive = false;
                    }
               
                }
                // Called on every counted hit, with deadStatus telling the controller whether this
                // hit was fatal.
                bossController.bossElementHit(col.gameObject, deadStatus);
            }
        }
    }



    IEnumerator stopHit()
    {
        // Clearing isHit after half a second keeps an unconsumed trigger from replaying the
        // animation later.
        yield return new WaitForSeconds(0.5f);
        gameObject.GetComponent<Animator>().ResetTrigger("isHit");
    }



}
