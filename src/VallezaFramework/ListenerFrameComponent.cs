using System.Collections.Generic;
using System.Reflection;

namespace VallezaFramework
{
    /// <summary>
    /// Lets each window and scene component call the [AddListenerEvent] methods of another, private
    /// ones included, by its class's and its method's name. The typed callers are generated, in
    /// ListenerFrameComponent.Generated.cs.
    /// </summary>
    public partial class ListenerFrameComponent
    {
        public static ListenerFrameComponent Instance;

        private readonly Dictionary<string, (object target, MethodInfo method)> _events =
            new Dictionary<string, (object target, MethodInfo method)>();

        internal void Register(object target)
        {
            foreach (var method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (method.IsDefined(typeof(AddListenerEventAttribute), false))
                    _events[target.GetType().Name + "." + method.Name] = (target, method);
        }

        private void Invoke(string className, string methodName, params object[] args)
        {
            var (target, method) = _events[className + "." + methodName];
            method.Invoke(target, args);
        }
    }
}
