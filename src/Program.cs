/*
 * Starts the program with MainForm as the main window.
 */
using System;
using System.Windows.Forms;

namespace keisanWM
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
