using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests {
	[Fact]
	public void StartButtonLoadsTheIntro() {
		new GameObject("TitleScreen").AddComponent<TitleScreen>().startGame();
		Assert.Equal("1.1_intro", SceneManager.GetActiveScene().name);
	}
}
