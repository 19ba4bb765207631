using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void startGame(){
		// This name must match the first DialogController key so the intro dialog plays.
		SceneManager.LoadScene("1.1_intro");
	}
}
