/*
 * Runs a boss encounter: the first trigger contact on the head starts the music and phase one.
 * Public methods play named animator states and shake or zoom the main camera. StartPhase tweens
 * the orthographic size from its current value, so each zoom continues from wherever the last one
 * reached. mouthOpenAction is an optional hook that Scream calls before the roar plays.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class Boss : MonoBehaviour {
		public GameObject head;
		bool started = false;
		// Use this for initialization
		void Start () {
				// Needs a CollisionEvents component on head; += keeps any handlers already
				// attached to TriggerEnter.
				head.GetComponent<CollisionEvents> ().TriggerEnter += HeadHit;
		}
		
		// Update is called once per frame
		void Update () {
				if (Input.GetKeyDown (KeyCode.Space)) {
				}
		}

		/// <summary>
		/// The started flag makes only the first trigger contact count; later contacts do nothing.
		/// </summary>
		void HeadHit (Collider2D collision) {
				if (!started) {
						started = true;
						AudioManager.instance.StartMusicMaestro ();
						StartPhase (1);
				}
		}

		public Animator bossAnimator;

		/// <summary>
		/// Phase 1 fires the intro trigger, shakes the camera for 7 s and zooms to size 6.05 over 5
		/// s; phase 2 only zooms to 9.1 over 5 s; any other number does nothing.
		/// </summary>
		public void StartPhase (int phase) {
				switch (phase) {
				case 1:
						bossAnimator.SetTrigger ("intro");
						iTween.ShakePosition (Camera.main.gameObject, new Vector3 (.35f, .35f, 0), 7f);
						DOTween.To (v => Camera.main.orthographicSize = v, Camera.main.orthographicSize, 6.05f, 5);
						break;
				case 2:
						DOTween.To (v => Camera.main.orthographicSize = v, Camera.main.orthographicSize, 9.1f, 5);
						break;
				}
		}
		public GameObject waterMask;
		public ParticleSystem waterRippleParticles;
		public GameObject bodyParent;
		void HideWaterMask () {

				iTween.FadeTo (waterMask, 0, .1f);
				waterRippleParticles.Stop ();

				SetZOrderLayer (bodyParent.transform, "Default");

		}

		/// <summary>
		/// Depth-first over every descendant of root, with root itself left unchanged; a child
		/// without a SpriteRenderer is still recursed into.
		/// </summary>
		void SetZOrderLayer (Transform root, string layer) {
				foreach (Transform child in root) {
						SpriteRenderer sr = child.gameObject.GetComponent<SpriteRenderer> ();
						if (sr != null) {
								sr.sortingLayerName = layer;
						}

						SetZOrderLayer (child, layer);
				}
		}

		void Scream () {
				// The hook is null when nothing has assigned it, so it is checked before the call.
				if (mouthOpenAction != null) mouthOpenAction ();
				roarSource.Play ();
				iTween.ShakePosition (Camera.main.gameObject, new Vector3 (.4f, .4f, 0), 2);
		}


		public void OpenMouth () {
				bossAnimator.Play ("PhaseOneLaserStart");
		}

		public GameObject mouthPosition;
		public Action mouthOpenAction;

		public void CloseMouth () {
				bossAnimator.Play ("PhaseOneLaserEnd");
		}




		void Smash () {
				iTween.ShakePosition (Camera.main.gameObject, new Vector3 (.3f, .3f, 0), 1);
		}

		public void SmashLeft () {

				bossAnimator.Play ("LSmash");
		}

		public void SmashRight () {

				bossAnimator.Play ("RSmash");
		}

		public void ShortShake () {
        iTween.ShakePosition (Camera.main.gameObject, new Vector3 (.2f, .2f, 0), .5f);
		}

		public void Die () {
        bossAnimator.Play ("DieAnimation");
		}

		public AudioSource roarSource;
}
