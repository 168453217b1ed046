/*
 * Animates a physics-driven object through two phases. StartRolling launches the Rigidbody in a
 * random upward direction with gravity off and full bounciness. While isUpdateVelocity is true,
 * every collision rescales the velocity to targetSpeed, which a tween lowers from initialSpeed to
 * finalSpeed after delayTime. When that tween completes, DownToGroud turns gravity on and damps
 * the bounce. The first instance to then hit an object named "bottom" sets the shared static flag
 * and plays a tweened drop sequence that ends by deactivating it. Init must run first, because
 * every other method uses rb and pm.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;

public class NiuDanController : MonoBehaviour
{
		public float initialSpeed = 600;
		public float finalSpeed = 300;
		public float reduceTime = 1.5f;
		public float delayTime = 1.5f;
		public bool isUpdateVelocity = true;


		private Rigidbody rb;
		private PhysicMaterial pm;
		private Vector3 oldLocalPos = Vector3.zero;
		public float targetSpeed;
		public static bool anyNiuDanTouchGroud;
		private tk2dClippedSprite sprite;
		/// <summary>
		/// The instance that performed the last drop, kept so the next StartRolling can reactivate
		/// it after OnFinish hid it.
		/// </summary>
		private static NiuDanController selectedDropNiuDan;
		/// <summary>
		/// Height used to turn a local y offset from 12 into a clip ratio.
		/// </summary>
		private static float spriteHeight=76;
	

		public void StartRolling ()
		{
				targetSpeed = initialSpeed;
				rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				rb.mass = 10f;
				rb.useGravity = false;
				pm.bounciness = 1f;
				isUpdateVelocity = true;
			
				// Resetting the shared flag lets exactly one instance win the next drop.
				anyNiuDanTouchGroud = false;
				if (selectedDropNiuDan != null) {
						selectedDropNiuDan.gameObject.SetActive (true);
				}
				InitInitialSpeed (targetSpeed);
				
				// The tween starts delayTime seconds after launch and takes reduceTime seconds to
				// lower targetSpeed; collisions pick up the current value.
				DOTween.To (() => targetSpeed, x => targetSpeed = x, finalSpeed, reduceTime).SetDelay (delayTime).OnComplete (DownToGroud);
		}

		public void SavePosition ()
		{
				oldLocalPos = transform.localPosition;
		}

		public void ResetPosition ()
		{

				transform.localPosition = oldLocalPos;
				stop ();
		}

		public void Init ()
		{
				rb = GetComponent<Rigidbody> ();
				pm = GetComponent<SphereCollider> ().material;
		}

		private void stop ()
		{
				rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
		}

		private void InitInitialSpeed (float speed)
		{
				Vector3 direction = UnityEngine.Random.onUnitSphere;
				// Flipping y to non-negative means the launch never points downward.
				direction.y = Mathf.Abs (direction.y);
				rb.velocity = direction * targetSpeed;
		}

		private void DownToGroud ()
		{
				rb.constraints = RigidbodyConstraints.FreezeRotation;
				pm.bounciness = 0.3f;
				isUpdateVelocity = false;
				rb.useGravity = true;
		}
		
		private IEnumerator Drop ()
		{
				// Waiting one frame defers the drop until after the current collision callback.
				yield return null;
				selectedDropNiuDan = this;

				// Switching to kinematic lets the tweens drive the transform without physics
				// fighting them.
				rb.isKinematic = true;
				transform.DOLocalRotate (Vector3.forward * 180, 2.5f, RotateMode.LocalAxisAdd);
				sprite=GetComponent<tk2dClippedSprite>();
				Sequence seq = DOTween.Sequence ();
				seq.Append (transform.DOLocalMoveX (0, 0.5f)).Append (transform.DOLocalMoveY (12, 0.5f))
						.AppendCallback(SetOrderInLayer);
				float	targetLocalYPos=-45;
				seq.Append(transform.DOLocalMoveY(targetLocalYPos,1.5f)).AppendCallback(NiuDanMachineBoxControl.Instance.FinishDiuDanMotionCallback).AppendInterval(0.2f).OnComplete(OnFinish);
		}
		
		private void SetOrderInLayer()
		{
				sprite.SortingOrder=25;
		}
		
		private void UpdateClipArea()
		{
				// For example, at y = -45 the ratio is |-45 - 12| / 76 = 57 / 76 = 0.75.
				float ratio = Mathf.Abs(transform.localPosition.y-12)/spriteHeight;
				sprite.clipTopRight=new Vector2(1,ratio);
		}
		
		private void OnFinish ()
		{
                // Kills any tweens still targeting the transform so they cannot move it after it
                // is reset.
                DOTween.Kill(transform, false);
				transform.localPosition = new Vector3 (0, 12, 80);
				gameObject.SetActive (false);
				rb.isKinematic = false;
				sprite.SortingOrder=22;
		}

		void FixedUpdate ()
		{
		}



		private void OnCollisionEnter (Collision collision)
		{
				if (isUpdateVelocity) {
						// Restores the speed after each bounce, so the object keeps moving at the
						// tweened targetSpeed instead of losing energy.
						rb.velocity = rb.velocity.normalized * targetSpeed;
				} else if (collision.collider.gameObject.name.Equals ("bottom")) {
						// The static flag makes only the first instance to land start a drop in
						// each round.
						if(!anyNiuDanTouchGroud)
						{
							anyNiuDanTouchGroud=true;
							StartCoroutine (Drop ());
						}
				}
		}
}
