/*
 * Attribute taking a delegate type in its constructor, storing nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute {
    public MonoPInvokeCallbackAttribute(Type type) { }
}
