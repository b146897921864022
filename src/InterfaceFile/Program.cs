using System;
using System.Windows.Forms;

namespace InterfaceFile
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles and text rendering have to be set before the first form is created, so
            // Run comes last.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmInterfaceFile());
        }
    }
}
