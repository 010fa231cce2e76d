// Example run, in the host's place: it builds in code the scene that the editor would
// hold, runs the stand-in's frame loop at 60 frames a second, and takes host input from standard
// input, one event a line: click X Y, key space, send OBJECT MESSAGE [NUMBER], wait SECONDS.
using System;
using System.Globalization;
using UnityEngine;

static class Program {
	/// <summary>
	/// Each host frame is 1/60 s, so wait 1 runs 60 frames.
	/// </summary>
	const float Dt = 1 / 60f;

	static GameObject Make (string name, float x, float y, GameObject parent = null) {
		var go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3 (x, y, 0);
		return go;
	}

	/// <summary>
	/// InvariantCulture reads 0.5 the same in every locale; a bad word throws and is reported
	/// below.
	/// </summary>
	static float Number (string word) {
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static void BuildScene () {
		var camera = Make ("camera", 0, 0).AddComponent<Camera> ();
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.orthographic = true;
		camera.gameObject.AddComponent<CameraLetterbox> ();

		Make ("spawner", 0, 0).AddComponent<instantiate> ().Block = Host.Prefab (new GameObject ("Block")).transform;

		var audio = Make ("audio", 0, 0).AddComponent<AudioManager> ();
		audio.music = audio.gameObject.AddComponent<AudioSource> ();

		var area = Make ("bossArea", 2, 0);
		area.layer = LayerMask.NameToLayer ("Ignore Raycast");
		area.AddComponent<CollisionEvents> ();
		var areaBox = area.AddComponent<Collider2D> ();
		areaBox.isTrigger = true;
		areaBox.size = new Vector2 (6, 8);
		Make ("level", 0, 0).AddComponent<LevelManager> ().bossArea = area;

		var boss = Make ("boss", 6, 0).AddComponent<Boss> ();
		boss.bossAnimator = boss.gameObject.AddComponent<Animator> ();
		boss.roarSource = boss.gameObject.AddComponent<AudioSource> ();
		boss.head = Make ("head", 6, 3, boss.gameObject);
		boss.head.AddComponent<CollisionEvents> ();
		boss.head.AddComponent<Collider2D> ().isTrigger = true;
		boss.waterMask = Make ("waterMask", 6, -3, boss.gameObject);
		boss.waterMask.AddComponent<SpriteRenderer> ();
		boss.waterRippleParticles = boss.waterMask.AddComponent<ParticleSystem> ();
		boss.waterRippleParticles.Play ();
		boss.bodyParent = Make ("body", 6, 0, boss.gameObject);
		Make ("jaw", 6, 1, boss.bodyParent).AddComponent<SpriteRenderer> ().sortingLayerName = "Water";

		// The player stands inside the boss area, where the laser does not kill.
		var player = Make ("player", 1, -2);
		player.AddComponent<Player> ();
		player.AddComponent<Collider2D> ();

		var aim = Make ("aim", -6, 2).AddComponent<Follower> ();
		aim.target = player;
		aim.speed = 1;

		var laser = Make ("laser", 6, 2);
		laser.AddComponent<LineRenderer> ();
		laser.AddComponent<Breakable> ();
		var lazer = laser.AddComponent<Lazer> ();
		lazer.explosion = Make ("explosion", 6, 2, laser);
		lazer.laserStart = Make ("laserStart", 6, 2, laser);
		lazer.target = aim.gameObject;

		var bullet = Host.Prefab (new GameObject ("bullet"));
		bullet.AddComponent<Bullet> ();
		bullet.AddComponent<Rigidbody2D> ();
		bullet.AddComponent<Collider2D> ().size = new Vector2 (0.3f, 0.3f);
		var gun = Make ("gun", -6, 3);
		gun.AddComponent<Weapon> ().interval = 2;
		var gunScript = gun.AddComponent<Gun> ();
		gunScript.bulletPrefab = bullet;
		gunScript.target = boss.head.transform;
		gunScript.bulletSpeed = 10;
	}

	static void Main () {
		BuildScene ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Repeated spaces count as one, and a blank line is skipped without an echo.
			var words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine ("> " + line);
			try {
				switch (words [0]) {
				case "click":
					// The mouse position is set before Fire1 is pressed, so that frame sees the
					// click at X Y.
					Input.mousePosition = new Vector3 (Number (words [1]), Number (words [2]), 0);
					Host.Press ("Fire1");
					Host.Frame (Dt);
					break;
				case "key":
					// The key name is matched ignoring case, so space and Space both work; an
					// unknown name throws.
					Host.Press (Enum.Parse (typeof (KeyCode), words [1], true).ToString ());
					Host.Frame (Dt);
					break;
				case "send":
					// The first object in Host.Objects with that name is used.
					var target = Array.Find (Host.Objects, o => o.name == words [1]);
					if (target == null)
						throw new ArgumentException ("no live object is named " + words [1]);
					// No frame runs after a send, so the printed state is what the message itself
					// left.
					target.SendMessage (words [2], words.Length > 3 ? (object)Number (words [3]) : null);
					break;
				case "wait":
					// The frame count is rounded: wait 0.5 runs 30 frames, and wait 0.01 runs 1.
					for (int i = 0; i < Math.Round (Number (words [1]) / Dt); i++)
						Host.Frame (Dt);
					break;
				default:
					Console.WriteLine ("unknown event; use click X Y, key space, send OBJECT MESSAGE [NUMBER] or wait SECONDS");
					// continue skips the state printout below.
					continue;
				}
			} catch (Exception e) {
				// Missing words, bad numbers and unknown names end here, and no state is printed.
				Console.WriteLine ("could not do that: " + e.Message);
				continue;
			}
			foreach (var go in Host.Objects)
				Console.WriteLine ("  {0} {1}", go.name, go.transform.position);
			var c = Camera.main;
			Console.WriteLine ("  camera size {0:F2} rect ({1:F3}, {2:F3}, {3:F3}, {4:F3})", c.orthographicSize, c.rect.x, c.rect.y, c.rect.width, c.rect.height);
		}
	}
}
