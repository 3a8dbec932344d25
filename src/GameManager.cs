/*
 * Shows or hides menus by 1-based number; TimerGameOver shows menu 2 and sets Time.timeScale to 0.
 */
using UnityEngine;
public class GameManager : MonoBehaviour {
	public GameObject[] Menus;	// 1 pause, 2 game over, 3 level up

	public void LoadMenu (int menu) {
		Menus[menu - 1].SetActive (true);
	}

	public void UnLoadMenu (int menu) {
		Menus[menu - 1].SetActive (false);
	}

	public void TimerGameOver () {
		LoadMenu (2);
		Time.timeScale = 0;
	}
}
