namespace install_test_lib
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;


    [System.ComponentModel.RunInstallerAttribute(true)]
    public class Installer1 : System.Configuration.Install.Installer
    {
        public static string pru_folder = "Contoso-1402dn\\Contoso-1402dn Driver Manager";
        public static string lnk_name = "Contoso-1402dn Driver Manager.lnk";
        public static string exe_p = @"C:\ProgramData\Microsoft\Windows\Start Menu\Programs\" + pru_folder + "\\" + lnk_name;
        public static string exe_p_x86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Contoso\Contoso-1403dnw Driver Manager/contoso1403dnw_setup.exe";


        // Installer overrides --------------------------------
        private System.ComponentModel.IContainer components;

        public Installer1()
        {
            InitializeComponent();

            this.BeforeUninstall += Installer1_BeforeUninstall;
            this.AfterUninstall += Installer1_AfterUninstall;
            this.BeforeInstall += Installer1_BeforeInstall;
            this.AfterInstall += Installer1_AfterInstall;
            this.Committing += Installer1_Committing;
            this.Committed += Installer1_Committed;
        }

        [STAThread]
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);            
        }

        [STAThread]
        public override void Uninstall(IDictionary stateSaver)
        {
            base.Uninstall(stateSaver);
        }


        [STAThread]
        public override void Commit(IDictionary stateSaver)
        {
            base.Commit(stateSaver);
        }

        public static void Installer1_Committing(object sender, InstallEventArgs e)
        {
        }
        public static void Installer1_BeforeInstall(object sender, InstallEventArgs e)
        {
        }

        public static void Installer1_AfterInstall(object sender, InstallEventArgs e)
        {
        }
        public static void Installer1_BeforeUninstall(object sender, InstallEventArgs e)
        {
        }

        public static void Installer1_AfterUninstall(object sender, InstallEventArgs e)
        {
        }
        public static void Installer1_Committed(object sender, InstallEventArgs e)
        {
            if (File.Exists(exe_p))
            {
                try
                {
                    System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                    info.FileName = exe_p;
                    info.Verb = "runas";
                    System.Diagnostics.Process.Start(info);
                }
                catch (Exception) { }
            }
        }


        public void testtt()
        {
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
