/*
 * Pickup that reacts when a Player-tagged collider enters its trigger: it plays the
 * GameController's audio, passes its own tag to DetectTypeOfItem and then destroys itself.
 */
using UnityEngine;

public class ItemInteraction : MonoBehaviour
{
	PlayerController playerController;
	bool isInside = false;

	// Use this for initialization
	void Start()
	{
		playerController = GameObject.FindGameObjectWithTag("GameController").GetComponent<PlayerController>();
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if ((other.gameObject.tag == "Player"))
		{
			playerController.GetComponent<AudioSource>().Play();
			// The item's own tag is what tells the controller which kind of item was collected.
			playerController.DetectTypeOfItem(this.gameObject.tag);
			Destroy(this.gameObject);
		}
	}
}
