using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	// How many items of each type were picked up, by the item's tag.
	public Dictionary<string, int> items = new Dictionary<string, int>();

	public void DetectTypeOfItem(string type)
	{
		items.TryGetValue(type, out int count);
		items[type] = count + 1;
	}
}
