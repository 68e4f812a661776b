/*
 * Empty class with no members or behaviour.
 */
using System.Management;
using System.Windows.Forms;

namespace install_test_lib
{
    class removeDevice
    {
    }
}
