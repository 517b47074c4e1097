/*
 * Marks one piece of wheat as cut when the cutting wheel enters its trigger while cutting is on,
 * raising the shared static count that CheckingForWheat turns into a percentage.
 */
using UnityEngine;

public class FieldDrop : MonoBehaviour {

	bool oneTime;

	public static float counterCheck;

	public GameObject handAnimation;
	public static bool oneTimeTut;
	public static bool cuttingNow;
	public GameObject cuttingButton;
	public GameObject cuttingParticles;
	public GameObject particleObject;
	GameObject player;
	// Use this for initialization
	void Start () {
		oneTime = true;
		counterCheck = 0;
		particleObject = GameObject.FindGameObjectWithTag ("CuttingPoint");
		player = GameObject.FindGameObjectWithTag ("Player");
		oneTimeTut = true;
	}

	void Awake()
	{
		cuttingNow = false;
	}

	// Update is called once per frame
	void Update () {

	}

		void OnTriggerEnter(Collider other)
		{
		print (other.gameObject.name);
					// oneTimeTut is static, so the tutorial button and hand appear only for the
					// first piece any wheel touches.
					if (Application.loadedLevelName == "TutorialLevel" && other.gameObject.tag == "CuttingWheel" && oneTimeTut) {
				cuttingButton.SetActive (true);
				handAnimation.SetActive (true);
					oneTimeTut = false;
			}
					if (cuttingNow && other.gameObject.tag == "CuttingWheel" && oneTime) {
								if (Application.loadedLevelName == "TutorialLevel") {
				}
						// oneTime and the disabled collider make each piece count once; the piece
						// also shrinks by 0.45 on every axis.
						counterCheck++;
						gameObject.transform.localScale -= new Vector3 (0.45f, 0.45f, 0.45f);
						gameObject.GetComponent<BoxCollider> ().enabled = false;
						oneTime = false;
				}
		}
}
