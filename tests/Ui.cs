using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;

namespace ELBEREX.Emr.Tests
{
    /// <summary>
    /// Drives screens as a user would: calls their own handlers, reads and sets their controls,
    /// answers the message boxes they show, and sets the session the EMR main program would set.
    /// </summary>
    public static class Ui
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, Any).Invoke(owner, args);
        }

        /// <summary>Calls an event handler of the screen, as a click would.</summary>
        public static void Click(object owner, string handler)
        {
            Call(owner, handler, owner, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the action, answering each message box it shows with the next answer (OK when
        /// none is left), and returns the texts of the boxes in order.
        /// </summary>
        public static List<string> Answer(Action action, params DialogResult[] answers)
        {
            List<string> shown = new List<string>();
            Queue<DialogResult> queue = new Queue<DialogResult>(answers);
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form form in new List<Form>(OpenForms()))
                    {
                        if (form.GetType().Name != "MessageBoxForm" || !form.Visible) continue;
                        FieldInfo text = form.GetType().GetField("msgbox_text", Any);
                        shown.Add(text == null ? form.Text : (string)text.GetValue(form));
                        form.DialogResult = queue.Count > 0 ? queue.Dequeue() : DialogResult.OK;
                    }
                };
                timer.Start();
                action();
                timer.Stop();
            }
            return shown;
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms) yield return form;
        }

        /// <summary>
        /// Sets one session value (App.config appSettings) for the run. Mono builds a new
        /// AppSettings collection from the loaded configuration at each read, so the value goes
        /// into that configuration's appSettings section.
        /// </summary>
        public static void Session(string key, string value)
        {
            object system = typeof(ConfigurationManager).GetField("configSystem", Any).GetValue(null);
            Configuration config = (Configuration)system.GetType().GetProperty("Configuration", Any).GetValue(system, null);
            KeyValueConfigurationCollection settings = config.AppSettings.Settings;
            settings.Remove(key);
            settings.Add(key, value);
        }
    }
}
