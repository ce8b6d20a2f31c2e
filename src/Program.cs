using System;
using System.IO;
using System.Diagnostics;
using System.Globalization;


namespace pstopdf
{
    class Program
    {
        /// <summary>
        /// Ends with a backslash so file names can be appended directly.
        /// </summary>
        private static string progFolder;
        static void Main(string[] args)
        {
            //Sets the work path to the current one.
            progFolder = Directory.GetCurrentDirectory() + @"\";

            //PS input file name.
            string psFile = args[0];

            //PDF output file name.
            string pdfFile = args[1];

            //GhostScript args
            string cmdLine = " -sDEVICE=pdfwrite -dBATCH -dQUIET -dSAFER -sPAPERSIZE=a4 -dNOPAUSE -dCompatibilityLevel=1.4 -dNOPLATFONTS ";
            // Output switch goes before the input file; each path is quoted so spaces don't split
            // it.
            cmdLine += "-sOutputFile=\"" + StripQuotes(pdfFile) + "\" \"" + StripQuotes(psFile) + "\"";

            //Opens GhostScript
            Process prc = new Process();

            //IMPORTANT: 32bit system
            prc.StartInfo.FileName = progFolder + @"gswin32c.exe";

            //GhostScript arguments
            prc.StartInfo.Arguments = cmdLine;

            //Write log
            WriteLog(prc.StartInfo.Arguments, 0);
            prc.StartInfo.RedirectStandardOutput = true;
            // Must be false for output redirection to work; otherwise Start throws.
            prc.StartInfo.UseShellExecute = false;

            //Executes.
            prc.Start();

            //Gets the console result.
            string res = prc.StandardOutput.ReadToEnd();

            //Waits for GhostScript to exit.
            prc.WaitForExit();

            //Write log
            WriteLog(res, 0);
        }

        //File names cannot contain quotes; removing them keeps each path a single argument.
        private static string StripQuotes(string value)
        {
            return value == null ? string.Empty : value.Replace("\"", string.Empty);
        }

        public static void WriteLog(string message, int ErrorLevel)
        {
            string dataLine = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + " pstopdf [" + ErrorLevel.ToString() + "] " + message;

            //Creates folder.
            if (!Directory.Exists(progFolder + @"log")) Directory.CreateDirectory(progFolder + @"log");

            // Append mode creates the file when missing.
            StreamWriter sW = new StreamWriter(File.Open(progFolder + @"log\PS-PDF.txt", FileMode.Append));
            sW.WriteLine(dataLine);
            sW.Close();
        }
    }
}
