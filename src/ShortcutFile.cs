using System;
using System.IO;

using IWshRuntimeLibrary;

namespace CreateStartupFile
{
    /* Must add COM reference the back of this project (Microsoft.IWshRuntimeLibrary) */
    /// <summary>
    /// Create Startup shortcut file class.
    /// </summary>
    public class ShortcutFile
    {
        /// <summary>
        /// Get shortcut file info object. This object is class ShortcutFileInfo type.
        /// Please cast type there is much.
        /// </summary>
        /// <param name="shortcutFilePath">Shortcut file path.</param>
        /// <returns>ShortcutFileInfo object.</returns>
        public ShortcutFileInfo
        GetShortcutFileInfo(string shortcutFilePath)
        {
            WshShell wsh = new WshShell();                                              // create wsh shell
            // CreateShortcut only loads or prepares the shortcut object; nothing is written to
            // disk here.
            IWshShortcut shortcut = (IWshShortcut)wsh.CreateShortcut(shortcutFilePath); // get shortcut
            ShortcutFileInfo info = new ShortcutFileInfo();

            info.FilePath = shortcut.FullName;
            info.LinkPath = shortcut.TargetPath;
            if (System.Runtime.InteropServices.Marshal.IsComObject(shortcut))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(shortcut);  // これがないと、二度と作成できなくなる
            }

            // Returns a copy with the same two string fields.
            return (ShortcutFileInfo)info.Clone();
        }

        /// <summary>
        /// Create shortcut file of startup object.
        /// </summary>
        /// <param name="appFileName">Execute file.</param>
        /// <returns>Shortcut file path of startup object.</returns>
        public string
        CreateStartupShortcutFileFullPath(
            string appFileName)
        {
            if (string.IsNullOrEmpty(appFileName))
            {
                // Null or empty input gives null rather than a path.
                return null;
            }

            // 実行ファイルにディレクトリが含まれていたら、削除する
            if (appFileName.Contains(Path.DirectorySeparatorChar.ToString()))
            {
                // Keeps only the file name, so a full executable path can be passed.
                appFileName = Path.GetFileName(appFileName);
            }

            // 拡張子が".exe"がファイル名に含まれていたら、外す
            if (appFileName.Contains(".exe"))
            {
                // Cuts at the last dot, not at ".exe", so "my.exe.old" becomes "my.exe".
                appFileName = appFileName.Substring(0, appFileName.LastIndexOf('.'));
            }

            string desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            string startUpDir = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            // Path.Combine discards desktopDir because the second argument is already rooted, so
            // the result is the Startup folder plus name plus ".lnk", e.g. "...\Startup\App.lnk".
            string startupPath = Path.Combine(desktopDir, startUpDir + Path.DirectorySeparatorChar + appFileName + ".lnk");

            return startupPath;
        }

        /// <summary>
        /// Create Startup shortcut file for executable file path.
        /// </summary>
        /// <param name="exeFileFullPath">Executable file path.</param>
        /// <returns>Exception after try - catch and executed.</returns>
        public Exception
        Create(
            string exeFileFullPath)
        {
            if (string.IsNullOrEmpty(exeFileFullPath))
            {
                // An empty path is reported by returning the exception, not throwing it, like
                // every failure in this class.
                return new ArgumentNullException();
            }

            string executableDirectory = Path.GetDirectoryName(exeFileFullPath);
            string executableName = Path.GetFileName(exeFileFullPath);
            string shortcutFileName = executableName;
            if (shortcutFileName.Contains(".exe"))
            {
                // Cuts at the last ".exe", so "App.exe" gives the shortcut name "App".
                shortcutFileName = shortcutFileName.Substring(0, shortcutFileName.LastIndexOf(".exe"));
            }

            // forceCreate is true, so calling this again replaces the existing shortcut for the
            // same name.
            return
            Create(
                executableDirectory,
                executableName,
                shortcutFileName,
                true);
        }

