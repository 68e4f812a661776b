using System.IO;
using System.Windows.Forms;

namespace install_test_lib
{
    /// <summary>
    /// Copies a folder tree, leaving the source in place.
    /// </summary>
    class filesExec
    {
        public static void copyFolder(string old_path, string new_path)
        {
            try
            {
                // CreateDirectory also makes missing parents, so a deep new_path works.
                if (!Directory.Exists(new_path))
                {
                    Directory.CreateDirectory(new_path);
                }

                string[] source_dirs = Directory.GetDirectories(old_path);
                string[] source_files = Directory.GetFiles(old_path);
                if (source_files.Length > 0)
                {
                    for (int i = 0; i < source_files.Length; i++)
                    {
                        // File.Copy overwrites, so an existing target file is replaced and the copy goes on.
                        File.Copy(Path.Combine(old_path, Path.GetFileName(source_files[i])), Path.Combine(new_path, Path.GetFileName(source_files[i])), true);                        
                    }
                }
                if (source_dirs.Length > 0)
                {
                    for (int i = 0; i < source_dirs.Length; i++)
                    {
                        // Recurses per subfolder, so nested folders keep the same relative layout.
                        copyFolder(Path.Combine(old_path, Path.GetFileName(source_dirs[i])), Path.Combine(new_path, Path.GetFileName(source_dirs[i])));
                    }
                }
            }
            catch
            {
                // An error ends the copy, so it goes on to the caller.
                throw;
            }
        }

        public filesExec()
        {
        }
    }
}
