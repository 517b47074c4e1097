/*
 * Shows the progress of gamplaymanager.async1 as an image fill and as a whole-number percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPercentage2 : MonoBehaviour
{
	
	void Start ()
	{
		
		_MyText.text =  "0%";
		
	}
	
	void Update ()
	{

		if(gamplaymanager.async1 != null)
		{

			GetComponent<Image>().fillAmount = gamplaymanager.async1.progress;
		
			// A progress of 0.456 becomes 45.6, which floors to "45%".
			_MyText.text =  Mathf.Floor(gamplaymanager.async1.progress * 100) + "%";
		}
		
	}

	public Text _MyText; 
}
