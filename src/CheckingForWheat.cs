/*
 * Tracks harvest progress as the percentage of cut pieces against this object's child count, then
 * drives the unloading phase. Update recomputes the percentage until it passes 99. At that point
 * it reveals the destination markers and, three seconds later, pauses the game with a message
 * until Timing resumes it. From then on, holding the button (BoolTrue/BoolFalse) drains the
 * percentage once a second while spawning falling grain. Five seconds into a hold, a stone appears
 * that grows while held. When the percentage drops below 1, the level is flagged cleared three
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckingForWheat : MonoBehaviour {
	public GameObject text;
	float percentageShow;
	int counter;

	public GameObject destinationPoint;
	public GameObject arrowPointer;
	bool oneTime;
	public GameObject textShow;
	public GameObject wheatDrop;
	bool pressed;
	public GameObject pointDrop;
	bool oneTimeCall;
	bool oneTimeCall2;
	GameObject wheatDropping;
	bool missionForward;
	public AudioClip grainDropping;
	GameObject cuttingWheel;
	public GameObject wheatStone;
	GameObject instStone;
	GameObject wheatStonePosition;
	bool oneTimeStone;
	bool oneTimeLevelClear;
	
	public GameObject arrowZaeem;
	
	// Use this for initialization
	void Start () {
		arrowPointer.SetActive(false);
		// Total number of pieces; the displayed percentage is the shared cut count over this.
		counter = gameObject.transform.childCount;
		cuttingWheel = GameObject.FindGameObjectWithTag ("CuttingWheel");
		destinationPoint.SetActive(false);
		oneTime = true;
		pressed = false;
		arrowZaeem.SetActive (false);
		oneTimeCall = true;
		oneTimeCall2 = true;
		missionForward = true;
		wheatStonePosition = GameObject.FindGameObjectWithTag ("WheatPosition");
		oneTimeStone = true;
		oneTimeLevelClear = true;
	}

	void UpdateMission()
	{
		textShow.GetComponent<Animator>().SetBool("Show", true);
		Time.timeScale = 0;
		// Clearing missionForward stops the percentage from being recomputed from the cut count,
		// so the draining below owns the value from here on.
		missionForward = false;
	}

	void LevelClearFunction()
	{
		GameManager.LevelCleared = true;
	}

	// Update is called once per frame
	void Update () {
		if (missionForward) {
			// counterCheck is a float, so this is not integer division: 30 of 40 pieces cut gives
			// 0.75 * 100 = 75.
			percentageShow = Mathf.Floor ((FieldDrop.counterCheck / counter) * 100);
			if (percentageShow > 99f && oneTime) {
				destinationPoint.SetActive (true);
				arrowPointer.SetActive (true);
				Invoke ("UpdateMission", 3f);
				oneTime = false;
			}
		}

		if (!missionForward) {

			// This phase is only entered after the value passed 99, so below 1 means it was
			// drained; the flag keeps a single pending invoke.
			if(percentageShow < 1 && oneTimeLevelClear)
			{
				Invoke("LevelClearFunction", 3f);
				oneTimeLevelClear = false;
			}

			if (pressed) {
				// oneTimeCall and oneTimeCall2 alternate so the press branch runs once per press
				// and the release branch once per release.
				if (oneTimeCall) {

					GameObject.FindGameObjectWithTag ("Player").GetComponent<AudioSource> ().PlayOneShot (grainDropping,1f);
					StartReducingPercentage ();
					InvokeRepeating ("StartReducingPercentage", 1f, 1f);
					// Scheduled on every press, but the stone only appears if the button is still
					// held then and no stone exists yet.
					Invoke ("InstantiateWheatStone", 5f);
					oneTimeCall2 = true;
					oneTimeCall = false;
				}
			} else {
				if (oneTimeCall2) {
					CancelInvoke ("StartReducingPercentage");
					GameObject.FindGameObjectWithTag ("Player").GetComponent<AudioSource> ().Stop ();
					StopWheatDropping ();
					oneTimeCall = true;
					oneTimeCall2 = false;
				}
			}
		}
		text.GetComponent<Text> ().text = percentageShow.ToString ();
	}
	
	public void StarCutting()
	{
		FieldDrop.cuttingNow = true;
		cuttingWheel.GetComponent<Animator> ().SetBool ("rotate", true);
	}

	void InstantiateWheatStone()
	{
		if (pressed && oneTimeStone) {
			instStone = Instantiate (wheatStone, wheatStonePosition.transform.position + new Vector3 (0, -1, 0), wheatStone.transform.rotation);
			InvokeRepeating("IncreaseSize", 1f, 2f);
			oneTimeStone = false;
		}
	}

	void IncreaseSize()
	{
		if (pressed) {
			Vector3 increase = instStone.transform.localScale + new Vector3 (0.6f,0.6f,0.6f);
			// Moves a frame-time fraction toward +0.6: at a smoothDeltaTime near 0.0167 that is
			// about 0.02 per axis every two seconds.
			Vector3 increaseValue = Vector3.Lerp (instStone.transform.localScale, increase, Time.smoothDeltaTime * 2f);
			instStone.transform.localScale = increaseValue;
		}
	}
	
	public void StopCutting()
	{
		FieldDrop.cuttingNow = false;
		cuttingWheel.GetComponent<Animator> ().SetBool ("rotate", false);
	}
	
	public void Timing()
	{
		textShow.GetComponent<Animator>().SetBool("Show", false);
		arrowZaeem.SetActive (true);
		Time.timeScale = 1;

	}

	void StartReducingPercentage()
	{
		if (percentageShow > 0f) {
			wheatDropping = Instantiate (wheatDrop, pointDrop.transform.position, pointDrop.transform.rotation);
			Destroy (wheatDropping, 3f);

			// With smoothDeltaTime 0.0167, t is about 0.133, so 100 becomes 86; flooring makes 1
			// become 0, so small values reach zero.
			percentageShow = Mathf.Floor(Mathf.Lerp (percentageShow, 0, Time.smoothDeltaTime * 8f));

		}
	}

	void StopWheatDropping()
	{
		// Removes only the most recently spawned drop; earlier ones expire on their three-second
		// timer.
		Destroy (wheatDropping);
	}


	public void BoolTrue()
	{
		Debug.Log ("Im Here");
		pressed = true;

	}
	
	public void BoolFalse()
	{
		pressed = false;
	}
}
