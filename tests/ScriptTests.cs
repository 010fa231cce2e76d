/*
 * Tests that run game scripts frame by frame through Host, each building its objects in code,
 * stepping time with Run in fixed 1/60 s frames, then checking positions, flags and logs. Static
 * state such as Screen size and LevelManager.playerNearBoss lives across tests, so the constructor
 * resets it and the assembly attribute turns off parallel runs that would share it. Make,
 * MakeCamera, MakeBoss and MakeLaser build common setups, and AssertShakes checks that a camera
 * shake ends with the camera back exactly where it started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each script run as the host runs it: objects built in code, frames stepped by Host.
/// </summary>
public class ScriptTests {
	/// <summary>
	/// One frame at 60 frames per second; Run turns every duration into a whole number of these
	/// frames.
	/// </summary>
	const float Dt = 1 / 60f;

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every one; the letterbox test
	/// overwrites Screen itself, and the laser tests read playerNearBoss, so both need this known
	/// baseline.
	/// </summary>
	public ScriptTests () {
		Host.Clear ();
		Screen.width = 1024;
		Screen.height = 768;
		LevelManager.playerNearBoss = false;
	}

	static void Run (float seconds) {
		// Rounding keeps float division from losing a frame: 0.1 / (1/60) gives 6 frames and 0.45
		// gives 27, even if the quotient lands just below the whole number.
		for (int i = 0; i < Math.Round (seconds / Dt); i++)
			Host.Frame (Dt);
	}

	/// <summary>
	/// The position given is a world position even when a parent is set, so Make("head", 0, 3,
	/// boss) puts the head at world (0, 3).
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, GameObject parent = null) {
		var go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3 (x, y, 0);
		return go;
	}

	static Camera MakeCamera () {
		return Make ("camera").AddComponent<Camera> ();
	}

	/// <summary>
	/// Each component is compared to three decimal places, since stepped motion and float maths
	/// rarely land on exact values.
	/// </summary>
	static void AssertNear (Vector3 expected, Vector3 actual) {
		Assert.Equal (expected.x, actual.x, 3);
		Assert.Equal (expected.y, actual.y, 3);
		Assert.Equal (expected.z, actual.z, 3);
	}

	/// <summary>The camera moves for just under seconds, then stands exactly where it was.</summary>
	static void AssertShakes (Action start, float seconds) {
		// Camera.main must already exist, so every caller creates a camera first.
		var camera = Camera.main.transform;
		var before = camera.position;
		start ();
		// With seconds = 2 the camera is checked as still moving at 1.95 s, then checked as
		// exactly back in place at 2.05 s.
		Run (seconds - 0.05f);
		Assert.NotEqual (before.x, camera.position.x);
		Run (0.1f);
		Assert.Equal (before.x, camera.position.x);
		Assert.Equal (before.y, camera.position.y);
		Assert.Equal (before.z, camera.position.z);
	}

	static Boss MakeBoss () {
		// The camera starts at x = 1, which lets the phase tests detect any move it should not
		// make.
		MakeCamera ().transform.position = new Vector3 (1, 2, -10);
		var boss = Make ("boss").AddComponent<Boss> ();
		boss.bossAnimator = boss.gameObject.AddComponent<Animator> ();
		boss.roarSource = boss.gameObject.AddComponent<AudioSource> ();
		boss.head = Make ("head", 0, 3, boss.gameObject);
		boss.head.AddComponent<CollisionEvents> ();
		// The head carries a trigger collider, so a collider moved to (0, 3) reaches the boss
		// through CollisionEvents.
		boss.head.AddComponent<Collider2D> ().isTrigger = true;
		return boss;
	}

	[Fact]
	public void ClickDropsOneBlockInFrontOfTheCamera () {
		MakeCamera ();
		var spawner = Make ("spawner").AddComponent<instantiate> ();
		spawner.Block = Host.Prefab (Make ("Block")).transform;
		Input.mousePosition = new Vector3 (512, 384, 0);
		Host.Press ("Fire1");
		Run (0.5f);
		var block = Assert.Single (Host.Objects, o => o.name == "Block(Clone)");
		// The mouse sits at the centre of the 1024 by 768 screen, so the block is expected on the
		// camera axis with x and y at 0.
		AssertNear (new Vector3 (0, 0, 12.48309f), block.transform.position);
	}

	[Fact]
	public void FirstTriggerOnTheHeadStartsMusicAndPhaseOneOnce () {
		var audio = Make ("audio").AddComponent<AudioManager> ();
		audio.music = audio.gameObject.AddComponent<AudioSource> ();
		var boss = MakeBoss ();
		var bullet = Make ("bullet");
		bullet.AddComponent<Collider2D> ();
		// The bullet first stays at the origin, away from the head, to show nothing starts until
		// it overlaps.
		Run (0.1f);
		Assert.False (audio.music.isPlaying);
		bullet.transform.position = new Vector3 (0, 3, 0);
		Run (0.1f);
		Assert.True (audio.music.isPlaying);
		Assert.Equal ("intro", boss.bossAnimator.lastTrigger);
		// Clearing the trigger and then moving the bullet off and back onto the head shows that a
		// second entry starts nothing.
		boss.bossAnimator.lastTrigger = null;
		bullet.transform.position = Vector3.zero;
		Run (0.1f);
		bullet.transform.position = new Vector3 (0, 3, 0);
		Run (0.1f);
		Assert.Null (boss.bossAnimator.lastTrigger);
	}

	[Fact]
	public void PhaseOneShakesSevenSecondsAndZoomsInOverFive () {
		var boss = MakeBoss ();
		var camera = Camera.main;
		// Inside the action 2.5 + 2.55 = 5.05 s pass, and AssertShakes adds 7 - 5.05 = 1.95 s, so
		// the shake is checked as still running just before 7 s from StartPhase and as over at
		// 7.05 s.
		AssertShakes (() => {
			boss.StartPhase (1);
			Assert.Equal ("intro", boss.bossAnimator.lastTrigger);
			Run (2.5f);
			Assert.InRange (camera.orthographicSize, 5.1f, 6f);
			Run (2.55f);
			Assert.Equal (6.05f, camera.orthographicSize, 3);
		}, 7 - 5.05f);
	}

	[Fact]
	public void PhaseTwoZoomsOutAndOtherPhasesDoNothing () {
		var boss = MakeBoss ();
		var camera = Camera.main;
		// Phase 3 runs first to show it changes neither size, trigger nor camera x before phase 2
		// is tried.
		boss.StartPhase (3);
		Run (1);
		Assert.Equal (5f, camera.orthographicSize);
		Assert.Null (boss.bossAnimator.lastTrigger);
		Assert.Equal (1f, camera.transform.position.x);
		boss.StartPhase (2);
		Run (2.5f);
		// Phase 2 is expected to move the size from 5 to 9.1 over about five seconds, part way at
		// 2.5 s.
		Assert.InRange (camera.orthographicSize, 5.1f, 9f);
		Run (2.55f);
		Assert.Equal (9.1f, camera.orthographicSize, 3);
	}

	[Fact]
	public void AnimationEventsFadeTheMaskRoarAndShake () {
		var boss = MakeBoss ();
		boss.waterMask = Make ("waterMask", 0, 0, boss.gameObject);
		boss.waterMask.AddComponent<SpriteRenderer> ();
		boss.waterRippleParticles = boss.waterMask.AddComponent<ParticleSystem> ();
		boss.waterRippleParticles.Play ();
		boss.bodyParent = Make ("body", 0, 0, boss.gameObject);
		var layers = new[] { boss.bodyParent, Make ("arm", 0, 0, boss.bodyParent), Make ("hand", 0, 0, Make ("wrist", 0, 0, boss.bodyParent)) }
			.Select (go => go.AddComponent<SpriteRenderer> ()).ToArray ();
		foreach (var sr in layers)
			sr.sortingLayerName = "Water";

		boss.gameObject.SendMessage ("HideWaterMask");
		// One extra frame beyond 0.1 s lets the fade's last step land on alpha 0.
		Run (0.1f + Dt);
		Assert.Equal (0f, boss.waterMask.renderer.material.color.a);
		Assert.False (boss.waterRippleParticles.isPlaying);
		// Only the body root keeps the Water layer; its child and grandchild are both expected on
		// Default.
		Assert.Equal (new[] { "Water", "Default", "Default" }, layers.Select (sr => sr.sortingLayerName));

		var mouthOpened = false;
		boss.mouthOpenAction = () => mouthOpened = true;
		AssertShakes (() => boss.gameObject.SendMessage ("Scream"), 2);
		Assert.True (mouthOpened);
		Assert.True (boss.roarSource.isPlaying);
		// A second Scream with no mouth action shows the shake still runs when the delegate is
		// null.
		boss.mouthOpenAction = null;
		AssertShakes (() => boss.gameObject.SendMessage ("Scream"), 2);
		AssertShakes (() => boss.gameObject.SendMessage ("Smash"), 1);
		AssertShakes (() => boss.gameObject.SendMessage ("ShortShake"), 0.5f);
	}

	[Fact]
	public void BossMovesPlayTheirAnimations () {
		var boss = MakeBoss ();
		var states = new List<string> ();
		foreach (var move in new Action[] { boss.OpenMouth, boss.CloseMouth, boss.SmashLeft, boss.SmashRight, boss.Die }) {
			move ();
			states.Add (boss.bossAnimator.lastState);
		}
		Assert.Equal (new[] { "PhaseOneLaserStart", "PhaseOneLaserEnd", "LSmash", "RSmash", "DieAnimation" }, states);
	}

	[Fact]
	public void BreakableShakesOnEachHitAndBreaksOnTheLast () {
		MakeCamera ();
		var crate = Make ("crate");
		var breakable = crate.AddComponent<Breakable> ();
		breakable.hits = 2;
		var particles = crate.AddComponent<ParticleSystem> ();
		var piece = Make ("piece", 0, 0, crate);
		var collider = piece.AddComponent<Collider2D> ();
		var renderer = piece.AddComponent<SpriteRenderer> ();

		// The first hit shakes the camera for 0.2 s and takes hits from 2 to 1 without breaking.
		AssertShakes (breakable.Hit, 0.2f);
		Assert.Equal (1, breakable.hits);
		Assert.False (breakable.IsBroken);

		breakable.Hit ();
		Assert.True (breakable.IsBroken);
		Assert.Equal (0, breakable.hits);
		Assert.True (particles.isPlaying);
		Assert.False (collider.enabled);
		Assert.False (renderer.enabled);
		// After 4 frames the renderer is back on; at 13 frames (about 0.217 s) the crate still
		// exists, and at 16 frames (about 0.267 s) Unity's overloaded equality reports it
		// destroyed.
		Run (4 * Dt);
		Assert.True (renderer.enabled);
		Run (0.15f);
		Assert.True (crate != null);
		Run (0.05f);
		Assert.True (crate == null);
	}

	[Theory]
	[InlineData (1024, 768, 0, 0.0833f, 1, 0.8333f)]
	[InlineData (1920, 1080, 0.05f, 0, 0.9f, 1)]
	public void LetterboxKeepsASixteenByTenArea (int width, int height, float x, float y, float w, float h) {
		// At 1024 by 768 the ratio 1.33 is below 1.6, so the width stays full and the height is
		// 1024 / 1.6 = 640, or 0.8333 of 768, centred with y = 0.0833; at 1920 by 1080 the width
		// is 1080 × 1.6 = 1728, or 0.9, with x = 0.05.
		Screen.width = width;
		Screen.height = height;
		var camera = MakeCamera ();
		camera.gameObject.AddComponent<CameraLetterbox> ();
		Run (Dt);
		Assert.Equal (x, camera.rect.x, 3);
		Assert.Equal (y, camera.rect.y, 3);
		Assert.Equal (w, camera.rect.width, 3);
		Assert.Equal (h, camera.rect.height, 3);
	}

	[Fact]
	public void CollisionEventsRelayPhysicsMessagesToTheDelegatesSet () {
		// A second overlapping pair with no handlers sits far away; the log must still hold only
		// the six entries from a.
		var silent = Make ("silent", 20, 0);
		silent.AddComponent<CollisionEvents> ();
		silent.AddComponent<Collider2D> ();
		Make ("partner", 20, 0).AddComponent<Collider2D> ();

		var events = Make ("a").AddComponent<CollisionEvents> ();
		events.gameObject.AddComponent<Collider2D> ();
		var other = Make ("b", 5, 0).AddComponent<Collider2D> ();
		var log = new List<string> ();
		events.CollisionEnter += c => log.Add ("enter");
		events.CollisionStay += c => log.Add ("stay");
		events.CollisionExit += c => log.Add ("exit");
		events.TriggerEnter += c => log.Add ("trigger enter " + c.gameObject.name);
		events.TriggerStay += c => log.Add ("trigger stay");
		events.TriggerExit += c => log.Add ("trigger exit");
		// Each pass moves b onto a, holds it there one more frame, then moves it away, giving
		// enter, stay and exit, first as a solid collider and then as a trigger.
		foreach (var trigger in new[] { false, true }) {
			other.isTrigger = trigger;
			foreach (var x in new[] { 0.5f, 0.5f, 5 }) {
				other.transform.position = new Vector3 (x, 0, 0);
				Run (Dt);
			}
		}
		Assert.Equal (new[] { "enter", "stay", "exit", "trigger enter b", "trigger stay", "trigger exit" }, log);
	}

	[Fact]
	public void FlashRaisesAndLowersOnlyItsOwnFlashAmount () {
		var one = Make ("one").AddComponent<Flashable> ();
		var two = Make ("two").AddComponent<Flashable> ();
		one.gameObject.AddComponent<SpriteRenderer> ();
		two.gameObject.AddComponent<SpriteRenderer> ();
		Run (Dt);
		Assert.Equal ("FlashableMaterial", one.renderer.material.name);
		one.Flash ();
		Run (0.1f);
		// Two decimal places allow for the flash being just short of its peak at 0.1 s.
		Assert.Equal (1f, one.renderer.material.GetFloat ("_FlashAmount"), 2);
		Assert.Equal (0f, two.renderer.material.GetFloat ("_FlashAmount"));
		Run (0.07f);
		Assert.Equal (0f, one.renderer.material.GetFloat ("_FlashAmount"));
	}

	[Fact]
	public void FollowerMovesAtItsSpeedWithoutPassingTheTarget () {
		var follower = Make ("follower").AddComponent<Follower> ();
		follower.target = Make ("target", 3, 4);
		follower.speed = 2;
		Run (1);
		// The target at (3, 4) is 5 units away, so at speed 2 the follower covers 2 × (0.6, 0.8) =
		// (1.2, 1.6) in one second; three more seconds would cover 6, yet it must stop exactly on
		// the target.
		AssertNear (new Vector3 (1.2f, 1.6f, 0), follower.transform.position);
		Run (3);
		Assert.Equal (3f, follower.transform.position.x);
		Assert.Equal (4f, follower.transform.position.y);
	}

	[Fact]
	public void ExtensionsChainOnTheObject () {
		var parent = Make ("parent", 10, 0);
		// x(1) then moveBy(4) gives world x 5, which is local -5 under the parent at 10; flipX
		// after scaleX(2) makes the scale -2.
		var go = Make ("go").parent (parent).x (1).y (2).z (3).scaleX (2).flipX ().moveBy (4);
		AssertNear (new Vector3 (5, 2, 3), go.transform.position);
		Assert.Equal (-5f, go.xLocal ());
		Assert.Equal (-2f, go.scaleX ());
		// pos(7, 8) overrides the local x and y just set, while z stays 0, so local becomes (7 -
		// 10, 8, 0) = (-3, 8, 0).
		go.xLocal (1).yLocal (2).zLocal (0).pos (7, 8);
		AssertNear (new Vector3 (7, 8, 0), go.transform.position);
		AssertNear (new Vector3 (-3, 8, 0), go.posLocal ());

		var sibling = Make ("sibling", 13, 0, parent);
		// child takes an index among the parent's children: go is 0, sibling is 1, and 2 is past
		// the end and gives null.
		Assert.Same (sibling, parent.child (1));
		Assert.Null (parent.child (2));
		go.AddComponent<SpriteRenderer> ();
		sibling.AddComponent<SpriteRenderer> ();
		var bounds = parent.bounds ();
		// The expected box fits a one-unit cube around each renderer: x runs from 6.5 to 13.5 and
		// y from -0.5 to 8.5.
		AssertNear (new Vector3 (10, 4, 0), bounds.center);
		AssertNear (new Vector3 (3.5f, 4.5f, 0.5f), bounds.extents);

		var label = go.AddComponent<TextMesh> ();
		parent.AddComponent<SpriteRenderer> ();
		// Passing true is expected to reach every child renderer and the TextMesh label, not only
		// the parent.
		parent.alpha (0.25f, true);
		Assert.Equal (0.25f, go.alpha ());
		Assert.Equal (0.25f, sibling.alpha ());
		Assert.Equal (0.25f, label.color.a);

		parent.removeChildren ();
		// Removal is checked one frame later.
		Run (Dt);
		Assert.Equal (0, parent.transform.childCount);
		Assert.True (go == null);
	}

	[Fact]
	public void GunFiresABulletTowardItsTargetAtEachWeaponInterval () {
		var gun = Make ("gun", 1, 1);
		gun.AddComponent<Weapon> ().interval = 0.5f;
		var bullet = Host.Prefab (Make ("bullet"));
		bullet.AddComponent<Bullet> ();
		bullet.AddComponent<Rigidbody2D> ();
		var gunScript = gun.AddComponent<Gun> ();
		gunScript.bulletPrefab = bullet;
		gunScript.target = Make ("target", 1, 5).transform;
		gunScript.bulletSpeed = 3;
		Func<GameObject[]> bullets = () => Host.Objects.Where (o => o.name == "bullet(Clone)").ToArray ();
		// With a 0.5 s interval no bullet exists at 27 frames and one exists at 33; the target
		// straight above the gun gives velocity (0, 3) at speed 3.
		Run (0.45f);
		Assert.Empty (bullets ());
		Run (0.1f);
		var shot = Assert.Single (bullets ());
		Assert.Equal (1f, shot.transform.position.x, 3);
		Assert.Equal (0f, shot.GetComponent<Rigidbody2D> ().velocity.x, 3);
		Assert.Equal (3f, shot.GetComponent<Rigidbody2D> ().velocity.y, 3);
		Run (0.5f);
		Assert.Equal (2, bullets ().Length);
	}

	static Lazer MakeLaser (GameObject target) {
		MakeCamera ();
		var laser = Make ("laser");
		laser.AddComponent<LineRenderer> ();
		laser.AddComponent<Breakable> ();
		var lazer = laser.AddComponent<Lazer> ();
		lazer.explosion = Make ("explosion", 0, 0, laser);
		lazer.laserStart = Make ("laserStart", 0, 0, laser);
		lazer.target = target;
		return lazer;
	}

	[Fact]
	public void LaserBreaksTheFirstColliderItHitsAndPassesIgnoredLayers () {
		var lazer = MakeLaser (Make ("target", 10, 0));
		var ghost = Make ("ghost", 3, 0);
		ghost.layer = LayerMask.NameToLayer ("Ignore Raycast");
		ghost.AddComponent<Collider2D> ();
		ghost.AddComponent<Breakable> ();
		var crate = Make ("crate", 6, 0);
		crate.AddComponent<Collider2D> ();
		crate.AddComponent<Breakable> ();
		var line = lazer.GetComponent<LineRenderer> ();

		Run (Dt);
		// The laser is expected to stop at x 5.5, half a unit short of the crate at 6, passing
		// through the ghost at 3 on the Ignore Raycast layer.
		AssertNear (new Vector3 (5.5f, 0, 0), line.GetPosition (1));
		AssertNear (new Vector3 (5.5f, 0, -10), lazer.explosion.transform.position);
		AssertNear (new Vector3 (0, 0, 0.1f), lazer.laserStart.transform.position);
		Assert.InRange (line.startWidth, 0.7f, 1.3f);
		Assert.True (crate.GetComponent<Breakable> ().IsBroken);
		Assert.False (ghost.GetComponent<Breakable> ().IsBroken);
		Run (0.3f);
		// Once the crate is gone the line reaches the target at x 10.
		Assert.True (crate == null);
		AssertNear (new Vector3 (10, 0, 0), line.GetPosition (1));
	}

	[Fact]
	public void LaserKillsThePlayerOnlyOutsideTheBossAreaWhileIntact () {
		var player = Make ("player", 5, 0);
		player.AddComponent<Player> ();
		player.AddComponent<Collider2D> ();
		var lazer = MakeLaser (player);
		var area = Make ("area", 5, 0);
		area.layer = LayerMask.NameToLayer ("Ignore Raycast");
		area.AddComponent<CollisionEvents> ();
		area.AddComponent<Collider2D> ().isTrigger = true;
		Make ("level").AddComponent<LevelManager> ().bossArea = area;

		// With the player inside the boss area the flag is set and the player survives.
		Run (0.1f);
		Assert.True (LevelManager.playerNearBoss);
		Assert.True (player != null);
		var ownBreakable = lazer.GetComponent<Breakable> ();
		// While the laser is broken the player, now outside the area, still survives; as soon as
		// it is intact again, one frame removes the player.
		ownBreakable.IsBroken = true;
		player.transform.position = new Vector3 (5, 5, 0);
		Run (0.1f);
		Assert.False (LevelManager.playerNearBoss);
		Assert.True (player != null);
		ownBreakable.IsBroken = false;
		Run (Dt);
		Assert.True (player == null);
	}

	[Fact]
	public void SequencesMoveThroughEachTargetInTurn () {
		var parent = Make ("parent", 10, 0);
		var go = Make ("go", 10, 0, parent);
		// Two steps of 0.5 s each: just past 0.5 s the object is near 1, and after 1.05 s it rests
		// at 3 with y untouched.
		LeanTweenSequence.MoveLocalX (go, new[] { 1f, 3f }, new[] { 0.5f, 0.5f });
		Run (0.5f + Dt);
		Assert.InRange (go.xLocal (), 1f, 1.1f);
		Run (0.55f);
		Assert.Equal (3f, go.xLocal ());
		Assert.Equal (0f, go.yLocal ());
		LeanTweenSequence.MoveLocalY (go, new[] { 2f }, new[] { 0.2f });
		Run (0.25f);
		AssertNear (new Vector3 (3, 2, 0), go.transform.localPosition);
		LeanTweenSequence.MoveX (go, new[] { 14f }, new[] { 0.2f });
		// MoveX and MoveY start together on one object and both are expected to apply.
		LeanTweenSequence.MoveY (go, new[] { 5f }, new[] { 0.2f });
		Run (0.25f);
		AssertNear (new Vector3 (14, 5, 0), go.transform.position);
		// A local target of (1, 1, 0) under the parent at x 10 ends at world (11, 1, 0).
		LeanTweenSequence.MoveLocal (go, new[] { new Vector3 (1, 1, 0) }, new[] { 0.2f });
		Run (0.25f);
		AssertNear (new Vector3 (11, 1, 0), go.transform.position);
		LeanTweenSequence.Move (go, new[] { new Vector3 (12, 0, 0) }, new[] { 0.2f });
		Run (0.25f);
		AssertNear (new Vector3 (12, 0, 0), go.transform.position);
	}

	[Fact]
	public void UnequalArraysLogAnErrorAndTheChainStillStarts () {
		// Console.Error is captured to read the logged message and is restored in finally, so
		// later tests write to the real stream even when an assertion fails.
		var error = Console.Error;
		var log = new StringWriter ();
		Console.SetError (log);
		try {
			var go = Make ("go");
			// One target with two durations is expected to log the length error and still move to
			// 2.
			LeanTweenSequence.MoveX (go, new[] { 2f }, new[] { 0.2f, 0.4f });
			Run (0.25f);
			Assert.Contains ("not same length", log.ToString ());
			Assert.Equal (2f, go.x ());
		} finally {
			Console.SetError (error);
		}
	}
}
