/*
 * Runs countdown and cycle timers from a once-a-second event on JBMonoHelper.HelperGameObject.
 * Each timer adds itself, in its base constructor, to a list that the service shares with a
 * subscription wrapper, and removes itself through that wrapper when it is disposed. Every second
 * the service walks that list and calls Progress. Progress derives the remaining whole seconds
 * from a stored wall-clock end time, then calls the timer's tick hook and, at zero, its end hook.
 * Reaching zero does not remove a timer, so its end hook runs again each second until the timer is
 * disposed.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using MideRel.Utils;

namespace PirateKings.Framework.Services.Timers
{
	public class TimersService : ITimersService, IDisposable
	{
		/// <summary>
		/// Holds the same list object that the service iterates, so Subscribe and Unsubscribe
		/// change the service's list directly. HasTimers is a cached count check, refreshed after
		/// each change.
		/// </summary>
		internal class TimersSubscriptionWrapper
		{
			private IList<BaseTimerObject> _timersList;

			private bool _hasTimers;

			public bool HasTimers
			{
				get
				{
					return _hasTimers;
				}
			}

			public TimersSubscriptionWrapper(IList<BaseTimerObject> timersList)
			{
				_timersList = timersList;
				_hasTimers = _timersList.Count > 0;
			}

			internal void Subscribe(BaseTimerObject timerObject)
			{
				// The Contains check keeps a timer from being listed twice, which would progress
				// it twice per second.
				if (!_timersList.Contains(timerObject))
				{
					_timersList.Add(timerObject);
					_hasTimers = _timersList.Count > 0;
				}
			}

			internal void Unsubscribe(BaseTimerObject timerObject)
			{
				if (_timersList.Contains(timerObject))
				{
					_timersList.Remove(timerObject);
					_hasTimers = _timersList.Count > 0;
				}
			}
		}

		internal abstract class BaseTimerObject : IDisposable
		{
			protected TimersSubscriptionWrapper _subscriber;

			protected DateTime _endDateTime;

			/// <summary>
			/// Registration happens before the end time is set. The end time is the local clock
			/// plus seconds, so a countdown of 0 already reads zero on its first Progress.
			/// </summary>
			internal BaseTimerObject(TimersSubscriptionWrapper subscriber, ulong seconds)
			{
				_subscriber = subscriber;
				_subscriber.Subscribe(this);
				_endDateTime = DateTime.Now.AddSeconds(seconds);
			}

			public void Progress()
			{
				// The tick hook runs before the end hook. In the final second, a tick that reports
				// 0 is delivered before the done callback.
				ulong remainingSeconds = GetRemainingSeconds();
				OnTick(remainingSeconds);
				if (remainingSeconds == 0)
				{
					OnTimerEnded();
				}
			}

			protected ulong GetRemainingSeconds()
			{
				// Negative spans clamp to 0, and the cast drops the fraction, so an end 2.7
				// seconds away reads as 2. Because DateTime.Now is used, changing the device clock
				// moves the remaining time.
				return (ulong)Math.Max(0.0, (_endDateTime - DateTime.Now).TotalSeconds);
			}

			public virtual void Dispose()
			{
			}

			protected virtual void OnTick(ulong remainingSeconds)
			{
			}

			protected virtual void OnTimerEnded()
			{
			}

			/// <summary>
			/// Restarts the countdown from now and discards the old end time. A value of 90 puts
			/// the end 90 seconds after this call.
			/// </summary>
			protected virtual void UpdateEndDateTime(ulong remainingSeconds)
			{
				DateTime endDateTime = DateTime.Now.AddSeconds(remainingSeconds);
				_endDateTime = endDateTime;
			}
		}

		internal class TimerObject : BaseTimerObject, ITimerObject, IDisposable
		{
			private bool _isDisposed;

			private readonly Action<ulong> _everyTickCallback;

			private readonly Action _doneCallback;

			public ulong RemainingSeconds
			{
				get
				{
					return GetRemainingSeconds();
				}
			}

			public event Action<ulong> Tick;

			public event Action Ended;

			internal TimerObject(TimersSubscriptionWrapper subscriber, ulong seconds)
				: base(subscriber, seconds)
			{
			}

			internal TimerObject(TimersSubscriptionWrapper subscriber, ulong seconds, Action<ulong> everyTickCallback, Action doneCallback)
				: base(subscriber, seconds)
			{
				_everyTickCallback = everyTickCallback;
				_doneCallback = doneCallback;
			}

			protected override void OnTick(ulong remainingSeconds)
			{
				_everyTickCallback.SafeInvoke(remainingSeconds);
				this.Tick.SafeInvoke(remainingSeconds);
			}

			protected override void OnTimerEnded()
			{
				_doneCallback.SafeInvoke();
				this.Ended.SafeInvoke();
			}

			/// <summary>
			/// Repeat calls do nothing because of _isDisposed. Clearing Tick and Ended drops
			/// outside subscribers. The constructor callbacks stay set, but later seconds no longer
			/// reach them because the timer is off the list.
			/// </summary>
			public override void Dispose()
			{
				if (!_isDisposed)
				{
					_subscriber.Unsubscribe(this);
					_subscriber = null;
					this.Tick = null;
					this.Ended = null;
					_isDisposed = true;
				}
			}

			public void SyncTimer(ulong remainingSeconds)
			{
				UpdateEndDateTime(remainingSeconds);
			}
		}

		internal class CycleTimerObject : BaseTimerObject, ICycleTimerObject, ITimerObject, IDisposable
		{
			private bool _isDisposed;

			private readonly Action _everyCycleCallback;

			private readonly int _cycleSeconds;

			private int _currentCycleSeconds;

			private bool _isPaused;

			public bool IsPaused
			{
				get
				{
					return _isPaused;
				}
			}

			public event Action<ulong> Tick;

			public event Action Ended;

			/// <summary>
			/// The base is given 0 seconds, so the end time is the moment of construction and
			/// remaining seconds read 0 unless SyncTimer moves it. As a result, Progress calls
			/// OnTimerEnded, raising Ended, every second.
			/// </summary>
			internal CycleTimerObject(TimersSubscriptionWrapper subscriber, int cycleSeconds, Action everyCycleCallback)
				: base(subscriber, 0uL)
			{
				_currentCycleSeconds = 0;
				_cycleSeconds = cycleSeconds;
				_everyCycleCallback = everyCycleCallback;
				_isPaused = false;
			}

			/// <summary>
			/// Pausing only stops OnTick from counting. Progress still calls OnTimerEnded while
			/// paused, and Continue resumes from the kept count.
			/// </summary>
			public void Pause()
			{
				_isPaused = true;
			}

			public void Continue()
			{
				_isPaused = false;
			}

			/// <summary>
			/// Zeroes the count, so a full cycle must pass before the next callback.
			/// </summary>
			public void Reset()
			{
				_currentCycleSeconds = 0;
			}

			/// <summary>
			/// Counts seconds and fires on the cycle boundary. With cycleSeconds 3, the callback
			/// and Tick run on the third, sixth and ninth seconds. A cycleSeconds of 0 or less
			/// meets the &gt;= test every second. Tick passes on the base remaining seconds, not
			/// the seconds left in the cycle.
			/// </summary>
			protected override void OnTick(ulong remainingSeconds)
			{
				if (_isPaused)
				{
					return;
				}
				_currentCycleSeconds++;
				if (_currentCycleSeconds >= _cycleSeconds)
				{
					_everyCycleCallback.SafeInvoke();
					_currentCycleSeconds = 0;
					this.Tick.SafeInvoke(remainingSeconds);
				}
			}

			protected override void OnTimerEnded()
			{
				this.Ended.SafeInvoke();
			}

			public override void Dispose()
			{
				if (!_isDisposed)
				{
					_subscriber.Unsubscribe(this);
					_subscriber = null;
					this.Tick = null;
					this.Ended = null;
					_isDisposed = true;
				}
			}

			public void SyncTimer(ulong remainingSeconds)
			{
				UpdateEndDateTime(remainingSeconds);
			}
		}

		internal class NamedTimerObject : BaseTimerObject, INamedTimerObject, IDisposable
		{
			private readonly string _timerName;

			private bool _isDisposed;

			private readonly Action<string, ulong> _everyTickCallback;

			private readonly Action<string> _doneCallback;

			public ulong RemainingSeconds
			{
				get
				{
					return GetRemainingSeconds();
				}
			}

			public event Action<string, ulong> Tick;

			public event Action<string> Ended;

			internal NamedTimerObject(TimersSubscriptionWrapper subscriber, string timerName, ulong seconds)
				: base(subscriber, seconds)
			{
				_timerName = timerName;
			}

			/// <summary>
			/// Chains to the first constructor, so the name is set in both cases. Every callback
			/// and event receives the name, which lets one handler serve several timers.
			/// </summary>
			internal NamedTimerObject(TimersSubscriptionWrapper subscriber, string timerName, ulong seconds, Action<string, ulong> everySecondCallback, Action<string> doneCallback)
				: this(subscriber, timerName, seconds)
			{
				_everyTickCallback = everySecondCallback;
				_doneCallback = doneCallback;
			}

			protected override void OnTick(ulong remainingSeconds)
			{
				_everyTickCallback.SafeInvoke(_timerName, remainingSeconds);
				this.Tick.SafeInvoke(_timerName, remainingSeconds);
			}

			protected override void OnTimerEnded()
			{
				_doneCallback.SafeInvoke(_timerName);
				this.Ended.SafeInvoke(_timerName);
			}

			public override void Dispose()
			{
				if (!_isDisposed)
				{
					_subscriber.Unsubscribe(this);
					_subscriber = null;
					this.Tick = null;
					this.Ended = null;
					_isDisposed = true;
				}
			}

			public void SyncTimer(ulong remainingSeconds)
			{
				UpdateEndDateTime(remainingSeconds);
			}
		}

		private readonly IList<BaseTimerObject> _timers = new List<BaseTimerObject>();

		private readonly TimersSubscriptionWrapper _subscriptionsWrapper;

		public TimersService()
		{
			// The wrapper is built over _timers itself, so timers registered through it appear in
			// the list that OnEverySecond walks. Removing the handler before adding it keeps a
			// single handler on the event.
			_subscriptionsWrapper = new TimersSubscriptionWrapper(_timers);
			JBMonoHelper.HelperGameObject.EverySecond -= OnEverySecond;
			JBMonoHelper.HelperGameObject.EverySecond += OnEverySecond;
		}

		/// <summary>
		/// The returned timer is already registered and counting. Callers must Dispose it to stop
		/// it, since ending does not unsubscribe.
		/// </summary>
		public ITimerObject RunTimerFor(ulong seconds)
		{
			TimerObject obj = new TimerObject(_subscriptionsWrapper, seconds);
			return obj;
		}

		public ITimerObject RunTimerObjectFor(ulong seconds, Action<ulong> everyTickCallback, Action doneCallback)
		{
			TimerObject obj = new TimerObject(_subscriptionsWrapper, seconds, everyTickCallback, doneCallback);
			return obj;
		}

		public ICycleTimerObject RunCyclingTimer(int cycleSeconds, Action everyCycleCallback)
		{
			CycleTimerObject obj = new CycleTimerObject(_subscriptionsWrapper, cycleSeconds, everyCycleCallback);
			return obj;
		}

		public INamedTimerObject RunNamedTimerFor(string timerName, ulong seconds)
		{
			NamedTimerObject obj = new NamedTimerObject(_subscriptionsWrapper, timerName, seconds);
			return obj;
		}

		public INamedTimerObject RunNamedTimerFor(string timerName, ulong seconds, Action<string, ulong> everyTickCallback, Action<string> doneCallback)
		{
			NamedTimerObject obj = new NamedTimerObject(_subscriptionsWrapper, timerName, seconds, everyTickCallback, doneCallback);
			return obj;
		}

		public void Dispose()
		{
			// Unhooking first stops OnEverySecond from running during teardown.
			JBMonoHelper.HelperGameObject.EverySecond -= OnEverySecond;
			// Walks backwards because each Dispose removes its own timer from _timers. With [A, B,
			// C], C, then B, then A are removed without shifting any entry still to be visited.
			for (int i = _timers.Count - 1; i >= 0; i--)
			{
				BaseTimerObject baseTimerObject = _timers[i];
				baseTimerObject.Dispose();
			}
			_timers.Clear();
		}

		private void OnEverySecond()
		{
			// The cached flag skips the loop when no timer is registered.
			if (!_subscriptionsWrapper.HasTimers)
			{
				return;
			}
			// Count is re-read on each pass, so a timer created inside a callback is appended and
			// progressed in the same second.
			for (int i = 0; i < _timers.Count; i++)
			{
				BaseTimerObject baseTimerObject = _timers[i];
				baseTimerObject.Progress();
				// If the timer disposed itself in a callback, index i now holds the next timer or
				// lies past the end, and stepping back makes the loop revisit i. With [A, B, C], A
				// disposing at i = 0 leaves [B, C]. Then i becomes -1, the loop raises it to 0,
				// and B is progressed.
				if (i >= _timers.Count || _timers[i] != baseTimerObject)
				{
					i--;
				}
			}
		}
	}
}
