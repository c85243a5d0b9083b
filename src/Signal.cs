/*
 * Holds a serializable target object, a method name and an optional argument type name, and calls
 * that method through Unity's SendMessage. The one-argument Invoke sends only when the value's
 * runtime type full name matches the stored one. When no type name is stored, it falls back to the
 * no-argument call.
 */
using System;
using UnityEngine;

/// Type safe method callback.

[Serializable]
public class Signal {
    public GameObject target;
    public string method;
    public string argType;

    public Signal() {
    }

    public Signal (Type argType) {
        this.argType = argType.FullName;
    }

    /// Invoke method.
    public void Invoke () {
        if (target != null && !string.IsNullOrEmpty(method)) {
            // RequireReceiver makes Unity log an error if no component on the target has the
            // method.
            target.SendMessage(method, SendMessageOptions.RequireReceiver);
        }
    }

    /// Invoke method.
    /// <param name="value">Value.</param>
    public void Invoke (object value) {
        if (!string.IsNullOrEmpty(argType)) {
            if (target != null && !string.IsNullOrEmpty(method)) {
                // The match is exact by full type name, so a subclass or another numeric type is
                // logged instead of sent.
                if (argType.Equals(value.GetType().FullName)) {
                    target.SendMessage(method, value, SendMessageOptions.RequireReceiver);
                } else {
                    Debug.LogError("Incorrect parameter type, expected [" + argType + "], got [" + value.GetType().FullName + "].");
                }
            }
        } else {
            Invoke();
        }
    }
}
