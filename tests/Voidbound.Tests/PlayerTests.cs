/*
 * Drives TapToMove through left and right clicks, the dash bar and the movement flags, and drives
 * CollisionGrowth through contacts and triggers sent with SendMessage. MakePlayer puts a camera,
 * dash bar, Light and effect template around TapToMove. MakeGrower puts a scene controller, crunch
 * sound and growth circle around CollisionGrowth, with a growth target of 2. The growth tests end
 * by checking that the next scene loads with the music faded out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest {
	static TapToMove MakePlayer() {
		MakeCamera();
		Make<Image>("DashBar");
		TapToMove player = Make<TapToMove>("Player");
		player.gameObject.AddComponent<Light>();
		player.moveEffect = Prefab("MoveEffect");
		Steps(1);
		return player;
	}

	CollisionGrowth MakeGrower() {
		MakeSceneController("next").loadNextLevelOnGrowthMax = true;
		Make<AudioSource>("CrunchEffect");
		Sprite("GrowthCircle", 3f);
		CollisionGrowth player = Sprite("Player", 1f).AddComponent<CollisionGrowth>();
		player.growthTarget = 2f;
		return player;
	}

	static void Touch(Component player, GameObject other) => player.SendMessage("OnCollisionEnter2D", new Collision2D(other));

	[Fact]
	public void LeftClickMovesTowardThePointLeavesAnEffectAndFacesThatWay() {
		TapToMove player = MakePlayer();
		// (200, 300) is a quarter of the width left of centre: (0.25 - 0.5) * 2 * 6.67 = -3.33,
		// with the camera at the origin.
		Vector3 point = new Vector3(-10f / 3f, 0f, 0f);
		Click(0, 200f, 300f);
		// One frame covers 2 of the 3.33 units, so the following frame arrives.
		Assert.Equal(new Vector3(-2f, 0f, 0f), player.transform.position);
		Assert.Equal(point, GameObject.Find("MoveEffect(Clone)").transform.position);
		Assert.Equal(-1f, player.transform.localScale.x);
		Steps(1);
		Assert.Equal(point, player.transform.position);
	}

	[Fact]
	public void RightClickWithAFullBarDashesAndTheBarRefillsOverFiveSeconds() {
		TapToMove player = MakePlayer();
		Light light = player.GetComponent<Light>();
		Image dashBar = GameObject.Find("DashBar").GetComponent<Image>();
		Click(1, 600f, 300f);
		Assert.True(light.enabled);
		// 21 frames, 1.05 seconds, finish the dash to x = 3.33 and leave the bar near empty.
		Steps(21);
		Assert.Equal(new Vector3(10f / 3f, 0f, 0f), player.transform.position);
		Assert.False(light.enabled);
		Assert.InRange(dashBar.fillAmount, 0f, 0.05f);
		// 90 more frames (4.5 s) refill about 0.9 of the bar, so the next right click finds it not
		// full and does not dash.
		Steps(90);
		Assert.InRange(dashBar.fillAmount, 0.85f, 0.95f);
		Click(1, 600f, 300f);
		Assert.False(light.enabled);
		// After 10 more frames, about five seconds have passed since the dash ended, and the bar
		// is full.
		Steps(10);
		Assert.True(dashBar.fillAmount >= 1f);
	}

	[Fact]
	public void ClicksDoNothingWhileMovementIsOff() {
		TapToMove player = MakePlayer();
		player.moveEnabled = false;
		Click(0, 600f, 300f);
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.Null(GameObject.Find("MoveEffect(Clone)"));
	}

	[Fact]
	public void DashBarContainerIsHiddenWithoutDash() {
		new GameObject("DashBarContainer");
		TapToMove player = Make<TapToMove>("Player");
		player.gameObject.AddComponent<Light>();
		player.dashEnabled = false;
		Steps(1);
		Assert.Null(GameObject.Find("DashBarContainer"));
	}

	[Fact]
	public void EatingSmallerObjectsGrowsThePlayerUntilTheNextLevelLoads() {
		CollisionGrowth player = MakeGrower();
		GameObject circle = GameObject.Find("GrowthCircle");
		GameObject dust = Sprite("Dust", 0.5f);
		Steps(1);
		Touch(player, dust);
		// Eaten objects are destroyed at once, so the Object == null check holds before any
		// further frame.
		Assert.True(dust == null);
		Assert.True(GameObject.Find("CrunchEffect").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new Vector3(2f, 2f, 1f), player.transform.localScale);
		Assert.Equal(new Vector3(2.5f, 2.5f, 1f), circle.transform.localScale);
		Steps(1);
		// One bite out of two does not start the fade.
		Assert.Null(fadePanel.state);
		Touch(player, Sprite("Dust", 0.5f));
		Steps(1);
		Assert.Equal(new Color(44f / 255f, 178f / 255f, 153f / 255f, 1f), circle.GetComponent<SpriteRenderer>().color);
		// The second bite reaches growthTarget; 41 more frames, about two seconds, complete the
		// fade and the load.
		Steps(41);
		Assert.Equal("next", SceneManager.GetActiveScene().name);
		Assert.Equal(0f, music.volume, 3);
	}

	[Fact]
	public void ImmuneAndLargerObjectsAreNotEatenAndALeftFacingPlayerStaysLeft() {
		CollisionGrowth player = MakeGrower();
		player.showGrowthCircle = false;
		GameObject immune = Sprite("Dust", 0.5f);
		immune.tag = "Immune";
		GameObject larger = Sprite("Rock", 2f);
		Steps(1);
		Assert.Equal(0f, GameObject.Find("GrowthCircle").GetComponent<SpriteRenderer>().color.a);
		Touch(player, immune);
		Touch(player, larger);
		Assert.True(immune != null && larger != null);
		Assert.Equal(new Vector3(1f, 1f, 1f), player.transform.localScale);
		// A negative x scale, facing left, keeps its sign when the player grows.
		player.transform.localScale = new Vector3(-1f, 1f, 1f);
		Touch(player, Sprite("Dust", 0.5f));
		Assert.Equal(new Vector3(-2f, 2f, 1f), player.transform.localScale);
	}

	[Fact]
	public void OnlyALevelEnderTriggerLoadsTheNextLevel() {
		CollisionGrowth player = MakeGrower();
		player.SendMessage("OnTriggerStay2D", Make<Collider2D>("Asteroid"));
		Assert.Null(fadePanel.state);
		// A name with a copy number still counts as a level ender.
		Collider2D levelEnder = Make<Collider2D>("LevelEnder (1)");
		for (int step = 0; step < 10; step++) {
			player.SendMessage("OnTriggerStay2D", levelEnder);
			Steps(1);
		}
		Assert.Equal("PanelFadeOut", fadePanel.state);
		Steps(31);
		Assert.Equal("next", SceneManager.GetActiveScene().name);
		Assert.Equal(0f, music.volume, 3);
	}
}
