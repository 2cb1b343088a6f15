using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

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

    // Runs act on the next modal dialog (a message box too) from a timer while open shows it; a
    // failure in act cancels the dialog and is thrown once open has returned.
    internal static void Modal(Action open, Action<Form> act)
    {
      Exception error = null;
      using (Timer timer = new Timer { Interval = 50 })
      {
        int ticks = 0;
        timer.Tick += delegate
        {
          Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
          if (dlg == null && ++ticks < 100) return;
          timer.Stop();
          if (dlg == null) return;
          try { act(dlg); }
          catch (Exception ex) { error = ex; dlg.DialogResult = DialogResult.Cancel; }
        };
        timer.Start();
        open();
      }
      if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
    }

    // Runs action; every message box it shows is answered Yes and its text collected once
    internal static List<string> Boxes(Action action)
    {
      List<string> texts = new List<string>();
      HashSet<Form> seen = new HashSet<Form>();
      using (Timer t = new Timer { Interval = 100 })
      {
        t.Tick += delegate
        {
          foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
          {
            if (seen.Add(f)) texts.Add((string)Get(f, "msgbox_text"));
            f.DialogResult = DialogResult.Yes;
          }
        };
        t.Start();
        action();
      }
      return texts;
    }
  }
}
