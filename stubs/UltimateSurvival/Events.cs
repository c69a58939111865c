// Stand-in for UltimateSurvival (survival framework): the event primitives Value<T>, BoolValue, FloatValue, Message, Message<T>, Attempt, Attempt<T>, Attempt<T,V>, Activity
using System;
using System.Collections.Generic;

namespace UltimateSurvival
{
    /// <summary>Observable value: listeners run after a Set that changes it (never on subscribe).</summary>
    public class Value<T>
    {
        private T m_Value;
        private T m_LastValue;
        private Action m_OnChange;

        public Value(T initialValue)
        {
            m_Value = initialValue;
            m_LastValue = initialValue;
        }

        public T Get() { return m_Value; }

        public T GetLastValue() { return m_LastValue; }

        public void Set(T value)
        {
            if (EqualityComparer<T>.Default.Equals(m_Value, value))
                return;
            SetAndForceUpdate(value);
        }

        public void SetAndForceUpdate(T value)
        {
            m_LastValue = m_Value;
            m_Value = value;
            m_OnChange?.Invoke();
        }

        public void AddChangeListener(Action listener) { m_OnChange += listener; }

        public void RemoveChangeListener(Action listener) { m_OnChange -= listener; }
    }

    public class BoolValue : Value<bool>
    {
        public BoolValue(bool initialValue) : base(initialValue) { }
    }

    public class FloatValue : Value<float>
    {
        public FloatValue(float initialValue) : base(initialValue) { }
    }

    /// <summary>Event without payload; listeners run synchronously in subscription order.</summary>
    public class Message
    {
        private Action m_Listeners;

        public void AddListener(Action listener) { m_Listeners += listener; }

        public void Send() { m_Listeners?.Invoke(); }
    }

    public class Message<T>
    {
        private Action<T> m_Listeners;

        public void AddListener(Action<T> listener) { m_Listeners += listener; }

        public void RemoveListener(Action<T> listener) { m_Listeners -= listener; }

        public void Send(T arg) { m_Listeners?.Invoke(arg); }
    }

    /// <summary>One tryer decides; listeners run only after a successful try. No tryer: the try fails.</summary>
    public class Attempt
    {
        private Func<bool> m_Tryer;
        private Action m_Listeners;

        public void SetTryer(Func<bool> tryer) { m_Tryer = tryer; }

        public void AddListener(Action listener) { m_Listeners += listener; }

        public bool Try()
        {
            if (m_Tryer == null || !m_Tryer())
                return false;
            m_Listeners?.Invoke();
            return true;
        }
    }

    public class Attempt<T>
    {
        private Func<T, bool> m_Tryer;
        private Action<T> m_Listeners;

        public void SetTryer(Func<T, bool> tryer) { m_Tryer = tryer; }

        public void AddListener(Action<T> listener) { m_Listeners += listener; }

        public void RemoveListener(Action<T> listener) { m_Listeners -= listener; }

        public bool Try(T arg)
        {
            if (m_Tryer == null || !m_Tryer(arg))
                return false;
            m_Listeners?.Invoke(arg);
            return true;
        }
    }

    public class Attempt<T, V>
    {
        private Func<T, V, bool> m_Tryer;
        private Action<T, V> m_Listeners;

        public void SetTryer(Func<T, V, bool> tryer) { m_Tryer = tryer; }

        public void AddListener(Action<T, V> listener) { m_Listeners += listener; }

        public bool Try(T a, V b)
        {
            if (m_Tryer == null || !m_Tryer(a, b))
                return false;
            m_Listeners?.Invoke(a, b);
            return true;
        }
    }

    /// <summary>
    /// Start/stop state with veto tryers: every tryer must agree. Starting an active activity or
    /// stopping an inactive one fails and does nothing.
    /// </summary>
    public class Activity
    {
        public bool Active { get; private set; }

        private readonly List<Func<bool>> m_StartTryers = new List<Func<bool>>();
        private readonly List<Func<bool>> m_StopTryers = new List<Func<bool>>();
        private Action m_OnStart;
        private Action m_OnStop;

        public void AddStartTryer(Func<bool> tryer) { m_StartTryers.Add(tryer); }

        public void AddStopTryer(Func<bool> tryer) { m_StopTryers.Add(tryer); }

        public void AddStartListener(Action listener) { m_OnStart += listener; }

        public void AddStopListener(Action listener) { m_OnStop += listener; }

        public bool TryStart()
        {
            if (Active)
                return false;
            foreach (var tryer in m_StartTryers.ToArray())
                if (!tryer())
                    return false;
            Active = true;
            m_OnStart?.Invoke();
            return true;
        }

        public bool TryStop()
        {
            if (!Active)
                return false;
            foreach (var tryer in m_StopTryers.ToArray())
                if (!tryer())
                    return false;
            Active = false;
            m_OnStop?.Invoke();
            return true;
        }

        public void ForceStop()
        {
            if (!Active)
                return;
            Active = false;
            m_OnStop?.Invoke();
        }
    }
}
