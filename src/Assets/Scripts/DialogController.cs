/*
 * Shows the active scene's lines one at a time in a UI Text named DialogBox, typing each out
 * letter by letter. _dialogDict maps scene names to line arrays and dialogPtr walks the current
 * array; each click either finishes the line being typed, starts the next one, or, after the last
 * line, clears the box. When the last line starts, the SceneController's SceneFadeInOut is sent
 * dialogDone, which can load the next scene or enable player movement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogController : MonoBehaviour {
	//dialog for each scene
	private Dictionary<string, string[]> _dialogDict = new Dictionary<string, string[]> ();

	/// <summary>
	/// Index of the next line to show in the current scene's array; it only ever increases.
	/// </summary>
	private int dialogPtr;
	/// <summary>
	/// Set once the last line of the scene has been started, after which clicks only clear the
	/// text.
	/// </summary>
	private bool _dialogDone;
	/// <summary>
	/// True while typeText is still appending characters; a click in this state completes the line
	/// instead of advancing.
	/// </summary>
	private bool _typing;

	private Text dialogBox;
	/// <summary>
	/// Full text of the line being typed, used to fill the box at once when typing is cut short.
	/// </summary>
	private string dialog;

	// Use this for initialization
	void Start () {
		// Requires a GameObject named DialogBox with a Text component in every scene that uses
		// this script.
		dialogBox = GameObject.Find("DialogBox").GetComponent<Text>();
		//add dialog
		_dialogDict.Add ("1.1_intro", new string[]{"My life is simple, happy, free...(click to advance dialog)",
													"We the space dust spend our days circling our home and calling out to our mighty protector to come play with us as we make shadow puppets across the sky...",
													"We love our protector. He is mighty and strong, but so kind. Sometimes when the elders become too large, they go join the Protector and he keeps them safe...",
													"My family, my friends, and our protector living peacefully forever...",
													"Forever..."});

		// Keys must match scene names exactly, since showNextDialog looks lines up by the active
		// scene's name; a scene with no key shows nothing.
		_dialogDict.Add ("1.2_dustsprites", new string[]{"Come play with us!!",
															"Today we are going to make shadow puppets using the light from our protector!",
															"Our protector thinks it’s fun to make silly faces, too."});
		_dialogDict.Add ("1.3_dustsprites2", new string[]{"Yay we made a happy face!",
															"What should we play next?",
															"Wait!! What is going on?"});

		_dialogDict.Add ("1.4_blackhole", new string[]{"What's happening to the Protector?",
														"It looks like he is going to explode",
														"OH NO MY FRIENDS!",
														"Somebody help me!!"});
		_dialogDict.Add ("1.5_blackhole2", new string[]{"NO! My friends! Where is the Protector?",
														"Why is this thing sucking everything in? Why isn’t the Protector saving everyone?!",
														"Why is this happening?"});

		_dialogDict.Add ("1.6_newsystem", new string[]{"Where, am I? What is this place? I can't see the way home and everything is unknown here.",
														"The Protector isn't here. I wonder where he has gone? Why would he leave us?",
														"Why would such a thing happen to our home?  The Protector kept us safe for so long.",
														"He betrayed us. But right now I have to get home, I need to find my friends and family...",
														"I am scared and lost..."});

		_dialogDict.Add ("1.7_anger", new string[]{"Nobody will help me. They are all so cold and angry and I need to get home!",
													"I cannot get their attention like this! I need to get bigger to see where my home is!",
													"I will make them help me!"});

		_dialogDict.Add ("1.8_anger2", new string[]{"I hate this place, I hate the Protector! He took my family from me...",
													"When I get home, I will find him and show him we don't need him anymore!",
													"Nothing will stand in my way..."});

		_dialogDict.Add("1.9_apathy", new string[]{"No matter how large I grow I can't find my home! I am getting tired.",
													"I might... need to rest for a bit..."});

		_dialogDict.Add("1.10_change", new string[]{"What's happening? It is so bright and I can see so far now... Am I... a Protector now?",
													"Now that I'm a Protector, maybe I can find my way home..."});

		_dialogDict.Add("1.11_home", new string[]{"Time passes slowly and I have had many join me to help me find my way home, but I still cannot see the way.",
													"Though I love watching the little ones play, they remind me of when I was small; remind me of my home.",
													"Maybe it is not so bad here..."});

		_dialogDict.Add("1.12_older", new string[]{"I feel tired more often now, but I have come to love my new home. The young ones play and dance for me, and I shine on them often.",
													"They keep my spirits high, even though I have given up finding my way home",
													"Like the Protector of my youth, the elders come to join me when they become too large for home...",
													"I will never betray them as I was betrayed. I will protect them forever...",
													"But I am tired, I will rest a bit..."});

		_dialogDict.Add("1.13_resolve", new string[]{"What is going on?",
														"Why am I getting dark? Why does it feel so cold?",
														"No! I am being pulled away from my home! Not again!",
														"I won't leave them. I cannot leave them alone like the Protector left me so long ago!",
														"I will not lose my home again!"});

		_dialogDict.Add("1.14_resolution", new string[]{"No...",
														"This cannot be...",
														"I am so desperate to hold on that I pulling them from their home...",
														"I finally understand now. Our protector didn't betray us, he was trying to stay with us forever.",
														"How could I have been so blind...",
														"I think it is time to let go, this has to stop, my time is at an end..."});

		// Each ellipsis is its own line, so each one takes a separate click to pass.
		_dialogDict.Add("1.15_end", new string[]{"I think I can finally forgive the Protector.",
													"We were a family; we were happy together!",
													"But all along the Protector was just like me. Trying to get home.",
													"I worry about my old home and what happened to my new home.",
													"...",
													"I hope they will forgive me.",
													"...",
													"......",
													"......",
													"......",
													"......"});

		_dialogDict.Add("1.16_end2", new string[]{"Where, am I? What is this place? I can't see the way home and everything is unknown here.",
													"The Protector isn't here. I wonder where he has gone? Why would he leave us?",
													"The Protector kept us safe for so long!",
													"He betrayed us. But right now I have to get home, I need to find my friends and family..."});

		_dialogDict.Add("1.17_thanks", new string[]{"So just like the space dust before him, he went on a journey...",
													"Thanks for playing!",
													"We hope you enjoyed Voidbound our Ludum Dare 34 Game!",
													"Credits:",
													"@ExampleGameStudio",
													"@ExampleComposer",
													"@ExampleArtist",
													"and ... examplecoder aka coderalias aka ExampleCoderNickname",
													":)"});
		// The first line appears as soon as the scene starts, without a click.
		showNextDialog ();
	}
	
	// Update is called once per frame
	void Update () {
		detectLeftClick();
	}

	//checks for left clicking
	void detectLeftClick(){
		// && binds tighter than ||, so this fires on either a new first touch or a left mouse
		// press.
		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)){
			if(_typing){
				// Stopping typeText and writing the whole line at once skips the rest of the
				// typing.
				StopAllCoroutines();
				dialogBox.text = dialog;
				_typing = false;
			}else if(!_dialogDone){
				showNextDialog();
			}else{
				dialogBox.text = string.Empty;
			}
		}
	}

	void showNextDialog(){
		_typing = true;
		string sceneName = SceneManager.GetActiveScene().name;
		if(_dialogDict.ContainsKey(sceneName)){ 
			dialog = _dialogDict[sceneName][dialogPtr];
			dialogBox.text = string.Empty;
			StartCoroutine(typeText());
			dialogPtr++;
			if(dialogPtr >= _dialogDict[sceneName].Length){
				_dialogDone = true;
				// SendMessage reaches the private dialogDone method by name; it fires as soon as
				// the last line begins typing, not when it finishes.
				GameObject.Find("SceneController").GetComponent<SceneFadeInOut>().SendMessage("dialogDone");
			}
		}
	}

	//types each letter one by one
	IEnumerator typeText(){
		// Waiting 0.05 s per character means a 40-character line takes about 2 s to appear.
		foreach (char l in dialog) {
			dialogBox.text += l;
			yield return new WaitForSeconds (0.05f);
		}
		// Only reached when typing runs to the end; a click that stops the coroutine clears
		// _typing itself.
		_typing = false;
	}
}
