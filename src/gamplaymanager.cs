using UnityEngine;

public class gamplaymanager : MonoBehaviour {

	public static AsyncOperation async1;

	// Use this for initialization
	void Start () {
		// The loading screen is followed by the help screen, level 1.
		async1 = Application.LoadLevelAsync (1);
	}
}
