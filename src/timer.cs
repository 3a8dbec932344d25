/*
 * Counts down a per-level time limit picked from the "Levelup" PlayerPrefs value, shows it as
 * minutes:seconds:centiseconds, and tells GameManager when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;
public class timer : MonoBehaviour {
public Text myTime;
	public float timeLeft;
	private float centiSeconds;
	// Use this for initialization
	void Start () {
		// Levelup 0 gives 97 s, 1 to 3 give 119, 4 to 7 give 170 and 8 gives 221; any other value
		// keeps the timeLeft set in the inspector.
		if (PlayerPrefs.GetInt ("Levelup")==0) {

						timeLeft=97;
					}
		else if(PlayerPrefs.GetInt("Levelup")==1)
				    {
					timeLeft=119;}

		if (PlayerPrefs.GetInt ("Levelup")==2) {
			
			timeLeft=119;
		}
		if (PlayerPrefs.GetInt ("Levelup")==3) {
			
			timeLeft=119;
		}
		if(PlayerPrefs.GetInt("Levelup")==4)
		{
			timeLeft=170;
		}
		if(PlayerPrefs.GetInt("Levelup")==5)
		{
			timeLeft=170;
		}
		if(PlayerPrefs.GetInt("Levelup")==6)
		{
			timeLeft=170;
		}
		if(PlayerPrefs.GetInt("Levelup")==7)
		{
			timeLeft=170;
		}
		if(PlayerPrefs.GetInt("Levelup")==8)
		{
			timeLeft=221;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		timeLeft-=Time.deltaTime;
		float minutes=Mathf.Floor(timeLeft/60);
		// For example, 125.4 s left gives minutes 2 and seconds 5.
		float seconds=Mathf.Floor(timeLeft-minutes*60);
		// The centisecond field runs on its own and resets to 0 once past 99, so it is not taken
		// from timeLeft.
		centiSeconds+=Time.deltaTime*100;
		
		if(centiSeconds>99)
		{centiSeconds= 0;
		}
		myTime.text=string.Format("{00:00}:{01:00}:{02:00}",minutes,seconds,centiSeconds);
			// This check repeats every frame, so TimerGameOver is sent on each frame after time
			// runs out while the component stays active.
			if( timeLeft <=0)
		{
			myTime.text="Time's UP"  ;
			GameObject.Find("GameManager").SendMessage("TimerGameOver");
		}
			}
	}
