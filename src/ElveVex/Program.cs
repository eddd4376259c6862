using System;
using System.Windows.Forms;

namespace ElveVex
{
    public static class Program
    {
        /// <summary>
        /// Starts the program with its main window.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
