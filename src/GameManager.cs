using UnityEngine;

public class GameManager : MonoBehaviour {

	public static bool LevelCleared;
	public static bool GameOver;
	public GameObject levelClearPanel;
	public GameObject gameOverPanel;
	// The camera in use and the controls shown with it; in the level these are the dump truck's.
	public GameObject currentCamera;
	public GameObject currentControls;

	// Use this for initialization
	void Start () {
		LevelCleared = false;
		GameOver = false;
	}

	// Update is called once per frame
	void Update () {
		levelClearPanel.SetActive (LevelCleared);
		gameOverPanel.SetActive (GameOver);
	}

	public void Camera2(GameObject camera)
	{
		currentCamera.SetActive (false);
		camera.SetActive (true);
		currentCamera = camera;
	}

	public void Camera2Select(GameObject controls)
	{
		currentControls.SetActive (false);
		controls.SetActive (true);
		currentControls = controls;
	}
}
