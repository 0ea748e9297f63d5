/*
 * Builds a boss from two parts that share one disabled turret, then sneezes at the parts through
 * OnCollisionEnter. It checks that a part is marked as hit and then dies at maxHit, which turns
 * off its collider, sets isDead and stops the turret. It also checks that a live part returns to
 * its pose and that the win UI shows only once both parts are dead.
 */
using UnityEngine;
using Xunit;

public class BossTests : SceneTest
{
    static GameObject Sneeze(GameObject part)
    {
        GameObject sneeze = Make("Sneeze");
        part.SendMessage("OnCollisionEnter", new Collision { gameObject = sneeze });
        return sneeze;
    }

    [Fact]
    public void PartsDieAfterMaxHitsAndTheBossIsBeatenWhenAllAreDead()
    {
        GameObject winUI = Make();
        winUI.SetActive(false);
        var boss = Make("BossController").AddComponent<BossController>();
        boss.winUI = winUI;
        var turret = Make().AddComponent<Enemy_Turret>();
        // Disabled, so the frame loop never starts or updates it; the parts only hold it, and the
        // test reads its isActive.
        turret.enabled = false;
        GameObject[] parts = { Make("Untagged", 5, 1), Make("Untagged", 8, 1) };
        foreach (GameObject part in parts)
        {
            part.AddComponent<Collider>();
            part.AddComponent<Animator>();
            var element = part.AddComponent<BossElement>();
            element.maxHit = 2;
            element.enemyTurret = turret;
        }
        boss.bossElements = new System.Collections.Generic.List<GameObject>(parts);
        Animator animator = parts[0].GetComponent<Animator>();
        // The stub calls Start only inside a frame, so one frame runs before the first hit.
        Frames(1);

        GameObject first = Sneeze(parts[0]);
        Assert.False(first.activeInHierarchy);
        Assert.True(animator.GetBool("isHit"));
        Frames(2);
        Assert.False(animator.GetBool("isHit"));
        Assert.True(parts[0].GetComponent<Collider>().enabled);

        GameObject killer = Sneeze(parts[0]);
        Assert.False(parts[0].GetComponent<Collider>().enabled);
        Assert.True(animator.GetBool("isDead"));
        Assert.False(turret.isActive);
        Assert.False(winUI.activeSelf);
        // Reporting both hits again by hand must leave the win UI hidden while the second part
        // still lives.
        boss.bossElementHit(first, false);
        boss.bossElementHit(killer, true);
        Assert.False(winUI.activeSelf);

        parts[1].transform.position = new Vector3(9, 2, 0);
        parts[1].transform.rotation = Quaternion.Euler(0, 0, 30);
        Frames(1);
        Assert.True(parts[1].transform.position == new Vector3(8, 1, 0));
        Assert.True(parts[1].transform.rotation == Quaternion.Euler(0, 0, 0));
        Sneeze(parts[1]);
        Sneeze(parts[1]);
        Assert.True(winUI.activeSelf);
    }
}
