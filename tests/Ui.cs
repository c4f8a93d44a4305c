using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace digiCardResort.Tests
{
    /// <summary>
    /// One UI thread with a message loop, as the program has: forms are made and driven on it,
    /// and async handlers resume on it.
    /// </summary>
    static class Ui
    {
        static Control marshal;

        static Ui()
        {
            var ready = new ManualResetEventSlim();
            Control control = null;
            var thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            marshal = control;
        }

        public static T Invoke<T>(Func<T> function)
        {
            return (T)marshal.Invoke(function);
        }

        public static void Invoke(Action action)
        {
            marshal.Invoke(action);
        }

        /// <summary>Waits, with the loop running, until the condition holds on the UI thread.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!Invoke(condition))
            {
                if (DateTime.UtcNow > end)
                {
                    throw new TimeoutException("The condition did not hold in time.");
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>Closes the dialogs a failed test left open; each runs its own loop until closed.</summary>
        public static void CloseDialogs()
        {
            WaitFor(() =>
            {
                var dialogs = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray();
                foreach (var dialog in dialogs)
                    dialog.Close();
                return dialogs.Length == 0;
            });
        }

        /// <summary>Calls a private or protected member of the program, as its own events do.</summary>
        public static object Call(object target, string method, params object[] arguments)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, arguments);
        }

        public static T Field<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }
    }
}
