using UnityEngine;

/// <summary>
/// Only logs contacts; it has no effect on gameplay.
/// </summary>
public class Enemy_Follow_Hit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {
        Debug.Log("collision");
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("collision trigger");
    }
}
