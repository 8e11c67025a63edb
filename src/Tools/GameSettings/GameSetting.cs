using System;
using System.Collections.Generic;
using System.Globalization;

namespace Tools.GameSettings
{
    /// <summary>
    /// A setting as the settings file sees it: its applied value, untyped.
    /// </summary>
    public abstract class GameSetting
    {
        public abstract object GetAppliedValueRaw();

        public abstract void SetAppliedValueRaw(object value);
    }

    /// <summary>
    /// A setting whose value takes effect once applied. The saved value is the applied one.
    /// </summary>
    public class GameSetting<T> : GameSetting
    {
        private T _value;
        private T _appliedValue;

        public GameSetting()
        {
        }

        public GameSetting(T defaultValue)
        {
            _value = defaultValue;
            _appliedValue = defaultValue;
        }

        public T Value => _value;

        public T AppliedValue => _appliedValue;

        /// <summary>
        /// True when the value changes.
        /// </summary>
        public virtual bool SetValue(T value)
        {
            if (EqualityComparer<T>.Default.Equals(_value, value))
            {
                return false;
            }
            _value = value;
            return true;
        }

        public void ApplyValue()
        {
            _appliedValue = _value;
        }

        public override object GetAppliedValueRaw()
        {
            return _appliedValue;
        }

        /// <summary>
        /// Sets the value and applies it. Read values come in the serializer's own types (a small
        /// int as a byte), so they are converted to T.
        /// </summary>
        public override void SetAppliedValueRaw(object value)
        {
            _value = value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            ApplyValue();
        }
    }
}
