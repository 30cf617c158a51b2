/*
 * xUnit tests of ShortcutFile against the real Startup folder. xUnit builds a new instance per
 * test, so each test gets its own GUID-based shortcut name and Dispose removes that shortcut
 * afterwards. The tests cover path building, create and read-back, overwrite control, deletion by
 * name or path, and empty input.
 */
using System;
using System.IO;

using Xunit;

namespace CreateStartupFile.Tests
{
    public class ShortcutFileTests : IDisposable
    {
        private readonly ShortcutFile shortcutFile = new ShortcutFile();
        private readonly string startUpDir = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
        private readonly string exeDir = Path.Combine(Path.GetTempPath(), "tools");
        /// <summary>
        /// ToString("N") gives 32 hex digits without hyphens, which keeps the name valid as a file
        /// name.
        /// </summary>
        private readonly string name = "CreateStartupFileTest" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Plain concatenation mirrors the exact string CreateStartupShortcutFileFullPath is
        /// expected to return.
        /// </summary>
        private string ShortcutPath => startUpDir + Path.DirectorySeparatorChar + name + ".lnk";

        public void Dispose()
        {
            // File.Delete does nothing for a missing file, so tests that already deleted the
            // shortcut don't fail here.
            File.Delete(ShortcutPath);
        }

        [Fact]
        public void CreateStartupShortcutFileFullPathGivesStartupFolderNameAndLnk()
        {
            // A bare name and a full executable path map to the same result: the directory and
            // .exe are dropped and .lnk is appended.
            string expected = startUpDir + Path.DirectorySeparatorChar + "App.lnk";

            Assert.Equal(expected, shortcutFile.CreateStartupShortcutFileFullPath("App"));
            Assert.Equal(expected, shortcutFile.CreateStartupShortcutFileFullPath(Path.Combine(exeDir, "App.exe")));
            Assert.Null(shortcutFile.CreateStartupShortcutFileFullPath(null));
            Assert.Null(shortcutFile.CreateStartupShortcutFileFullPath(""));
        }

        [Fact]
        public void CreateRegistersExecutableAndGetShortcutFileInfoReadsItBack()
        {
            string exe = Path.Combine(exeDir, name + ".exe");

            Assert.Null(shortcutFile.Create(exe));

            ShortcutFile.ShortcutFileInfo info = shortcutFile.GetShortcutFileInfo(shortcutFile.CreateStartupShortcutFileFullPath(exe));
            Assert.Equal(ShortcutPath, info.FilePath);
            Assert.Equal(exe, info.LinkPath);
        }

        [Fact]
        public void CreateWithShortcutNameKeepsExistingUnlessForced()
        {
            Assert.Null(shortcutFile.Create(exeDir, "Old.exe", name, true));
            // With false, the existing shortcut is kept and no error is returned; the forced call
            // below also shows "New" gains an .exe extension.
            Assert.Null(shortcutFile.Create(exeDir, "New.exe", name, false));
            Assert.Equal(Path.Combine(exeDir, "Old.exe"), shortcutFile.GetShortcutFileInfo(ShortcutPath).LinkPath);

            Assert.Null(shortcutFile.Create(exeDir, "New", name, true));
            Assert.Equal(Path.Combine(exeDir, "New.exe"), shortcutFile.GetShortcutFileInfo(ShortcutPath).LinkPath);
        }

        [Fact]
        public void DeleteRemovesShortcutByNameOrPath()
        {
            shortcutFile.Create(exeDir, "App.exe", name, true);
            Assert.Null(shortcutFile.Delete(name));
            Assert.False(File.Exists(ShortcutPath));

            shortcutFile.Create(exeDir, "App.exe", name, true);
            Assert.Null(shortcutFile.Delete(ShortcutPath));
            Assert.False(File.Exists(ShortcutPath));

            // Deleting an already missing shortcut is expected to succeed with null.
            Assert.Null(shortcutFile.Delete(name));
        }

        [Fact]
        public void CreateWithEmptyPathReturnsArgumentNullException()
        {
            Assert.IsType<ArgumentNullException>(shortcutFile.Create(""));
        }
    }
}
