/*
 * Timing helpers: TimeIt runs an action under a Stopwatch, derives a readable class and method
 * name from the delegate, and passes a formatted message to Out.
 */
using System;
using System.Diagnostics;

namespace Intel.SBA.Common.Extensions
{
    public static class TracingExtensions
    {
        public static void Out(this object o)
        {
            o.Out(null);
        }
        public static void Out(this object o, string message)
        {
            if (String.IsNullOrEmpty(message) == false)
            {
                
            }
        }
        public static void TimeIt(this Action action)
        {
            TimeIt(action, null);
        }

        public static void TimeIt(this Action action, string message)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // If the action throws, the exception propagates and no timing message is built.
            action();
            sw.Stop();

            //enclosing type name
            string className = string.Empty;
            // A static method's delegate has a null Target, which leaves the class name empty. For
            // a closure, Target prints as a nested name such as "MyApp.Foo+<>c__DisplayClass1",
            // and cutting at '+' leaves "MyApp.Foo"; a '+' at index 0 is not cut.
            if (action.Target != null)
            {
                className = action.Target.ToString();
                int idx = className.IndexOf('+');
                if (idx > 0)
                    className = className.Substring(0, idx);
            }
            //method name
            var method = action.Method.Name;
            // A lambda's generated name, e.g. "<Run>b__0", is cut to the text between the first
            // '<' and '>', giving "Run"; plain method names have no brackets and are kept whole.
            int start = method.IndexOf('<');
            int end = method.IndexOf('>');
            if (start >= 0 && end > start)
                method = method.Substring(start + 1, end - start - 1);

            // With message "load" this gives "[12ms]    load:MyApp.Foo.Run"; without a message it
            // gives "[12ms]    MyApp.Foo.Run".
            var timingMessage = message != null
                                    ? String.Format("[{0}ms]    {3}:{1}.{2}", sw.ElapsedMilliseconds, className, method, message)
                                    : String.Format("[{0}ms]    {1}.{2}", sw.ElapsedMilliseconds, className, method);
            action.Out(timingMessage);
        }
    }
}
