// Does what Unity and the game's scenes would: builds each scene's objects with their inspector values,
// presses the Start button, clicks, delivers contacts and steps frames, printing what happens.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Each step advances time by this many seconds, so twenty steps make one second.
const float frame = 0.05f;
Vector3 screenCentre = new Vector3(400f, 300f, 0f);

TitleScreen title = new GameObject("TitleScreen").AddComponent<TitleScreen>();
// One step runs the title screen's Start before its button handler is called directly.
Engine.Step(frame);
title.startGame();
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);

// No scene is loaded here; the argument only names the scene the controller goes to next.
BuildDialogScene("1.2_dustsprites");
Animator fadePanel = GameObject.Find("FadePanel").GetComponent<Animator>();
AudioSource music = GameObject.Find("AudioController").GetComponent<AudioSource>();
// The dialog counts as over once the fade panel has been told to play PanelFadeOut.
ClickThroughDialog(() => fadePanel.state == "PanelFadeOut");
StepUntilSceneChanges();
Console.WriteLine($"Music volume: {music.volume:F2}");

SceneManager.LoadScene("1.7_anger");
Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
SceneFadeInOut sceneController = BuildDialogScene("1.8_anger2");
// These are set before any frame runs, so no Start or Update of the new objects sees the defaults.
sceneController.loadNextLevelOnDialogDone = false;
sceneController.enableMovementOnDialogDone = true;
sceneController.loadNextLevelOnGrowthMax = true;
music = GameObject.Find("AudioController").GetComponent<AudioSource>();

GameObject player = new GameObject("Player");
player.AddComponent<SpriteRenderer>();
player.AddComponent<Light>();
TapToMove tapToMove = player.AddComponent<TapToMove>();
// Movement stays off until the dialog is done; the next dialog loop waits for exactly this flag.
tapToMove.moveEnabled = false;
tapToMove.moveEffect = new GameObject("MoveEffect");
tapToMove.moveEffect.SetActive(false);
tapToMove.moveEffect.AddComponent<ParticleSystem>();
tapToMove.moveEffect.AddComponent<CFX_AutoDestructShuriken>();
CollisionGrowth growth = player.AddComponent<CollisionGrowth>();

new GameObject("GrowthCircle").AddComponent<SpriteRenderer>().transform.localScale = new Vector3(3f, 3f, 1f);
new GameObject("DashBarContainer");
Image dashBar = new GameObject("DashBar").AddComponent<Image>();
new GameObject("CrunchEffect").AddComponent<AudioSource>();

// Inactive, so frames skip it and GameObject.Find never returns it; the bite loop looks only for
// its clones, named Dust(Clone).
GameObject dust = new GameObject("Dust");
dust.SetActive(false);
dust.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
dust.AddComponent<SpriteRenderer>();
dust.AddComponent<MoveTowards>().obj = player;
dust.AddComponent<OffCameraAutoDestroy>();

GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
mainCamera.transform.position = new Vector3(0f, 0f, -10f);
mainCamera.AddComponent<Camera>();
mainCamera.AddComponent<SmoothCamera2D>().target = player.transform;
mainCamera.AddComponent<CameraSpawner>().objsToSpawn = new[] { dust };
GameObject spawner = new GameObject("Spawner");
spawner.transform.position = new Vector3(4f, 3f, 0f);
spawner.AddComponent<Spawner>().objToSpawn = dust;
new GameObject("Background").AddComponent<SmoothFollow>().target = player.transform;

ClickThroughDialog(() => tapToMove.moveEnabled);
MoveTo(0, new Vector3(600f, 450f, 0f), "Move");
MoveTo(1, new Vector3(100f, 300f, 0f), "Dash");
Console.WriteLine($"Dash bar: {dashBar.fillAmount:F2}");

int bites = 0;
// Each frame takes the first active dust clone and counts a bite only when it is within one unit
// of the player; bites is compared with growthTarget on each pass.
while (bites < growth.growthTarget) {
	Engine.Step(frame);
	GameObject food = GameObject.Find("Dust(Clone)");
	if (food != null && Vector3.Distance(food.transform.position, player.transform.position) < 1f) {
		// Contacts are not simulated, so the collision is sent by hand to every script on the
		// player.
		player.SendMessage("OnCollisionEnter2D", new Collision2D(food));
		bites++;
		Console.WriteLine($"Bite {bites}: player at {player.transform.position}, scale {player.transform.localScale}");
	}
}
StepUntilSceneChanges();
Console.WriteLine($"Music volume: {music.volume:F2}");
Console.WriteLine($"Dash bar: {dashBar.fillAmount:F2}");

// Returns the scene controller so the caller can set its flags before the next step.
SceneFadeInOut BuildDialogScene(string nextScene) {
	new GameObject("DialogBox").AddComponent<Text>();
	new GameObject("FadePanel").AddComponent<Animator>();
	new GameObject("AudioController").AddComponent<AudioSource>();
	SceneFadeInOut controller = new GameObject("SceneController").AddComponent<SceneFadeInOut>();
	controller.nextScene = nextScene;
	new GameObject("DialogController").AddComponent<DialogController>();
	return controller;
}

// Each round steps until the line stops changing, prints it, returns if dialogDone holds, and
// otherwise presses; the first step of the next round handles the press.
void ClickThroughDialog(Func<bool> dialogDone) {
	Text dialogBox = GameObject.Find("DialogBox").GetComponent<Text>();
	while (true) {
		string typed;
		do {
			typed = dialogBox.text;
			Engine.Step(frame);
		} while (dialogBox.text != typed);
		Console.WriteLine("  \"" + typed + "\"");
		if (dialogDone()) {
			return;
		}
		Input.Press(0, screenCentre);
	}
}

void StepUntilSceneChanges() {
	string scene = SceneManager.GetActiveScene().name;
	while (SceneManager.GetActiveScene().name == scene) {
		Engine.Step(frame);
	}
	Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
}

void MoveTo(int button, Vector3 screenPoint, string move) {
	// With the camera at (0, 0, -10), (600, 450) gives viewport (0.75, 0.75) and world (3.33,
	// 2.50), using half-width 6.67 and half-height 5; z then becomes the player's.
	Vector3 target = Camera.main.ScreenToWorldPoint(screenPoint);
	target.z = player.transform.position.z;
	Input.Press(button, screenPoint);
	// Waits for arrival, within the 1e-5 tolerance of Vector3 equality, and for the Light to go
	// off; the dash test shows it lit while dashing.
	while (player.transform.position != target || player.GetComponent<Light>().enabled) {
		Engine.Step(frame);
	}
	Console.WriteLine($"{move}: player at {player.transform.position}, scale {player.transform.localScale}");
}
