/*
 * xUnit tests that drive the socket server end to end. One fixture starts the server once for the
 * test class. Send writes an XML DoorRequest over TCP and reads the reply until the connection
 * closes. Messages collects what the server queued for display. The tests check the replies for
 * issuing, reading and erasing cards, the failure paths, the loopback-only listener, log output,
 * and how settings default when their file is absent.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using log4net;
using log4net.Appender;
using log4net.Config;
using PMS.Client.DoorLock.Manager;
using Xunit;

namespace PMS.Client.DoorLock.Tests
{
    /// <summary>
    /// Starts the program's server in the program's folder, where the README's test command puts
    /// the encoder stand-ins, with log4net configured from the program's own config file.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public ServerFixture( )
        {
            // The working directory is set before Start, because DoorLockManager and
            // SettingManager build their paths from Environment.CurrentDirectory.
            Environment.CurrentDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory , "../../../../PMS.Client.DoorLock/bin/Debug/net48");
            XmlConfigurator.Configure(new FileInfo("PMS.Client.DoorLock.exe.config"));
            SocketServer.GetInstance().Start();
        }

        public void Dispose( )
        {
            SocketServer.GetInstance().Stop();
        }
    }

    public class DoorLockTest : IClassFixture<ServerFixture>
    {
        private const string ISSUE_CARD = "<DoorRequest type=\"IssueCard\"><RequestID>1</RequestID><RegisterId>R001</RegisterId><RoomBuildingCode>1</RoomBuildingCode><RoomFloorCode>3</RoomFloorCode><RoomNo>305</RoomNo><GuestName>张三</GuestName><CheckInDate>2026-12-13</CheckInDate><CheckInTime>14:00</CheckInTime><CheckOutDate>2026-12-14</CheckOutDate><CheckOutTime>12:00</CheckOutTime></DoorRequest>";

        private const string READ_CARD = "<DoorRequest type=\"ReadCard\"><RequestID>2</RequestID></DoorRequest>";

        private const string ERASE_CARD = "<DoorRequest type=\"EraseCard\"><RequestID>3</RequestID></DoorRequest>";

        /// <summary>
        /// The field is static so that text drained from the shared queue accumulates. Draining
        /// empties the queue, so a later Messages call still returns text taken earlier.
        /// </summary>
        private static string messages = "";

        private static string Send( string request )
        {
            // Connection failures are retried while i < 50, with 100 ms sleeps, so about 5 s in
            // all in case the listener is not yet accepting. The failure on the 51st attempt
            // propagates to the caller.
            for ( int i = 0 ; ; i++ )
            {
                try
                {
                    using ( TcpClient client = new TcpClient("127.0.0.1" , 8886) )
                    {
                        NetworkStream stream = client.GetStream();
                        byte[] buffer = Encoding.UTF8.GetBytes(request);
                        stream.Write(buffer , 0 , buffer.Length);
                        // ReadToEnd returns only once the server closes the connection. A request
                        // the server does not answer therefore yields an empty string.
                        return new StreamReader(stream , Encoding.UTF8).ReadToEnd();
                    }
                }
                catch ( SocketException ) when ( i < 50 )
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static string Messages( )
        {
            MessageManager messageManager = MessageManager.GetInstance();
            while ( messageManager.HasMoreMessage() )
            {
                messages += messageManager.GetMessage();
            }
            return messages;
        }

        [Fact]
        public void IssueReadAndEraseCardOverTcp( )
        {
            // DelayMinute, 1 unless the settings say otherwise, moves check-in 14:00 back to 13:59.
            Assert.Contains("<ResultCode>200</ResultCode><ResultMessage>发卡成功</ResultMessage><CardNo>305202612131359</CardNo>" , Send(ISSUE_CARD));
            // Only the prefix 305 is checked, the room number that begins the issued card number.
            Assert.Contains("<ResultCode>200</ResultCode><ResultMessage>读卡成功</ResultMessage><CardNo>305" , Send(READ_CARD));
            Assert.Contains("<ResultCode>200</ResultCode><ResultMessage>注销卡成功</ResultMessage>" , Send(ERASE_CARD));
            Assert.Contains("<ResultCode>500</ResultCode><ResultMessage>读卡失败</ResultMessage>" , Send(READ_CARD));

            // A room number that is not a number gives the card the number -1, issued and read.
            Assert.Contains("<ResultCode>200</ResultCode><ResultMessage>发卡成功</ResultMessage><CardNo>-1</CardNo>" , Send(ISSUE_CARD.Replace(">305<" , ">A-305<")));
            Assert.Contains("<ResultCode>200</ResultCode><ResultMessage>读卡成功</ResultMessage><CardNo>-1</CardNo>" , Send(READ_CARD));

            // No card is made when the room file cannot be written.
            File.Delete("C:/selvatix/room.ini");
            // A directory with the room file's name makes writing that file fail. The finally
            // block removes the directory again.
            Directory.CreateDirectory("C:/selvatix/room.ini");
            try
            {
                Assert.Contains("<ResultCode>500</ResultCode><ResultMessage>发卡失败</ResultMessage>" , Send(ISSUE_CARD));
            }
            finally
            {
                Directory.Delete("C:/selvatix/room.ini");
            }

            // The server listens on this computer only.
            IPAddress address = NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address).First(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            using ( TcpClient client = new TcpClient() )
            {
                Assert.Throws<SocketException>(( ) => client.Connect(address , 8886));
            }
            Assert.Contains("门锁接口监听服务器已经启动" , Messages());
            Assert.Contains("不是宾客卡" , Messages());

            // The first log4net appender is cast to FileAppender. FileShare.ReadWrite lets the log
            // be read while it may still be open for writing.
            string logFile = ( (FileAppender)LogManager.GetRepository().GetAppenders()[0] ).File;
            using ( StreamReader reader = new StreamReader(new FileStream(logFile , FileMode.Open , FileAccess.Read , FileShare.ReadWrite)) )
            {
                Assert.Contains("处理请求: " + ERASE_CARD , reader.ReadToEnd());
            }
        }

        [Fact]
        public void RequestThatIsNotXmlIsLoggedAndNotAnswered( )
        {
            // Non-XML input gets no reply before the connection closes, so the read returns an
            // empty string.
            Assert.Equal("" , Send("hello"));
            Assert.Contains("无效的XML文档 hello" , Messages());
        }

        [Fact]
        public void SettingIsReadFromTheFileAndDefaultedWithoutIt( )
        {
            // In the program folder, the setting file is read and the lock is enabled. In an empty
            // temp folder, LoadSetting falls back to new T(), whose defaults are disabled with
            // DelayMinute 1.
            Assert.False(ClientSettingManager.GetInstance().LoadSetting().DoorLockSetting.IsDisabled);

            string programDir = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath() , Guid.NewGuid().ToString())).FullName;
            try
            {
                Model.DoorLockSetting defaults = ClientSettingManager.GetInstance().LoadSetting().DoorLockSetting;
                Assert.True(defaults.IsDisabled);
                Assert.Equal(1 , defaults.DelayMinute);
            }
            finally
            {
                // The working directory is restored because the fixture's paths and the other
                // tests depend on it.
                Environment.CurrentDirectory = programDir;
            }
        }
    }
}
