/*
 * Runs a timed help sequence. After 8 seconds it swaps to the second camera and text, 10 seconds
 * later to the third, and 9 seconds after that it loads scene 2.
 */
using UnityEngine;

public class HelpScreen : MonoBehaviour {
	
	public GameObject camera1;
	public GameObject camera2;
	public GameObject camera3;

	public GameObject[] textInformation;

	// Use this for initialization
	void Start () {
		Invoke("Camera2Call", 8);
		// Sets the static FieldDrop.cuttingNow flag as soon as the sequence starts.
		FieldDrop.cuttingNow = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Camera2Call()
	{
		textInformation[1].SetActive(true);
		textInformation[0].SetActive(false);
		
		camera1.SetActive(false);
		camera2.SetActive(true);
		
		Invoke("Camera3Call", 10);
	
	}

	void Camera3Call()
	{
		textInformation[2].SetActive(true);
		textInformation[1].SetActive(false);

		camera2.SetActive(false);
		camera3.SetActive(true);
		Invoke("BackToOriginal", 9);
	}

	void BackToOriginal()
	{
		Application.LoadLevel(2);
	}
}
