/*
 * Drives a horse cart from a UI slider and turn buttons, and ends the game when it hits anything
 * not tagged Grass. Each frame Update reads the slider, eases speed toward the slider value, moves
 * the cart forward and picks an animation and sound for that speed band. The button handlers only
 * set the left and right flags that Update reads. The one-time flags, re-armed by Invoke timers,
 * keep each sound from restarting every frame.
 */
using UnityEngine;

public class PlayerCart : MonoBehaviour {

	public GameObject slider; // assign slider work better on android than laptop and VS
	public float speed;
	public bool right;
	public bool left;
	public AudioClip[] horseSounds; // 0 is tapping 1 is neighing

	/// <summary>
	/// Cleared when the step sound plays; set again by the 13 second timer or when the neighing
	/// branch plays.
	/// </summary>
	private bool oneTimeTapping; //once per speed change -- show audio for 13 secs
	private bool oneTimeNeighing; // once when no speed
	private bool deadHorse;
	/// <summary>
	/// Makes the collision handling run only once, so the death animation and the game-over timer
	/// are not restarted by later contacts.
	/// </summary>
	private bool oneTimeDeath;
	// Use this for initialization
	void Start () {
		speed = 0;
	 right = false;
	  left = false;
		oneTimeTapping = true;
		oneTimeNeighing = true;
		deadHorse = false;
		oneTimeDeath = true;
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the timer without a compile error.
	/// </summary>
	void StartTappingAgain(){
		oneTimeTapping = true;
	}

	void StartNeighingAgain(){
		oneTimeNeighing = true;
	}
	// Update is called once per frame
	void Update () {
		if (!deadHorse) {
			// Distance per second is slider value times speed times 2, so once speed has caught up
			// with a slider at 0.5 the cart moves 0.5 × 0.5 × 2 = 0.5 units per second.
			transform.Translate (0, 0, Time.smoothDeltaTime * slider.GetComponent<UnityEngine.UI.Slider> ().value * speed * 2);
			if (slider.GetComponent<UnityEngine.UI.Slider> ().value >= 0.3f && slider.GetComponent<UnityEngine.UI.Slider> ().value < 1f) {
				// Lerp moves speed a fraction (smoothDeltaTime × 2) of the way toward the slider
				// value each frame, so speed changes smoothly rather than jumping.
				speed = Mathf.Lerp (speed, slider.GetComponent<UnityEngine.UI.Slider> ().value, Time.smoothDeltaTime * 2);
				if (oneTimeTapping) {
					gameObject.GetComponent<AudioSource> ().PlayOneShot (horseSounds [0]); // hurried steps
					oneTimeTapping = false;
					oneTimeNeighing = true;
					Invoke ("StartTappingAgain", 13); //replay audio every 13 seconds
				}
				gameObject.GetComponent<AudioSource> ().pitch = 1;
				gameObject.GetComponent<Animation> ().Play ("Tarsus");
			} else if (slider.GetComponent<UnityEngine.UI.Slider> ().value > 1 && slider.GetComponent<UnityEngine.UI.Slider> ().value <= 2) {
				if (oneTimeTapping) {
					gameObject.GetComponent<AudioSource> ().PlayOneShot (horseSounds [0]); // hurried steps
					oneTimeTapping = false;
					oneTimeNeighing = true;
					Invoke ("StartTappingAgain", 13);
				}
				gameObject.GetComponent<AudioSource> ().pitch = Mathf.Lerp (gameObject.GetComponent<AudioSource> ().pitch, 1, Time.smoothDeltaTime * 2);
				speed = Mathf.Lerp (speed, slider.GetComponent<UnityEngine.UI.Slider> ().value, Time.smoothDeltaTime * 4);
				gameObject.GetComponent<Animation> ().Play ("Gallop");
			} else if (slider.GetComponent<UnityEngine.UI.Slider> ().value < 0.3f && slider.GetComponent<UnityEngine.UI.Slider> ().value > 0f) {
				speed = Mathf.Lerp (speed, slider.GetComponent<UnityEngine.UI.Slider> ().value, Time.smoothDeltaTime * 4);
				if (oneTimeNeighing) {
					gameObject.GetComponent<AudioSource> ().Stop ();
					gameObject.GetComponent<AudioSource> ().PlayOneShot (horseSounds [1]); //neighing
					Invoke ("StartNeighingAgain",8); // shorter than 13 secs, in case they get stuck for longer than 13 secs and you get a gap
					oneTimeTapping = true;
					oneTimeNeighing = false;
				}
				gameObject.GetComponent<AudioSource> ().pitch = 1;
				gameObject.GetComponent<Animation> ().Play ("Idle02");
			} else if (slider.GetComponent<UnityEngine.UI.Slider> ().value == 0f) {
				speed = Mathf.Lerp (speed, slider.GetComponent<UnityEngine.UI.Slider> ().value, Time.smoothDeltaTime * 4);
				if (oneTimeNeighing) {
					gameObject.GetComponent<AudioSource> ().Stop ();
					gameObject.GetComponent<AudioSource> ().PlayOneShot (horseSounds [1]);
					Invoke ("StartNeighingAgain", 8);
					oneTimeTapping = true;
					oneTimeNeighing = false;
				}
				gameObject.GetComponent<Animation> ().Play ("Idle02");
			}
			if (right) {
				// Turns at 13 degrees per second; if both buttons are held, the two rotations
				// cancel out.
				transform.Rotate (0, Time.smoothDeltaTime * 13, 0);
			}
			if (left) {
				transform.Rotate (0, -(Time.smoothDeltaTime * 13), 0);
			}
		}
	}

	public void MoveLeft(){
		left = true;
		print ("MoveLeft");
	}
	public void StopMovingLeft(){
		print ("NotMoving");
		left = false;
	}
	public void MoveRight(){
		right = true;
	}
	public void StopMovingRight(){
		right = false;
	}

	void OnCollisionEnter(Collision other){
		// Setting deadHorse stops all movement, turning and sound choice in Update.
		if(other.gameObject.tag != "Grass" && oneTimeDeath){
			deadHorse = true;
			gameObject.GetComponent<Animation> ().Play ("Death");
			gameObject.GetComponent<AudioSource> ().Stop ();
			// The 3 second delay lets the death animation play before GameManager is told the game
			// is over.
			Invoke ("GameOverCall", 3);
			oneTimeDeath = false;
		}
	}
	void GameOverCall(){
		GameManager.GameOver = true;
	}
}
