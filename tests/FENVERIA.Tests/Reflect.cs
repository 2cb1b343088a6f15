using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace FENVERIA.Tests
{
  // Reaches the program's private fields and handlers, as its own controls do.
  internal static class Reflect
  {
    internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    internal static object Get(object o, string field)
    {
      return o.GetType().GetField(field, Any).GetValue(o);
    }

    internal static T Get<T>(object o, string field)
    {
      return (T)Get(o, field);
    }

    // The method of that name taking as many arguments; its own exception is thrown as it is.
    internal static object Call(object o, string method, params object[] args)
    {
      MethodInfo m = o.GetType().GetMethods(Any).First(x => x.Name == method && x.GetParameters().Length == args.Length);
      try { return m.Invoke(o, args); }
      catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
    }

    // An event handler, raised as a click raises it.
    internal static void Click(object o, string handler)
    {
      Call(o, handler, null, EventArgs.Empty);
    }
  }
}
