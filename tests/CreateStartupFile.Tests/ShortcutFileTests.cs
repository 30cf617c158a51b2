using System;
using System.IO;

using Xunit;

namespace CreateStartupFile.Tests
{
    public class ShortcutFileTests
    {
        private readonly ShortcutFile shortcutFile = new ShortcutFile();
        private readonly string startUpDir = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

        [Fact]
        public void CreateStartupShortcutFileFullPathGivesStartupFolderNameAndLnk()
        {
            string expected = startUpDir + Path.DirectorySeparatorChar + "App.lnk";

            Assert.Equal(expected, shortcutFile.CreateStartupShortcutFileFullPath("App"));
            Assert.Equal(expected, shortcutFile.CreateStartupShortcutFileFullPath(Path.Combine(Path.GetTempPath(), "tools", "App.exe")));
            Assert.Null(shortcutFile.CreateStartupShortcutFileFullPath(null));
            Assert.Null(shortcutFile.CreateStartupShortcutFileFullPath(""));
        }
    }
}
