/*
 * Starts the application by running formMaster's message loop on the main thread.
 */
namespace MobileInventurTastaturScanner
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        [MTAThread]
        private static void Main()
        {
            Application.Run(new formMaster());
        }
    }
}
