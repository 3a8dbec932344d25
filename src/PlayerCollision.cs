/*
 * Keeps this object on the terrain surface every frame and enables the switch-player button when
 * any trigger is entered.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerCollision : MonoBehaviour {
	public Button btn_switch_player;

	void Update () { 																					// terrain height
		
		Vector3 pos =	transform.position;
		pos.y = Terrain.activeTerrain.SampleHeight(transform.position) + Terrain.activeTerrain.transform.position.y;
		
		transform.position = pos;
		}





	void OnTriggerEnter (Collider collisionInfo)
	{
			// Nothing in this file disables the button again, since the exit handler is empty.
			btn_switch_player.enabled=true;

	
	}
	void OnTriggerExit (Collider collisionInfo)
	{
		
	}
}
