/*
 * Copies a temporary two-level source tree with filesExec.copyFolder, then copies it again after
 * changing a file, then copies from a folder that does not exist.
 */
using System.IO;
using Xunit;

namespace install_test_lib
{
    public class folderTests
    {
        [Fact]
        public void CopyFolderCopiesTheTreeOverwritesAndReportsErrors()
        {
            // A random folder name under the temp path keeps separate runs apart.
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string source = Path.Combine(root, "source");
            Directory.CreateDirectory(Path.Combine(source, "a", "b"));
            File.WriteAllText(Path.Combine(source, "top.txt"), "top");
            File.WriteAllText(Path.Combine(source, "a", "b", "deep.txt"), "old");
            // Neither new1 nor new2 exists yet, so copyFolder must create the whole target path.
            string target = Path.Combine(root, "new1", "new2");

            filesExec.copyFolder(source, target);
            Assert.Equal("top", File.ReadAllText(Path.Combine(target, "top.txt")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(target, "a", "b", "deep.txt")));

            File.WriteAllText(Path.Combine(source, "a", "b", "deep.txt"), "new");
            // Copying onto an existing target must overwrite deep.txt, so "old" becomes "new".
            filesExec.copyFolder(source, target);
            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "a", "b", "deep.txt")));
            // The source file must still be there, so this is a copy and not a move.
            Assert.True(File.Exists(Path.Combine(source, "top.txt")));
            // ThrowsAny also accepts subclasses of IOException, such as
            // DirectoryNotFoundException.
            Assert.ThrowsAny<IOException>(() => filesExec.copyFolder(Path.Combine(root, "missing"), target));
        }
    }
}
