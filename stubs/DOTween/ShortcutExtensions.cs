// Stands in for the DOTween tweening library's shortcuts (DG.Tweening): DO... methods that
// start a tween on a Transform or a UI Graphic, and DOKill/DOPause for a component's tweens.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		private static Tweener<float> To(Component mTarget, Func<float> mGetter, Action<float> mSetter, float mEnd, float mDuration)
		{
			return new Tweener<float>(mTarget, mGetter, mSetter, mEnd, mDuration, (tmpA, tmpB, tmpT) => tmpA + (tmpB - tmpA) * tmpT, (tmpA, tmpB) => tmpA + tmpB);
		}

		private static Tweener<Vector3> To(Component mTarget, Func<Vector3> mGetter, Action<Vector3> mSetter, Vector3 mEnd, float mDuration)
		{
			return new Tweener<Vector3>(mTarget, mGetter, mSetter, mEnd, mDuration, Vector3.Lerp, (tmpA, tmpB) => tmpA + tmpB);
		}

		public static Tweener<float> DOLocalMoveX(this Transform mTransform, float mEndX, float mDuration)
		{
			return To(mTransform, () => mTransform.localPosition.x, tmpX =>
			{
				Vector3 tmpPos = mTransform.localPosition;
				tmpPos.x = tmpX;
				mTransform.localPosition = tmpPos;
			}, mEndX, mDuration);
		}

		public static Tweener<Vector3> DOLocalMove(this Transform mTransform, Vector3 mEnd, float mDuration)
		{
			return To(mTransform, () => mTransform.localPosition, tmpPos => mTransform.localPosition = tmpPos, mEnd, mDuration);
		}

		// Moves straight to mEnd while hopping mNumJumps times mPower high on the way.
		public static Tweener<Vector3> DOLocalJump(this Transform mTransform, Vector3 mEnd, float mPower, int mNumJumps, float mDuration)
		{
			// This stub returns a single Tweener, whereas DOTween's DOLocalJump returns a
			// Sequence.
			return new Tweener<Vector3>(mTransform, () => mTransform.localPosition, tmpPos => mTransform.localPosition = tmpPos, mEnd, mDuration,
				(tmpA, tmpB, tmpT) => Vector3.Lerp(tmpA, tmpB, tmpT) + new Vector3(0, mPower * Mathf.Abs(Mathf.Sin(Mathf.PI * tmpT * mNumJumps)), 0),
				(tmpA, tmpB) => tmpA + tmpB);
		}

		// Turns the Euler angles linearly, so a relative turn of many circles spins that often.
		public static Tweener<Vector3> DOLocalRotate(this Transform mTransform, Vector3 mEnd, float mDuration, RotateMode mMode)
		{
			// This stub ignores mMode, unlike DOTween, where RotateMode.Fast never turns more than
			// 360 degrees.
			return To(mTransform, () => mTransform.localEulerAngles, tmpAngles => mTransform.localEulerAngles = tmpAngles, mEnd, mDuration);
		}

		public static Tweener<Vector3> DOScale(this Transform mTransform, Vector3 mEnd, float mDuration)
		{
			return To(mTransform, () => mTransform.localScale, tmpScale => mTransform.localScale = tmpScale, mEnd, mDuration);
		}

		public static Tweener<Vector3> DOScale(this Transform mTransform, float mEnd, float mDuration)
		{
			return mTransform.DOScale(new Vector3(mEnd, mEnd, mEnd), mDuration);
		}

		public static Tweener<float> DOScaleX(this Transform mTransform, float mEnd, float mDuration)
		{
			return To(mTransform, () => mTransform.localScale.x, tmpX =>
			{
				Vector3 tmpScale = mTransform.localScale;
				tmpScale.x = tmpX;
				mTransform.localScale = tmpScale;
			}, mEnd, mDuration);
		}

		public static Tweener<Color> DOColor(this Graphic mGraphic, Color mEnd, float mDuration)
		{
			return new Tweener<Color>(mGraphic, () => mGraphic.color, tmpColor => mGraphic.color = tmpColor, mEnd, mDuration,
				Color.Lerp, null);
		}

		public static Tweener<float> DOFade(this Graphic mGraphic, float mEnd, float mDuration)
		{
			return To(mGraphic, () => mGraphic.color.a, tmpAlpha =>
			{
				Color tmpColor = mGraphic.color;
				tmpColor.a = tmpAlpha;
				mGraphic.color = tmpColor;
			}, mEnd, mDuration);
		}

		// Removes the component's tweens; with mComplete they first jump to their end.
		public static void DOKill(this Component mTarget, bool mComplete = false)
		{
			foreach (Tween tmpTween in DOTween.Of(mTarget))
			{
				tmpTween.Kill(mComplete);
			}
		}

		public static void DOPause(this Component mTarget)
		{
			DOTween.Of(mTarget).ForEach(tmpTween => tmpTween.paused = true);
		}
	}
}
