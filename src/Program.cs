/*
 * Starts the program by creating one screen from this assembly, named by the class name on the
 * command line. OpenScreen handles three kinds: a self-loading dynamic form, an editing control
 * that it wraps in a host form and gives the configured patient, or a plain form. Main runs a
 * message loop only for a form that is still open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ELBEREX.EmrSysCom;

namespace ELBEREX
{
    /// <summary>
    /// 启动：如EMR主程序一样，按类名打开一个界面（动态窗体、编辑组件或普通窗体）
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: ELBEREX.Emr.exe <screen class name>");
                // Exit code 2 ends the process here, before any screen is created.
                Environment.Exit(2);
            }
            Application.EnableVisualStyles();
            Form form = OpenScreen(args[0]);
            if (form != null)
            {
                Application.Run(form);
            }
        }

        /// <summary>
        /// 按类名创建界面并打开；返回仍需消息循环的窗体，模态窗体关闭后返回null
        /// </summary>
        public static Form OpenScreen(string strClassName)
        {
            // Matches the simple or full name. First throws when nothing matches, and with
            // duplicate simple names the first type found wins. CreateInstance needs a public
            // parameterless constructor.
            Type type = typeof(Program).Assembly.GetTypes().First(t => t.Name == strClassName || t.FullName == strClassName);
            object screen = Activator.CreateInstance(type);
            if (screen is EMRDynamicFormInterface)
            {
                ((EMRDynamicFormInterface)screen).LoadForm(true);
                Form dynamicForm = (Form)screen;
                // LoadForm(true) may already have shown and closed the form. A disposed or hidden
                // form gives null, so Main starts no loop.
                return dynamicForm.IsDisposed || !dynamicForm.Visible ? null : dynamicForm;
            }
            if (screen is EmrEditUCInterface)
            {
                Control control = (Control)screen;
                Form host = new Form();
                host.Text = strClassName;
                host.ClientSize = control.Size;
                control.Dock = DockStyle.Fill;
                host.Controls.Add(control);
                ((EmrEditUCInterface)screen).setPatientInfo(EmrSysPubVar.getCurPatientID(), EmrSysPubVar.getCurPatientVisitID());
                return host;
            }
            // Any other type must be a Form, or this cast throws InvalidCastException.
            return (Form)screen;
        }
    }
}
