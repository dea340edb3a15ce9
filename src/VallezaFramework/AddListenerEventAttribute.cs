using System;

namespace VallezaFramework
{
    /// <summary>
    /// Marks a method, private ones included, that other parts call through ListenerFrameComponent.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AddListenerEventAttribute : Attribute
    {
    }
}
