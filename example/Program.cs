/*
 * For each command-line path, registers a startup shortcut, reads it back to print the shortcut
 * and target paths, then deletes it; one ShortcutFile instance serves every path.
 */
using System;

namespace CreateStartupFile.Example
{
    /// <summary>
    /// Register each executable given on the command line, read its shortcut back and delete it.
    /// </summary>
    public class Program
    {
        public static void
        Main(
            string[] args)
        {
            ShortcutFile shortcutFile = new ShortcutFile();

            foreach (string exeFileFullPath in args)
            {
                Exception ex = shortcutFile.Create(exeFileFullPath);
                if (ex != null)
                {
                    Console.WriteLine(ex.Message);  // 登録できない場合は次のファイルへ
                    continue;
                }

                // The shortcut path is rebuilt from the executable path because Create returns
                // only an error or null; Delete then receives info.FilePath, the full shortcut
                // path.
                ShortcutFile.ShortcutFileInfo info = shortcutFile.GetShortcutFileInfo(shortcutFile.CreateStartupShortcutFileFullPath(exeFileFullPath));
                Console.WriteLine(info.FilePath + " -> " + info.LinkPath);

                ex = shortcutFile.Delete(info.FilePath);
                Console.WriteLine("Delete: " + (ex == null ? "OK" : ex.Message));
            }
        }
    }
}
