/*
 * Stores timed changes of a single value in a list and answers which value was in effect at a
 * given time.
 */
using System.Collections.Generic;

[System.Serializable]
public class ValueChangeTracker<T> {
    public List<ValueChange<T>> valueChanges;

    public ValueChangeTracker() {
        valueChanges = new List<ValueChange<T>>();
    }
    
    /// <summary>
    /// The start value is recorded as a change at time 0.
    /// </summary>
    public ValueChangeTracker(T _startValue) : this() {
        AddChange(0f, _startValue);
    }

    public void AddChange(float _atTime, T _toValue) {
        valueChanges.Add(new ValueChange<T>(_atTime, _toValue));
    }

    /// <summary>
    /// Keeps the last change with atTime ≤ _time, so changes must be added in ascending time order.
    /// Before the first change it returns default(T). With changes 0→false and 2→true,
    /// GetValue(1.5) gives false and GetValue(2) gives true.
    /// </summary>
    public T GetValue(float _time) {
        var value = default(T);

        for (int i = 0; i < valueChanges.Count; i++) {
            if (valueChanges[i].atTime > _time) {
                break;
            }

            value = valueChanges[i].toValue;
        }

        return value;
    }

    public override string ToString() {
        string debugStr = string.Empty;

        for (int i = 0; i < valueChanges.Count; i++) {
            debugStr += i + ". atTime " + valueChanges[i].atTime + " toValue " + valueChanges[i].toValue + "\n";
        }

        return string.Format("[IntStateChanges, Count = " + valueChanges.Count + "]:\n" + debugStr);
    }

    /// <summary>
    /// Cuts the list at the first change later than _toTime and keeps those at or before it; if no
    /// change is later, nothing is removed.
    /// </summary>
    public void RemoveToTime(float _toTime) {
        for (int i = 0; i < valueChanges.Count; i++) {
            if (valueChanges[i].atTime > _toTime) {
                valueChanges.RemoveRange(i, valueChanges.Count-i);
                return;
            }
        }
    }

    [System.Serializable]
    public class ValueChange<U> {
        public float atTime;
        public U toValue;

        public ValueChange(float _atTime, U _toValue) {
            atTime = _atTime;
            toValue = _toValue;
        }
    }
}
