/*
 * Stand-in for the Windows Script Host object model (COM library IWshRuntimeLibrary), which does
 * not exist off Windows. It holds only the members that ShortcutFile.cs calls. A shortcut is kept
 * in this stand-in's own plain text format, not the Windows .lnk binary one: one property a line,
 * "Name=value", for TargetPath, WorkingDirectory, WindowStyle and IconLocation.
 */
using System.IO;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// Shortcut object, as returned by WshShell.CreateShortcut.
    /// </summary>
    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    /// <summary>
    /// Script host shell object.
    /// </summary>
    public class WshShell
    {
        /// <summary>
        /// Prepare a shortcut object for the path; nothing is written until Save.
        /// </summary>
        /// <param name="pathLink">Shortcut file path.</param>
        /// <returns>IWshShortcut object, loaded from the file when it exists.</returns>
        public object
        CreateShortcut(
            string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        public string FullName { get; }
        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public int WindowStyle { get; set; }
        public string IconLocation { get; set; }

        public
        WshShortcut(
            string pathLink)
        {
            FullName = Path.GetFullPath(pathLink);
            if (!File.Exists(FullName))
            {
                return;
            }

            foreach (string line in File.ReadAllLines(FullName))
            {
                string[] pair = line.Split('=', 2);
                switch (pair[0])
                {
                    case "TargetPath": TargetPath = pair[1]; break;
                    case "WorkingDirectory": WorkingDirectory = pair[1]; break;
                    case "WindowStyle": WindowStyle = int.Parse(pair[1]); break;
                    case "IconLocation": IconLocation = pair[1]; break;
                }
            }
        }

        public void
        Save()
        {
            File.WriteAllLines(FullName, new[]
            {
                "TargetPath=" + TargetPath,
                "WorkingDirectory=" + WorkingDirectory,
                "WindowStyle=" + WindowStyle,
                "IconLocation=" + IconLocation,
            });
        }
    }
}
