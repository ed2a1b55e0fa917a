// Stand-in for the uTools tween library: uTweenScale scales its transform from `from` to `to` over `duration`.
using UnityEngine;

namespace uTools
{
	public enum EaseType { easeOutBounce }
	public enum PlayDirection { Forward }

	public class uTweenScale : MonoBehaviour
	{
		public float duration;
		public Vector3 from, to;
		public EaseType easeType;
		private float time = -1;

		public void Reset() { time = -1; }
		public void Play(PlayDirection direction) { time = 0; }

		void Update()
		{
			if (time < 0) return;
			time = System.Math.Min(time + Time.deltaTime, duration);
			transform.localScale = Vector3.Lerp(from, to, EaseOutBounce(time / duration));
		}

		// Falls in four ever smaller parabolic bounces onto 1.
		private static float EaseOutBounce(float t)
		{
			float n = 7.5625f, d = 2.75f;
			if (t < 1 / d) return n * t * t;
			if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
			if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
			return n * (t -= 2.625f / d) * t + 0.984375f;
		}
	}
}
