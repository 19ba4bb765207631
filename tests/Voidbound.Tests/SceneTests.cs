/*
 * Tests the title screen, dialog typing and SceneFadeInOut, using the two dialog lines of the
 * apathy scene. StartDialog loads the named scene before building the dialog objects, so the lines
 * shown depend on that name. It then runs one frame so typing has begun.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest {
	const string firstLine = "No matter how large I grow I can't find my home! I am getting tired.";
	const string lastLine = "I might... need to rest for a bit...";

	Text StartDialog(string scene) {
		SceneManager.LoadScene(scene);
		MakeSceneController("next");
		Text dialogBox = Make<Text>("DialogBox");
		Make<DialogController>("DialogController");
		Steps(1);
		return dialogBox;
	}

	[Fact]
	public void StartButtonLoadsTheIntro() {
		new GameObject("TitleScreen").AddComponent<TitleScreen>().startGame();
		Assert.Equal("1.1_intro", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void DialogTypesEachLineAndReportsDoneAfterTheLast() {
		Text dialogBox = StartDialog("1.9_apathy");
		// One character appears per frame.
		Assert.Equal("N", dialogBox.text);
		Steps(1);
		Assert.Equal("No", dialogBox.text);
		Steps(firstLine.Length);
		Assert.Equal(firstLine, dialogBox.text);
		Assert.Null(fadePanel.state);
		// Moving on to the last line already reports done, so the fade starts while that line
		// types.
		Click(0, 400f, 300f);
		Assert.Equal("I", dialogBox.text);
		Assert.Equal("PanelFadeOut", fadePanel.state);
	}

	[Fact]
	public void ClickWhileTypingShowsTheLineAndClickAfterTheLastEmptiesTheBox() {
		Text dialogBox = StartDialog("1.9_apathy");
		Click(0, 400f, 300f);
		Assert.Equal(firstLine, dialogBox.text);
		Click(0, 400f, 300f);
		Click(0, 400f, 300f);
		Assert.Equal(lastLine, dialogBox.text);
		Click(0, 400f, 300f);
		Assert.Equal("", dialogBox.text);
	}

	[Fact]
	public void SceneWithoutDialogShowsNothingAndNeverReportsDone() {
		// No dialog lines exist for this scene name.
		Text dialogBox = StartDialog("title");
		Click(0, 400f, 300f);
		Steps(10);
		Assert.True(string.IsNullOrEmpty(dialogBox.text));
		Assert.Null(fadePanel.state);
	}

	[Fact]
	public void LoadNextLevelFadesOutAndLoadsTheNextSceneAfterFadeTime() {
		MakeSceneController("next").LoadNextLevel();
		Assert.Equal("PanelFadeOut", fadePanel.state);
		// After 38 frames (1.9 s) the old scene remains and the music is almost silent; by 42
		// frames (2.1 s) the next scene is loaded.
		Steps(38);
		Assert.Equal("test", SceneManager.GetActiveScene().name);
		Assert.InRange(music.volume, 0.01f, 0.1f);
		Steps(4);
		Assert.Equal("next", SceneManager.GetActiveScene().name);
		Assert.Equal(0f, music.volume, 3);
	}

	[Fact]
	public void DialogDoneWithoutLoadingOnlyEnablesMovement() {
		SceneFadeInOut controller = MakeSceneController("next");
		controller.loadNextLevelOnDialogDone = false;
		controller.enableMovementOnDialogDone = true;
		TapToMove player = Make<TapToMove>("Player");
		player.moveEnabled = false;
		controller.SendMessage("dialogDone");
		Assert.True(player.moveEnabled);
		Assert.Null(fadePanel.state);
	}
}
