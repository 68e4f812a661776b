/*
 * Tests the printer, driver and port helpers by reading back what they leave in the in-memory WMI
 * instance store or return from a ports file under WINDIR. The store is static and lasts for the
 * whole process, so anything these tests put into it stays there for later tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using Xunit;

namespace install_test_lib
{
    /// <summary>
    /// Printers, drivers and ports, through the WMI and spooler stand-ins.
    /// </summary>
    public class deviceTests
    {
        [Fact]
        public void AddDevUpdatesThePrinterWithTheSameDeviceID()
        {
            // Both calls use the same name "Office" with different ports. The assertions expect
            // the second call to replace the first printer, not add a second one.
            addDevice.addDev("Office", "LPT1:", "Model X");
            addDevice.addDev("Office", "COM1:", "Model X");

            // The filter on DeviceID keeps other printers held in the store out of the count.
            var printers = new ManagementObjectSearcher(new SelectQuery("Win32_Printer")).Get()
                .Where(p => (string)p["DeviceID"] == "Office").ToList();
            Assert.Single(printers);
            Assert.Equal("COM1:", printers[0]["PortName"]);
            Assert.Equal("Model X", printers[0]["DriverName"]);
        }

        [Fact]
        public void GetDriverNamesCutsNamesAtTheCommaAndSkipsNoName()
        {
            // A null Name is stored as null. The expected list leaves it out and cuts "Model
            // X,3,Windows x64" at the comma to "Model X".
            foreach (string name in new[] { "Model X,3,Windows x64", null, "Model Y" })
            {
                var driver = new ManagementClass("Win32_PrinterDriver").CreateInstance();
                driver["Name"] = name;
                driver.Put(new PutOptions { Type = PutType.UpdateOrCreate });
            }

            Assert.Equal(new[] { "Model X", "Model Y" }, addDevice.GetDriverNames());
        }

        [Fact]
        public void GetPortNamesListsThePortsInOrder()
        {
            // Path.Combine throws if WINDIR is unset.
            string ports = Path.Combine(Environment.GetEnvironmentVariable("WINDIR"), "ports");
            File.WriteAllText(ports, "LPT1:\nCOM1:\nFILE:\n");
            try
            {
                Assert.Equal(new[] { "LPT1:", "COM1:", "FILE:" }, deviceMsg.GetPortNames());
            }
            finally
            {
                File.Delete(ports);
            }
            // Once the file is deleted, an empty list is expected, not an exception.
            Assert.Empty(deviceMsg.GetPortNames());
        }
    }
}
