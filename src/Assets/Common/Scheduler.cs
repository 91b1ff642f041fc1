using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Common
{
    /// <summary>
    /// Timers and per-frame updators, run from Main's Update on game time.
    /// </summary>
    public class Scheduler : Singleton<Scheduler>
    {
        private class Timer
        {
            public float Interval;
            public bool Repeat;
            public Action Action;
            public float Next;
        }

        private readonly List<Timer> _timers = new List<Timer>();
        private readonly List<Action> _updators = new List<Action>();

        /// <summary>
        /// Runs the action interval seconds from now, and every interval after that when repeat is set.
        /// </summary>
        public void AddTimer(float interval, bool repeat, Action action)
        {
            _timers.Add(new Timer { Interval = interval, Repeat = repeat, Action = action, Next = Time.time + interval });
        }

        /// <summary>
        /// Removes every timer of this action.
        /// </summary>
        public void RemoveTimer(Action action)
        {
            _timers.RemoveAll(t => t.Action == action);
        }

        public void AddUpdator(Action action)
        {
            if (!_updators.Contains(action))
                _updators.Add(action);
        }

        public void RemoveUpdator(Action action)
        {
            _updators.Remove(action);
        }

        public void Update()
        {
            foreach (var updator in _updators.ToArray())
            {
                if (_updators.Contains(updator))
                    updator();
            }
            foreach (var timer in _timers.ToArray())
            {
                if (!_timers.Contains(timer) || Time.time < timer.Next)
                    continue;
                if (timer.Repeat)
                    timer.Next += timer.Interval;
                else
                    _timers.Remove(timer);
                timer.Action();
            }
        }

        /// <summary>
        /// Nothing is scheduled on the fixed step.
        /// </summary>
        public void FixedUpdate()
        {
        }

        /// <summary>
        /// Nothing is scheduled after the frame's updates.
        /// </summary>
        public void LateUpdate()
        {
        }
    }
}
