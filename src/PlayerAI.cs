/*
 * Plays a scripted ride along a fixed list of waypoints, then hands control to the player. Start
 * hides the player, GUI and timer, shows the AI object and hint, and aims at the first point. Each
 * Update keeps the rider on the terrain, then turns toward the current point and walks to it. Once
 * within stop distance it switches to the next point. At the last point it plays the idle and
 * dismount animations once, and three seconds later Delay swaps the AI object for the player.
 * SkipButton does the same swap at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PlayerAI : MonoBehaviour {
	private float next;
	public float moveSpeed=3;
	public int rotationSpeed=120;
	public float range=100f;
	public float range2=100f;
	private Transform targetobj;
	public float stop;
	public Transform myTransform;
	public Transform myTransformArcher;
	public GameObject[] Points;
	public GameObject currentPoint;
	public float enemyStopingDistance=9.8f;
	public float deerSpeed;
	private int index;
	public bool inPlayerInRange;
	/// <summary>
	/// Guards the dismount so the animation and the Wait coroutine start only once, although Update
	/// keeps entering the last-point branch every frame afterwards.
	/// </summary>
	private bool is_off;
	public bool isFound=false;
	public int tempIndex;
	public GameObject Player;
	public GameObject AiPlayer;
	public GameObject GUI;
	public GameObject Hint;
	public GameObject Timer;
	void Start () {

		// A missing "sound" key reads as 0, so the ride stays silent unless sound was switched on.
		if (PlayerPrefs.GetInt ("sound") == 1) {

			gameObject.audio.Play ();
				}

		Player.SetActive (false);
		AiPlayer.SetActive (true);
		GUI.SetActive (false);
		Timer.SetActive (false);
		myTransform=gameObject.transform;
		index = 0;
		// Points must hold at least one element, since index 0 is read without a check.
		currentPoint = Points[index];
		targetobj = currentPoint.transform;
		Hint.SetActive (true);
		is_off = false;
	
	}
	

	void Update () {



		Vector3 pos =	transform.position;					// keeping the object in terrain when doing place changes
		// SampleHeight returns height relative to the terrain's own origin, so the terrain's world
		// y is added to get a world-space height.
		pos.y = Terrain.activeTerrain.SampleHeight(transform.position) + Terrain.activeTerrain.transform.position.y;
		
		transform.position = pos;
	
		float distance = Vector3.Distance (myTransform.position , targetobj.position);
		float distanceToPlayer = Vector3.Distance (myTransform.position , GameObject.FindWithTag("Player").transform.position);

		// This band only turns without moving; with both ranges at the default 100 it matches only
		// at exactly 100, and beyond range2 no branch runs, so the object stands still.
		if (distance <= range2 && distance >= range) { //If there is a target in range
			// Slerp clamps t to 1, so at 120 × 0.016 s ≈ 1.92 the rotation reaches the target
			// direction in a single frame.
			myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
		}
		else if (distance <= range && distance > stop && isFound==false) {
			myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			
			
		}else if(distance<=stop){
			
			
			// tempIndex publicly mirrors the new index; the turn here starts facing the next point
			// before the walk branch takes over on later frames.
			if (index < Points.Length-1) {
				index++;
				tempIndex=index;
				currentPoint = Points [index];
				targetobj = currentPoint.transform;
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
				
			} else {
				
					myTransform.animation.Play("horseIdle");
				gameObject.audio.Stop();
				if(!is_off)
				{
					is_off=true;
					myTransformArcher.animation.wrapMode=WrapMode.Once;
					myTransformArcher.animation.Play ("archerHorseGetOff");
					Wait();
				}
			
			}
			
		}
		
		
	}
	public void Wait()
	{
		StartCoroutine (Delay ());
	}
	IEnumerator Delay()
	{
		// WaitForSeconds uses scaled time, so a timeScale of 0 holds the swap back.
		yield return new WaitForSeconds (3);
		Hint.SetActive (false);
		Player.SetActive(true);

		GUI.SetActive (true);

		AiPlayer.SetActive(false);
		Timer.SetActive (true);
	}

	/// <summary>
	/// Reached through UIController.skipButton, which sends "SkipButton" to the object named
	/// "horse"; it makes the same swap as Delay without the wait.
	/// </summary>
	public void SkipButton()
	{
		Hint.SetActive (false);
				Player.SetActive(true);
				GUI.SetActive (true);
				AiPlayer.SetActive(false);
		Timer.SetActive (true);


	}

	


}
