// Small replacement for DOTween (not the library itself): a float tween from a start value to an end
// value, updated once a frame by a MonoBehaviour of its own.
using System;

namespace DG.Tweening {
	public static class DOTween {
		public static void To (Action<float> setter, float startValue, float endValue, float duration) {
			TweenRunner.Add ("[DOTween]", new LTDescr (() => t => setter (startValue * (1 - t) + endValue * t), duration));
		}
	}
}
