/*
 * Empty class with only a parameterless constructor and no state.
 */
using System.Management;
using System.Windows.Forms;

namespace install_test_lib
{
    class connectToDevice
    {
        public connectToDevice()
        {
        }
        
    }
}
