/*
 * Loads the stored "sensivity" value into the slider, saves slider changes back to PlayerPrefs,
 * and closes the settings panel on OK.
 */
using UnityEngine;
using UnityEngine.UI;
public class SensivityController : MonoBehaviour {
	public	Slider sensivity_slider;
	public GameObject setting_panel;

	void Start()
	{
		sensivity_slider.value = PlayerPrefs.GetFloat ("sensivity");
	}

	void Update () {
		
	
	}

	public void SliderControll(){

		PlayerPrefs.SetFloat ("sensivity",sensivity_slider.value);
		}

	public void BtnOk(){
				setting_panel.SetActive (false);
					}
	}
