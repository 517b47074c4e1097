/*
 * Patrols the farmer back and forth along the destinationPoint list at 3 units per second, pausing
 * six seconds within 1 unit of each point, and swaps in a ragdoll when the player collides with
 * it.
 */
using UnityEngine;

public class FarmerAI : MonoBehaviour {

	public GameObject[] destinationPoint;
	Animator anim;
	float distance;
	bool changeDirection;
	int counter;
	int totalDestinationPoints;
	bool countingUpDown;
	public GameObject ragdObject;

	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator> ();
		changeDirection = true;
		counter = 0;
		totalDestinationPoints = destinationPoint.Length;
		countingUpDown = true;
		transform.LookAt (destinationPoint [0].transform.position);
	}

	/// <summary>
	/// At an end the direction flips but the index stays, so with 3 points the farmer reaches index
	/// 2, waits 6 s, flips, waits 6 s more, then heads to 1.
	/// </summary>
	void ChangeCounterPoint()
	{
		changeDirection = true;
		if(countingUpDown)
		{
			if(counter < totalDestinationPoints-1)
			{
				counter ++;
			}
			else
			{
				countingUpDown = false;
			}
		}
		else
		{
			if(counter != 0)
			{
				counter --;
			}
			else
			{
				countingUpDown = true; 
			}
		}
		transform.LookAt (destinationPoint [counter].transform.position);
	}

	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, destinationPoint [counter].transform.position, Time.smoothDeltaTime * 3f);
		distance = Vector3.Distance (transform.position, destinationPoint [counter].transform.position);

		if (distance > 1f) {
			anim.SetBool ("Walk", true);
		} else {
			// changeDirection keeps only one pending invoke while the farmer stands at the point.
			if(changeDirection){
			anim.SetBool ("Walk", false);
				Invoke("ChangeCounterPoint", 6f);
				changeDirection = false;
			}
		}
	}

 void OnCollisionEnter (Collision other){
		if (other.gameObject.tag == "Player") {
			Instantiate (ragdObject, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
