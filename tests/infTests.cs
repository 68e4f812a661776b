/*
 * Writes a minimal INF file into a new temporary folder. Each test then checks that an install
 * path leaves a file of the same name in WINDIR's INF folder.
 */
using System;
using System.IO;
using Xunit;

namespace install_test_lib
{
    /// <summary>
    /// INF installs through the InfDefaultInstall and SetupAPI stand-ins.
    /// </summary>
    public class infTests
    {
        static string newInf(string name)
        {
            // The folder name contains a space, so each install is given a path with a space in
            // it.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "printer drivers");
            Directory.CreateDirectory(dir);
            string inf = Path.Combine(dir, name);
            File.WriteAllText(inf, "[Version]\nSignature=\"$Windows NT$\"\n");
            return inf;
        }

        /// <summary>
        /// This is the path where each test expects the installed copy of the INF to appear.
        /// </summary>
        static string installed(string name)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("WINDIR"), "INF", name);
        }

        [Fact]
        public void InstallINFInstallsTheINFGiven()
        {
            addDevice.installINF(newInf("model x.inf"));

            Assert.True(File.Exists(installed("model x.inf")));
        }

        [Fact]
        public void InstallINF2CopiesTheINF()
        {
            // installINF2 reports success as a bool, and the file must appear as well.
            Assert.True(addDevice.installINF2(newInf("model y.inf")));

            Assert.True(File.Exists(installed("model y.inf")));
        }
    }
}
