// Stands in for the DOTween tweening library (DG.Tweening): tweens, sequences and the
// runner that advances them once per engine frame by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		OutBack
	}

	public enum RotateMode
	{
		Fast
	}

	public abstract class Tween
	{
		internal Object target;
		internal float duration;
		internal float delay;
		internal float elapsed;
		internal int loops = 1;
		internal int loopsDone;
		internal bool relative;
		internal bool paused;
		internal Ease ease;
		internal Action onComplete;

		public Tween SetRelative(bool mRelative = true)
		{
			this.relative = mRelative;
			return this;
		}

		public Tween SetLoops(int mLoops)
		{
			this.loops = mLoops;
			return this;
		}

		public Tween SetEase(Ease mEase)
		{
			this.ease = mEase;
			return this;
		}

		public Tween SetDelay(float mDelay)
		{
			this.delay = mDelay;
			return this;
		}

		public Tween OnComplete(Action mAction)
		{
			this.onComplete = mAction;
			return this;
		}

		public void Kill(bool mComplete = false)
		{
			DOTween.running.Remove(this);
			if (mComplete)
			{
				this.Complete();
			}
		}

		// True when the tween works on an object that has been destroyed since.
		internal virtual bool Lost
		{
			get { return (object)this.target != null && this.target == null; }
		}

		// Advances by mDelta seconds; returns the time left over once it has ended, else -1.
		internal abstract float Tick(float mDelta);

		// Jumps to the end and runs OnComplete.
		internal abstract void Complete();

		// Back to the start of a loop, keeping the start value read the first time.
		internal virtual void Rewind()
		{
			this.elapsed = 0;
			this.loopsDone = 0;
		}

		protected float Eased(float mTime)
		{
			if (this.ease == Ease.OutBack)
			{
				float tmpS = 1.70158f;
				mTime -= 1;
				return mTime * mTime * ((tmpS + 1) * mTime + tmpS) + 1;
			}
			return mTime;
		}
	}

	// A tween of one value read and written through lambdas; the start is read when it starts.
	public class Tweener<T> : Tween
	{
		private Func<T> getter;
		private Action<T> setter;
		private Func<T, T, float, T> lerp;
		private Func<T, T, T> add;
		private T start;
		private T end;
		private bool started;

		internal Tweener(Object mTarget, Func<T> mGetter, Action<T> mSetter, T mEnd, float mDuration, Func<T, T, float, T> mLerp, Func<T, T, T> mAdd)
		{
			this.target = mTarget;
			this.getter = mGetter;
			this.setter = mSetter;
			this.end = mEnd;
			this.duration = mDuration;
			this.lerp = mLerp;
			this.add = mAdd;
			DOTween.running.Add(this);
		}

		private void Begin()
		{
			if (!this.started)
			{
				this.started = true;
				this.start = this.getter();
				if (this.relative)
				{
					this.end = this.add(this.start, this.end);
				}
			}
		}

		internal override float Tick(float mDelta)
		{
			if (this.delay > 0)
			{
				this.delay -= mDelta;
				if (this.delay > 0)
				{
					return -1;
				}
				mDelta = -this.delay;
				this.delay = 0;
			}
			this.Begin();
			this.elapsed += mDelta;
			if (this.elapsed >= this.duration)
			{
				if (this.loops >= 0 && ++this.loopsDone >= this.loops)
				{
					this.setter(this.lerp(this.start, this.end, 1));
					return this.elapsed - this.duration;
				}
				this.elapsed = this.duration > 0 ? this.elapsed % this.duration : 0;
			}
			this.setter(this.lerp(this.start, this.end, this.Eased(this.duration > 0 ? this.elapsed / this.duration : 1)));
			return -1;
		}

		internal override void Complete()
		{
			this.Begin();
			this.setter(this.lerp(this.start, this.end, 1));
			this.onComplete?.Invoke();
		}
	}

	// Plays its tweens one after the other and loops as a whole.
	public class Sequence : Tween
	{
		private List<Tween> tweens = new List<Tween>();
		private int index;

		public Sequence Append(Tween mTween)
		{
			DOTween.running.Remove(mTween);
			this.tweens.Add(mTween);
			return this;
		}

		internal override bool Lost
		{
			get { return this.tweens.Exists(tmpTween => tmpTween.Lost); }
		}

		internal override float Tick(float mDelta)
		{
			while (this.index < this.tweens.Count)
			{
				Tween tmpTween = this.tweens[this.index];
				mDelta = tmpTween.Tick(mDelta);
				if (mDelta < 0)
				{
					return -1;
				}
				this.index++;
				tmpTween.onComplete?.Invoke();
			}
			if (this.loops >= 0 && ++this.loopsDone >= this.loops)
			{
				return mDelta;
			}
			this.Rewind();
			return -1;
		}

		internal override void Rewind()
		{
			this.index = 0;
			this.tweens.ForEach(tmpTween => tmpTween.Rewind());
		}

		internal override void Complete()
		{
			for (; this.index < this.tweens.Count; this.index++)
			{
				this.tweens[this.index].Complete();
			}
			this.onComplete?.Invoke();
		}
	}

	public static class DOTween
	{
		internal static List<Tween> running = new List<Tween>();

		static DOTween()
		{
			Engine.OnFrame += Update;
			Engine.OnReset += running.Clear;
		}

		public static Sequence Sequence()
		{
			Sequence tmpSequence = new Sequence();
			running.Add(tmpSequence);
			return tmpSequence;
		}

		// Every running tween of mTarget, for DOKill and DOPause.
		internal static List<Tween> Of(Object mTarget)
		{
			return running.FindAll(tmpTween => (object)tmpTween.target == mTarget);
		}

		private static void Update()
		{
			foreach (Tween tmpTween in running.ToArray())
			{
				if (!running.Contains(tmpTween))
				{
					continue;
				}
				if (tmpTween.Lost)
				{
					running.Remove(tmpTween);
				}
				else if (!tmpTween.paused && tmpTween.Tick(Time.deltaTime) >= 0)
				{
					running.Remove(tmpTween);
					tmpTween.onComplete?.Invoke();
				}
			}
		}
	}
}
