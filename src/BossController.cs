/*
 * Counts distinct objects reported dead and, once that count equals the number of bossElements,
 * activates winUI if it is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossController : MonoBehaviour
{
    public List<GameObject> bossElements;
    private List<GameObject> deadElements = new List<GameObject>();
    public GameObject winUI;

    public void bossElementHit(GameObject bossElementHit, bool isDead)
    {

        // Each distinct object is counted at most once, and only when isDead is true.
        if (!deadElements.Contains(bossElementHit))
        {
            if(isDead)
                deadElements.Add(bossElementHit);
        }
        if (deadElements.Count == bossElements.Count)
        {
            if(winUI != null)
            {
                winUI.SetActive(true);
            }

        }

    }
}
