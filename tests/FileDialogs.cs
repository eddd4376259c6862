using System.Linq;
using System.Windows.Forms;
using Xunit;

// The tests open windows and file dialogs, which must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElveVex.Tests
{
    internal static class FileDialogs
    {
        /// <summary>
        /// Answers the next file dialog with the path, from a timer that fires inside the dialog's
        /// own message loop: under Mono the dialog is a plain Form whose second ComboBox takes the
        /// file name. Disposing the timer stops it when no dialog came.
        /// </summary>
        public static Timer Answer(string path)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, args) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    ComboBox[] boxes = form.Controls.OfType<ComboBox>().Where(box => box.GetType() == typeof(ComboBox)).ToArray();
                    Button button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
                    if (boxes.Length == 2 && button != null)
                    {
                        timer.Dispose();
                        boxes[1].Text = path;
                        button.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }
    }
}