        /// <summary>
        /// Create Startup shortcut file for executable file path.
        /// ショートカットのファイルパスを指定するが複数回実行した場合には同一起動バイナリのショートカットは
        /// 上書きする。
        /// </summary>
        /// <param name="executableDirectory">Executable file directory.</param>
        /// <param name="executableName">Executable file name.</param>
        /// <param name="shortcutFileName">Shortcut file path for Startup folder.</param>
        /// <param name="forceCreate">Overwrite flag.</param>
        /// <returns>Exception after try - catch and executed.</returns>
        public Exception
        Create(
            string executableDirectory,
            string executableName,
            string shortcutFileName,
            bool forceCreate)
        {
            string startupAppShortcutFilePath;

            try
            {
                // The name passed here is the shortcut name, not the executable name, so the .lnk
                // file is named after shortcutFileName.
                startupAppShortcutFilePath = CreateStartupShortcutFileFullPath(shortcutFileName);
            }
            catch (Exception ex)
            {
                return ex;  // 起動時実行ファイルの、ショートカットファイルを作成できない場合
            }

            // With forceCreate false an existing shortcut is kept and the call counts as success;
            // with true it is overwritten.
            if (File.Exists(startupAppShortcutFilePath) && !forceCreate)
            {
                // すでに起動時実行ファイルが登録されている場合
                return null;
            }

            // The target always ends in ".exe" (in any letter case), even when the caller gave a name without it.
            if (!executableName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                executableName += ".exe";
            }

            WshShell wsh = new WshShell();                                                  // create wsh shell
            IWshShortcut shortcut = (IWshShortcut)wsh.CreateShortcut(startupAppShortcutFilePath);    // get shortcut

            // 起動ファイルへのパス
            shortcut.TargetPath = executableDirectory + Path.DirectorySeparatorChar + executableName;
            // 起動ディレクトリ
            shortcut.WorkingDirectory = executableDirectory;
            // ウィンドウスタイル
            shortcut.WindowStyle = 1;
            // アイコンの位置
            shortcut.IconLocation = executableDirectory + Path.DirectorySeparatorChar + executableName + ",0";

            try
            {
                // save
                shortcut.Save();
            }
            catch (Exception ex)
            {
                return ex;
            }
            finally
            {
                // A COM shortcut object is released whether Save succeeds or throws.
                if (System.Runtime.InteropServices.Marshal.IsComObject(shortcut))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(shortcut);  // これがないと、二度と作成できなくなる
                }
            }

            return null;
        }

        /// <summary>
        /// Delete Startup shortcut file.
        /// </summary>
        /// <param name="shortcutFileName">Delete shortcut file of startup object.</param>
        /// <returns>Exception after try - catch and executed.</returns>
        public Exception
        Delete(
            string shortcutFileName)
        {
            try
            {
                // An existing file path is deleted as given; anything else is taken as a bare
                // shortcut name in the Startup folder.
                if (File.Exists(shortcutFileName))
                {
                    File.Delete(shortcutFileName);
                }
                else
                {
                    string startUpDir = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
                    // File.Delete does not fail when the file is missing, so deleting a shortcut
                    // that does not exist returns null.
                    File.Delete(startUpDir + Path.DirectorySeparatorChar + shortcutFileName + ".lnk");
                }
            }
            catch (Exception ex)
            {
                return ex;
            }

            return null;
        }

        /// <summary>
        /// Shortcut file content object info class.
        /// </summary>
        public class ShortcutFileInfo : ICloneable
        {
            /// <summary>
            /// Shortcut file path.
            /// </summary>
            public string FilePath;

            /// <summary>
            /// Link target file path.
            /// </summary>
            public string LinkPath;

            /// <summary>
            /// Clone shortcut file info object.
            /// </summary>
            /// <returns>Cloned object.</returns>
            public object
            Clone()
            {
                ShortcutFileInfo clone = new ShortcutFileInfo();

                clone.FilePath = FilePath;
                clone.LinkPath = LinkPath;

                return clone;
            }
        }
    }
}
