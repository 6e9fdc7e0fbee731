/*
 * Marks the level as won when the player enters this trigger, matched by name or by the Player
 * tag.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour
{

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "Main Player" || col.gameObject.tag=="Player")
		{
			GlobalGameHandler.LevelSuccessFlag = true;
		}
	}
}
