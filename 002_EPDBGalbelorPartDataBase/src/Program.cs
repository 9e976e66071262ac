using System;
using System.Windows.Forms;

namespace EPDB_GalbelorPartDataBase
{
    static class Program
    {
        /// <summary>
        /// The start of the program: MainForm reads Parameters.JSON, connects and shows the log-in.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
