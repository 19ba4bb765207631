/*
 * Runs the transition to nextScene: LoadNextLevel plays the FadePanel fade-out animation and fades
 * the AudioController volume over fadeTime seconds, then loads the scene. dialogDone and growthMax
 * are reached by SendMessage from other scripts and call it only when their flags allow.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SceneFadeInOut: MonoBehaviour {
	public string nextScene = string.Empty;
	public float fadeTime = 2.0f;
	public bool loadNextLevelOnDialogDone = true;
	public bool enableMovementOnDialogDone;
	public bool loadNextLevelOnGrowthMax;
	private bool _levelLoading;

	private void dialogDone(){
		if(loadNextLevelOnDialogDone){
			LoadNextLevel ();
		}
		if(enableMovementOnDialogDone){
			GameObject.Find("Player").GetComponent<TapToMove>().enableMovement();
		}
	}

	private void growthMax(){
		if(loadNextLevelOnGrowthMax){
			LoadNextLevel ();
		}
	}

	public void LoadNextLevel(){
		// Keeps repeated calls, such as growthMax arriving every frame, from starting more than
		// one transition.
		if(_levelLoading){
			return;
		}
		_levelLoading = true;
		StartCoroutine(LevelLoad());
		StartCoroutine(FadeAudio(fadeTime,Fade.Out));
	}

	IEnumerator LevelLoad(){
		GameObject.Find("FadePanel").GetComponent<Animator>().Play("PanelFadeOut");
		yield return new WaitForSeconds(fadeTime);
		SceneManager.LoadScene(nextScene);
	}

	IEnumerator FadeAudio(float timer, Fade fadeType){
		// Fade.Out lerps the volume from 1 down to 0.
		float start = fadeType == Fade.In? 0 : 1;
		float end = fadeType == Fade.In? 1.0f : 0.0f;
		float i = 0f;
		float step = (1.0f)/timer;

		while(i <= 1.0f){
			i+= step*Time.deltaTime;
			GameObject.Find("AudioController").GetComponent<AudioSource>().volume = Mathf.Lerp(start,end,i);
			yield return new WaitForSeconds(step*Time.deltaTime);
		}
	}

	private enum Fade{ 
		In,Out
	}
}
