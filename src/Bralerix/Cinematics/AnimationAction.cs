/*
 * Cinematic step that plays an optional intro clip, then after an optional delay plays a main
 * clip, and can carry the target forward while that clip runs. Clip time is read as 60 fps frames.
 * Before beginMoveFrame the start point is only tracked. Between the two frames the position
 * follows the curves. Past endMoveFrame the target snaps to the end, spawns a landing effect once
 * and restarts if looping.
 */
using UnityEngine;

namespace Bralerix.Cinematics
{
	public class AnimationAction : CinematicAction
	{
		public GameObject targetObject;

		public AnimationClip beginClip;

		public AnimationClip playClip;

		public float animationSpeed = 1f;

		public float delay;
		
		public bool loop;

		public bool playBeginOnAwake;

		public bool move;

		public float moveHeight = 1f;

		public float moveDistance = 1.8f;

		public float beginMoveFrame = 10f;

		public float endMoveFrame = 40f;

		public AnimationCurve motionCurveForward = AnimationCurve.Linear(0f, 0f, 1f, 1f);

		public AnimationCurve motionCurveUp = AnimationCurve.Linear(0f, 0f, 1f, 1f);

		private const float animationFps = 60f;

		private Animation animation;

		private bool spawnedEffect;

		private bool isPlayingAnimation;

		private Vector3 beginPosition;

		private Vector3 endPosition;

		private Vector3 offset;

		private Vector3 moveDirection;

		protected override void OnAwake()
		{
			if (targetObject == null)
			{
				targetObject = base.gameObject;
			}
			animation = targetObject.GetComponent<Animation>();
			if (playBeginOnAwake && beginClip != null)
			{
				animation.clip = beginClip;
				animation.Play();
			}
		}

		protected override void OnEnter()
		{
			if (!playBeginOnAwake && beginClip != null)
			{
				animation.clip = beginClip;
				animation.Play();
			}
			if (delay <= 0f)
			{
				StartAnimation();
			}
		}

		protected override void OnProcess(float percentComplete)
		{
			// The delay field itself is counted down, so once it has run out a later OnEnter
			// starts the clip at once.
			if (delay > 0f)
			{
				delay -= Time.deltaTime;
				if (delay <= 0f)
				{
					StartAnimation();
				}
				return;
			}
			// Clip time in seconds times 60, e.g. 0.5 s is frame 30, which with the default 10 and
			// 40 gives movePercent (30-10)/30 ≈ 0.67.
			float frame = animation[playClip.name].time * animationFps;
			if (frame < beginMoveFrame)
			{
				if (move)
				{
					// Re-read each frame so the hop starts from wherever the object sits when the
					// move window opens.
					beginPosition = targetObject.transform.position;
				}
				return;
			}
			if (frame >= beginMoveFrame && frame <= endMoveFrame)
			{
				if (move)
				{
					float movePercent = (frame - beginMoveFrame) / (endMoveFrame - beginMoveFrame);
					targetObject.transform.position = Vector3.Lerp(beginPosition, endPosition, motionCurveForward.Evaluate(movePercent));
					targetObject.transform.position = new Vector3(targetObject.transform.position.x, beginPosition.y + moveHeight * motionCurveUp.Evaluate(movePercent), targetObject.transform.position.z);
				}
				return;
			}
			if (!spawnedEffect && move)
			{
				EffectsManager.Instance.SpawnEffect(EEffectType.SoftLanding, targetObject.transform.position);
				spawnedEffect = true;
			}
			if (move)
			{
				targetObject.transform.position = endPosition;
			}
			if (loop)
			{
				StartAnimation();
			}
		}

		protected override void OnExit()
		{
		}

		private void StartAnimation()
		{
			beginPosition = targetObject.transform.position;
			// The end point is moveDistance along the current facing, e.g. 1.8 units ahead.
			endPosition = targetObject.transform.position + targetObject.transform.forward * moveDistance;
			animation[playClip.name].speed = animationSpeed;
			animation[playClip.name].time = 0f;
			animation.clip = playClip;
			animation.Play();
			spawnedEffect = false;
		}
	}
}
