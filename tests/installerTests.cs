/*
 * Calls Installer1's install and commit methods through reflection, in a fixed order, with one
 * shared state dictionary. It checks that the commit steps start the program at Installer1.exe_p
 * only when that file exists. Since the program runs in a separate process, the test polls for the
 * mark file it creates.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace install_test_lib
{
    /// <summary>
    /// Drives Installer1 in the order that Mono's installutil uses.
    /// </summary>
    public class installerTests
    {
        static void call(Installer1 inst, string name, IDictionary state)
        {
            // Binding flags cover public and non-public methods that take a single IDictionary, so
            // protected methods such as OnBeforeInstall can be called.
            inst.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new[] { typeof(IDictionary) }, null).Invoke(inst, new object[] { state });
        }

        static void installAndCommit(string mark)
        {
            var inst = new Installer1();
            // The same Hashtable is passed to every step, as saved state.
            var state = new Hashtable();
            call(inst, "OnBeforeInstall", state);
            call(inst, "Install", state);
            call(inst, "OnAfterInstall", state);
            call(inst, "OnCommitting", state);
            // The mark must not exist before Commit, so nothing may start the program during
            // install or committing.
            Assert.False(File.Exists(mark));
            call(inst, "Commit", state);
            call(inst, "OnCommitted", state);
        }

        static bool waitFor(string path)
        {
            // Checks up to 100 times, 50 ms apart, which is about 5 seconds, then checks once more
            // for the return value.
            for (int i = 0; i < 100 && !File.Exists(path); i++)
            {
                Thread.Sleep(50);
            }
            return File.Exists(path);
        }

        [Fact]
        public void CommittedStartsTheProgramOnlyWhenItExists()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "manager.sh");
            string mark = Path.Combine(dir, "mark");
            // exe_p is static and is set before any Installer1 is created.
            Installer1.exe_p = script;

            // The script has not been written yet, so no program should run.
            installAndCommit(mark);
            Assert.False(File.Exists(mark));

            File.WriteAllText(script, "#!/bin/sh\ntouch '" + mark + "'\n");
            // WaitForExit makes sure the execute bit is set before the second install starts the
            // script.
            Process.Start("chmod", "+x " + script).WaitForExit();
            installAndCommit(mark);
            Assert.True(waitFor(mark));
        }
    }
}
