/*
 * Lists the names of the ports known to the local print spooler. It calls winspool's EnumPortsA at
 * level 2 twice: first with no buffer, to learn the byte size and count, then with an unmanaged
 * buffer that is walked as consecutive PORT_INFO_2 records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace install_test_lib
{
    class deviceMsg
    {     
       /// <summary>
       /// Fields stay in this order to match the level 2 record; strings marshal as ANSI, as
       /// EnumPortsA returns.
       /// </summary>
       public struct PORT_INFO_2
       {
          public string pPortname;
          public string pMonitorName;
          public string pDescription;
          public PortType fPortType;
          internal int Reserved;
       }
       /// <summary>
       /// Bits combine, for example 0x3 means write and read.
       /// </summary>
       [Flags]
       public enum PortType : int
       {
          write = 0x1,
          read = 0x2,
          redirected = 0x4,
          net_attached = 0x8
       }

       [DllImport("winspool.drv", EntryPoint = "EnumPortsA", SetLastError = true,
        CharSet = CharSet.Ansi, ExactSpelling = true,
        CallingConvention = CallingConvention.StdCall)]
       public static extern int EnumPortsA(
         string name, 
         int level, 
         IntPtr ports, 
         int cbbuf, 
         ref int pcbneeded, 
         ref int pcreturned);

       public static List<string> GetPortNames()
        {
         int plen = 0;
         int cnt = 0;
         IntPtr ptr = IntPtr.Zero;
         IntPtr ptr2 = IntPtr.Zero;
         List<string> port_names = new List<string>();
         PORT_INFO_2[] pi2 = null;

         // With a zero-size buffer, only plen and cnt are filled; the return value is overwritten.
         int bret = EnumPortsA("", 2, ptr, 0, ref plen, ref cnt);
         try
         {
            ptr = Marshal.AllocHGlobal(plen + 1);
            bret = EnumPortsA("", 2, ptr, plen, ref plen, ref cnt);
            if (bret != 0)
            {
               ptr2 = ptr;
               pi2 = new PORT_INFO_2[cnt];
               for (int i = 0; i < cnt; i++)
               {
                  pi2[i] = (PORT_INFO_2)Marshal.PtrToStructure(ptr2, typeof(PORT_INFO_2));
                  // Records lie back to back, so each step moves by one record size.
                  ptr2 = (IntPtr)(ptr2.ToInt64() + Marshal.SizeOf(typeof(PORT_INFO_2)));
               }
               ptr2 = IntPtr.Zero;
            }
            
            for (int x = 0; x < cnt; x++)
            {
               port_names.Add(pi2[x].pPortname);
            }
            return port_names;
         }
         finally
         {
            // PtrToStructure already copied the strings into managed ones, so freeing the buffer
            // leaves the returned names intact.
            if (IntPtr.Zero != ptr)
            {
                Marshal.FreeHGlobal(ptr);
                ptr = IntPtr.Zero;
                ptr2 = IntPtr.Zero;
            }
         }
        }

    }
}
