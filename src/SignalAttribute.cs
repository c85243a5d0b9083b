/*
 * Marks a method as a signal target, optionally carrying a name given to the constructor.
 */
using System;

/// Attribute for signal methods.
public class SignalAttribute : Attribute {
    public string name;

    public SignalAttribute() {
    }

    public SignalAttribute(string name) {
        this.name = name;
    }
}
