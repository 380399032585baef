/*
 * Entry point. It configures log4net from the app config and starts the socket server unless the
 * door-lock setting disables it. It then runs MainForm until the form closes, and finally stops
 * the server.
 */
using System;
using System.Windows.Forms;
using log4net.Config;
using PMS.Client.DoorLock.Manager;

namespace PMS.Client.DoorLock
{
    static class Program
    {
        [STAThread]
        static void Main( )
        {
            XmlConfigurator.Configure();
            if ( !ClientSettingManager.GetInstance().LoadSetting().DoorLockSetting.IsDisabled )
            {
                SocketServer.GetInstance().Start();
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
            SocketServer.GetInstance().Stop();
        }
    }
}
