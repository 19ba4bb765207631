/*
 * Tests the world scripts: timed spawners, movers, off-camera cleanup, camera following and
 * effects that destroy themselves. Each test makes its objects, steps 0.05-second frames and
 * checks positions or whether objects still exist. Frames are counted on both sides of each timer,
 * so for a one-second timer 19 frames are too soon and 21 are enough.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest {
	static Transform Target(float x, float y) {
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(x, y, 0f);
		return target;
	}

	[Fact]
	public void SpawnerCopiesItsPrefabAtItsPositionEverySpawnTimer() {
		Spawner spawner = Make<Spawner>("Spawner");
		spawner.transform.position = new Vector3(2f, 1f, 0f);
		spawner.spawnTimer = 1f;
		spawner.objToSpawn = Prefab("Dust");
		Steps(19);
		Assert.Null(GameObject.Find("Dust(Clone)"));
		Steps(2);
		GameObject first = GameObject.Find("Dust(Clone)");
		Assert.Equal(spawner.transform.position, first.transform.position);
		// Destroying the first clone does not stop later spawns.
		Object.Destroy(first);
		Steps(20);
		Assert.NotNull(GameObject.Find("Dust(Clone)"));
	}

	[Fact]
	public void CameraSpawnerSpawnsJustOutsideTheViewAtZeroDepth() {
		Camera camera = MakeCamera();
		CameraSpawner spawner = camera.gameObject.AddComponent<CameraSpawner>();
		spawner.spawnTimer = 1f;
		spawner.objsToSpawn = new[] { Prefab("Dust") };
		Steps(19);
		Assert.Null(GameObject.Find("Dust(Clone)"));
		Steps(2);
		Vector3 position = GameObject.Find("Dust(Clone)").transform.position;
		Vector3 view = camera.WorldToViewportPoint(position);
		Assert.Equal(0f, position.z);
		// The spawn point is outside the view but within 0.11 of its edges, in viewport units.
		Assert.True(view.x < 0f || view.x > 1f || view.y < 0f || view.y > 1f);
		Assert.InRange(view.x, -0.11f, 1.11f);
		Assert.InRange(view.y, -0.11f, 1.11f);
	}

	[Fact]
	public void SpawnersWithNothingToSpawnMakeNothing() {
		Make<Spawner>("Spawner").spawnTimer = 0.1f;
		CameraSpawner spawner = MakeCamera().gameObject.AddComponent<CameraSpawner>();
		spawner.spawnTimer = 0.1f;
		spawner.objsToSpawn = new GameObject[0];
		// Passes as long as stepping throws nothing.
		Steps(10);
	}

	[Fact]
	public void MoveTowardsFollowsItsObjectOrGoesToItsPointAndIsDestroyedThere() {
		MoveTowards follower = Make<MoveTowards>("Follower");
		follower.obj = Target(2f, 0f).gameObject;
		MoveTowards walker = Make<MoveTowards>("Walker");
		walker.point = new Vector3(0f, -1f, 0f);
		walker.destroyAtDestination = true;
		Steps(1);
		// Both move 0.2 units per 0.05 s frame.
		Assert.Equal(new Vector3(0.2f, 0f, 0f), follower.transform.position);
		Assert.Equal(new Vector3(0f, -0.2f, 0f), walker.transform.position);
		// The walker reaches (0, -1) after five frames and is destroyed; the follower, two units
		// away, needs ten.
		Steps(10);
		Assert.True(walker == null);
		Assert.True(follower != null);
		Assert.Equal(new Vector3(2f, 0f, 0f), follower.transform.position);
	}

	[Fact]
	public void DelayedMoveTowardsStaysPutUntilItsTimerRunsOut() {
		MoveTowards mover = Make<MoveTowards>("Mover");
		mover.point = new Vector3(1f, 0f, 0f);
		mover.delayMovement = true;
		mover.delayTimer = 1f;
		Steps(19);
		Assert.Equal(Vector3.zero, mover.transform.position);
		Steps(2);
		Assert.NotEqual(Vector3.zero, mover.transform.position);
	}

	[Fact]
	public void OffCameraObjectIsDestroyedAfterItsTimerUnlessItComesBackIntoView() {
		MakeCamera();
		GameObject dust = Sprite("Dust", 0.5f);
		// At x = 20 the viewport x is 20 / 6.67 / 2 + 0.5 = 2, well off screen.
		dust.transform.position = new Vector3(20f, 0f, 0f);
		dust.AddComponent<OffCameraAutoDestroy>().destroyTimer = 1f;
		Steps(10);
		dust.transform.position = Vector3.zero;
		// One frame back in view restarts the timer, so the next 19 frames off screen are not
		// enough.
		Steps(1);
		dust.transform.position = new Vector3(20f, 0f, 0f);
		Steps(19);
		Assert.True(dust != null);
		Steps(2);
		Assert.True(dust == null);
	}

	[Fact]
	public void SmoothCameraComesToCentreOnItsTarget() {
		Camera camera = MakeCamera();
		camera.gameObject.AddComponent<SmoothCamera2D>().target = Target(3f, 2f);
		Steps(40);
		Assert.Equal(new Vector3(3f, 2f, -10f), camera.transform.position);
	}

	[Fact]
	public void SmoothFollowBringsTheTargetToTheCentreOfMainCamerasView() {
		Camera camera = MakeCamera();
		camera.gameObject.AddComponent<SmoothFollow>().target = Target(-3f, 1f);
		Steps(40);
		// Viewport z is 10 because the camera stays at z = -10 while centring on the target.
		Assert.Equal(new Vector3(0.5f, 0.5f, 10f), camera.WorldToViewportPoint(new Vector3(-3f, 1f, 0f)));
	}

	[Fact]
	public void EffectIsDestroyedOnceItsParticlesAreDeadOrOnlyDeactivated() {
		GameObject effect = new GameObject("Effect");
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<CFX_AutoDestructShuriken>();
		GameObject kept = new GameObject("Kept");
		kept.AddComponent<ParticleSystem>();
		kept.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		// 15 frames (0.75 s) fall within the one-second particle duration; 35 frames (1.75 s) are
		// past it.
		Steps(15);
		Assert.NotNull(GameObject.Find("Effect"));
		Assert.NotNull(GameObject.Find("Kept"));
		Steps(20);
		Assert.True(effect == null);
		Assert.Null(GameObject.Find("Kept"));
		// The deactivated effect still exists, but Find skips inactive objects.
		Assert.True(kept != null);
	}
}
