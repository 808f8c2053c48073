using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Embroidery.Tests
{
    /// <summary>
    /// Answers the modal message boxes that the code under test shows on this thread (Mono's MessageBoxForm):
    /// each box gets the next answer, the last one repeating, and its text is recorded in Texts.
    /// </summary>
    public sealed class MessageBoxAnswers : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public MessageBoxAnswers(params DialogResult[] answers)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    if (!answered.Add(box))
                        continue;
                    Texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.DialogResult = answers[Math.Min(Texts.Count, answers.Length) - 1];
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
