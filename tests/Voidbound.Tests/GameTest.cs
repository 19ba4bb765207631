/*
 * Base for the xunit test classes, which run one at a time because the engine's state is static.
 * Each test's constructor empties the scene under the name "test" and runs one frame. Helpers
 * build objects, step 0.05-second frames and press buttons, and MakeSceneController keeps the fade
 * panel and music source in fields for later asserts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest {
	protected Animator fadePanel;
	protected AudioSource music;

	protected GameTest() {
		SceneManager.LoadScene("test");
		Engine.Step(0.05f);
	}

	protected static void Steps(int frames) {
		for (int i = 0; i < frames; i++) {
			Engine.Step(0.05f);
		}
	}

	/// <summary>
	/// A press lasts only through the next step, which runs at once.
	/// </summary>
	protected static void Click(int button, float x, float y) {
		Input.Press(button, new Vector3(x, y, 0f));
		Engine.Step(0.05f);
	}

	protected static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	protected static GameObject Sprite(string name, float scale) {
		GameObject sprite = new GameObject(name);
		sprite.AddComponent<SpriteRenderer>();
		sprite.transform.localScale = new Vector3(scale, scale, 1f);
		return sprite;
	}

	/// <summary>
	/// Inactive, so its scripts never run; tests use it only as something to copy.
	/// </summary>
	protected static GameObject Prefab(string name) {
		GameObject prefab = Sprite(name, 0.5f);
		prefab.SetActive(false);
		return prefab;
	}

	protected static Camera MakeCamera() {
		Camera camera = Make<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		return camera;
	}

	protected SceneFadeInOut MakeSceneController(string nextScene) {
		fadePanel = Make<Animator>("FadePanel");
		music = Make<AudioSource>("AudioController");
		SceneFadeInOut controller = Make<SceneFadeInOut>("SceneController");
		controller.nextScene = nextScene;
		return controller;
	}
}
