/*
 * Moves the object toward each waypoint in objectRef in turn, going back to the first after the
 * last, and destroys the object 9 seconds after Start.
 */
using UnityEngine;

public class HarvesterAI : MonoBehaviour {

	public GameObject[] objectRef;
	float distance;
	int counter;
	bool oneTime;

	// Use this for initialization
	void Start () {
		oneTime = true;
		Destroy (this.gameObject, 9);
	
	}

	void ChangePosition()
	{
		if(counter < objectRef.Length - 1)
		{
			counter += 1;
		}

		else
		{
			counter = 0;
		}
		oneTime = true;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.position = Vector3.MoveTowards(transform.position, objectRef[counter].transform.position, Time.smoothDeltaTime * 2);
		distance = Vector3.Distance(transform.position, objectRef[counter].transform.position);

		// The oneTime flag lets only one delayed ChangePosition call be queued per waypoint.
		// ChangePosition sets it again after the index advances.
		if(distance < 2 && oneTime)
		{
			Invoke("ChangePosition", 1);
			oneTime = false;
		}
	
	}
}
