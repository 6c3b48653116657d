using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The tests share StaticIni, the stand-in servers and the open windows: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Answers the modal windows that open while a test's action runs, as a person would.</summary>
static class Dialogs
{
    /// <summary>A message box's message; another window's title.</summary>
    public static string TextOf(Form form)
    {
        FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        return message != null ? (string)message.GetValue(form) : form.Text;
    }

    /// <summary>
    /// Runs the action; each modal window that opens meanwhile is handed to answered until it returns true, having
    /// posted its answer to the window's thread (form.BeginInvoke). Returns the windows' texts in the order they opened.
    /// </summary>
    public static List<string> Run(Action action, Func<Form, bool> answered)
    {
        List<string> texts = new List<string>();
        HashSet<Form> seen = new HashSet<Form>(), done = new HashSet<Form>();
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.Modal && form.Visible && !done.Contains(form))
                {
                    if (seen.Add(form)) texts.Add(TextOf(form));
                    if (answered(form)) done.Add(form);
                }
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Dispose();
        }
        return texts;
    }

    /// <summary>Runs the action and answers each modal window at once.</summary>
    public static List<string> Run(Action action, Action<Form> answer)
    {
        return Run(action, form =>
        {
            form.BeginInvoke(answer, form);
            return true;
        });
    }

    /// <summary>Runs the action and closes each message box that opens with OK.</summary>
    public static List<string> Run(Action action)
    {
        return Run(action, form => form.DialogResult = DialogResult.OK);
    }

    /// <summary>Clicks the button of the window that has this text.</summary>
    public static void Press(Control window, string text)
    {
        window.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
    }
}
