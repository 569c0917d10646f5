/*
 * Wraps one value and raises two change events when it is assigned. Value raises them only when
 * the new value differs. ForcedValue raises them on every assignment.
 */
using System;

namespace Assets.Scripts.Common.Helpers {
    /// <summary>
    /// An implicit conversion to T lets an instance be read wherever a plain T is expected.
    /// </summary>
    public class NotifiableValue<T> {

        private T value;

        public event Action<NotifiableValue<T>> ParametrizedValueChanged;
        public event Action ValueChanged;

        public NotifiableValue(T initialValue) {
            // Assigns through Value, so the equality check runs. No handler can be subscribed yet,
            // so nothing is raised here.
            Value = initialValue;
        }

        public T Value {
            get { return value; }
            set {
                // The static object.Equals handles null on either side, so setting null over null
                // is a no-op.
                if (!Equals(this.value, value)) {
                    this.value = value;

                    // ValueChanged always fires before ParametrizedValueChanged, which passes the
                    // wrapper itself to its handlers.
                    if (ValueChanged != null) {
                        ValueChanged();
                    }

                    if (ParametrizedValueChanged != null) {
                        ParametrizedValueChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// Stores and notifies even when the value is equal, for listeners that must rerun after an
        /// in-place change.
        /// </summary>
        public T ForcedValue {
            get { return value; }
            set {
                this.value = value;
                if (ValueChanged != null) {
                    ValueChanged();
                }
                if (ParametrizedValueChanged != null) {
                    ParametrizedValueChanged(this);
                }
            }
        }

        public static implicit operator T(NotifiableValue<T> notifiableValue) 
        {
            return notifiableValue.Value;
        }
    }
}
