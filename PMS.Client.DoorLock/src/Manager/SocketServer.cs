using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using PMS.Client.DoorLock.Model;
using System.Xml;
using System.Threading;
using log4net;

namespace PMS.Client.DoorLock.Manager
{
    public class SocketServer
    {
        private static SocketServer server;

        private static readonly ILog logger = LogManager.GetLogger(typeof(SocketServer));

        private Thread thread;

        private Socket socket;

        private MessageManager messageManager;

        private DoorLockSetting setting;

        private SocketServer( )
        {
            this.messageManager = MessageManager.GetInstance();
            // The setting is loaded once, when the singleton is first built. IssueCard later reads
            // its DelayMinute.
            setting = ClientSettingManager.GetInstance().LoadSetting().DoorLockSetting;
        }


        public static SocketServer GetInstance( )
        {
            if ( server == null )
            {
                server = new SocketServer();
            }
            return server;
        }

        public void Start( )
        {
            // A new Thread is a foreground thread by default, so a running listener keeps the
            // process alive until Stop aborts it.
            thread = new Thread(BeginListen);
            thread.Start();
        }

        public void Stop( )
        {
            if ( thread != null && thread.IsAlive )
            {
                // Aborting ends the endless accept loop. Closing the socket afterwards releases
                // the bound port.
                thread.Abort();
            }

            if ( socket != null )
            {
                socket.Close();
            }
        }

        private void BeginListen( )
        {


            string address = "127.0.0.1";
            int port = 8886;
            IPAddress ip = IPAddress.Parse(address);
            IPEndPoint point = new IPEndPoint(ip , port);
            socket = new Socket(AddressFamily.InterNetwork , SocketType.Stream , ProtocolType.Tcp);
            // Bind runs outside the loop's try block. If the port is already in use, the exception
            // ends the thread before the start message is queued.
            socket.Bind(point);

           
           

            AddMessage("门锁接口监听服务器已经启动");

            while ( true )
            {
                Socket client = null;
                try
                {
                    // Accept blocks until a client connects. Connections are served one at a time,
                    // each with a single request and a single reply.
                    socket.Listen(5);
                    client = socket.Accept();
                    var buffer = new Byte[1000];
                    // One Receive call fills at most 1000 bytes. Only the bytes returned by this
                    // call are decoded as the request.
                    var count = client.Receive(buffer);
                    var request = Encoding.UTF8.GetString(buffer , 0 , count);
                    var result = ProcessRequest(request);
                    // The reply is whatever DoorResponse.ToString produces, encoded as UTF-8.
                    client.Send(Encoding.UTF8.GetBytes(result.ToString()));
                    client.Close();

                }
                catch ( Exception ex )
                {
                    // A failure on one connection closes that client, queues the error text and
                    // logs it. The loop then goes back to Accept.
                    if ( client != null )
                    {
                        client.Close();
                    }
                    AddMessage("异常: " + ex.Message);
                    logger.Error("" , ex);
                }

            }
        }

        /// <summary>
        /// Expects a root element with a type attribute and positional children, where child 0 is
        /// the request ID. For IssueCard, children 1 to 9 are register ID, building, floor, room,
        /// guest, check-in date, check-in time, check-out date and check-out time. A type other
        /// than the three handled ones leaves the result fields unset and queues an empty message.
        /// </summary>
        private DoorResponse ProcessRequest( string message )
        {
            logger.Info("处理请求: " + message);

            DoorResponse responseData = new DoorResponse();
            var doc = new XmlDocument();
            doc.XmlResolver = null;


            try
            {
                // A parse failure is recorded here. The following lines then throw on the null
                // DocumentElement, and BeginListen's catch closes the connection without sending a
                // reply.
                doc.LoadXml(message);
            }
            catch ( XmlException ex )
            {
                AddMessage("无效的XML文档 " + message);
                logger.Error("" , ex);
            }


            var root = doc.DocumentElement;
            var type = root.Attributes["type"].InnerText;
            responseData.RequestID = root.ChildNodes[0].InnerText;
            string msgStr = "";
            if ( type == "IssueCard" )
            {
                long issuedCardNo;
                var isSuccess = IssueCard(root , out issuedCardNo);
                if ( isSuccess )
                {
                    // Result codes are strings: "200" for success and "500" for failure.
                    responseData.ResultCode = "200";
                    responseData.ResultMessage = "发卡成功";
                    responseData.CardNo = issuedCardNo;
                    msgStr = "房间(" + root.ChildNodes[4].InnerText + ")发卡成功";
                }
                else
                {
                    responseData.ResultCode = "500";
                    responseData.ResultMessage = "发卡失败";
                    msgStr = "房间(" + root.ChildNodes[4].InnerText + ")发卡失败";
                }
            }
            else if ( type == "ReadCard" )
            {
                long cardNo;
                var isSuccess = ReadCard(out cardNo);
                if ( isSuccess )
                {
                    responseData.ResultCode = "200";
                    responseData.ResultMessage = "读卡成功";
                    responseData.CardNo = cardNo;
                    msgStr = "读卡成功,卡号为:" + cardNo;
                }
                else
                {
                    responseData.ResultCode = "500";
                    responseData.ResultMessage = "读卡失败";
                    msgStr = "读卡失败";
                }
            }
            else if ( type == "EraseCard" )
            {
                var isSuccess = EraseCard();
                if ( isSuccess )
                {
                    responseData.ResultCode = "200";
                    responseData.ResultMessage = "注销卡成功";
                    msgStr = "注销卡成功";
                }
                else
                {
                    responseData.ResultCode = "500";
                    responseData.ResultMessage = "注销卡失败";
                    msgStr = "注销卡失败";
                }
            }

            AddMessage(msgStr);
            logger.Info("处理结果: " + responseData.ToString());
            return responseData;
        }


        /// <summary>
        /// Each date-time is built from a separate date child and time child using the format
        /// "yyyy-MM-dd HH:mm". A string that does not match throws FormatException, which
        /// BeginListen catches.
        /// </summary>
        private bool IssueCard( XmlElement root , out long cardNo )
        {
            var registerId = root.ChildNodes[1].InnerText;
            var roomBuildingCode = root.ChildNodes[2].InnerText;
            var roomFloorCode = root.ChildNodes[3].InnerText;
            var roomNo = root.ChildNodes[4].InnerText;
            var guestName = root.ChildNodes[5].InnerText;
            var checkInDate = DateTime.ParseExact(root.ChildNodes[6].InnerText + " " + root.ChildNodes[7].InnerText , "yyyy-MM-dd HH:mm" , null);
            // Both check-in and check-out are moved earlier by DelayMinute. For example, with
            // DelayMinute 10, a check-in at 14:00 becomes 13:50 and a check-out at 12:00 becomes
            // 11:50. A negative value moves them later.
            checkInDate=checkInDate.AddMinutes(-setting.DelayMinute);
            // Each time argument is the same full DateTime as its date argument, so
            // DoorLockManager receives the shifted date-time in both.
            var checkInTime = checkInDate;
            var checkOutDate = DateTime.ParseExact(root.ChildNodes[8].InnerText + " " + root.ChildNodes[9].InnerText , "yyyy-MM-dd HH:mm" , null);
            checkOutDate = checkOutDate.AddMinutes(-setting.DelayMinute);
            var checkOutTime = checkOutDate;
            return DoorLockManager.GetInstance().IssueCard(registerId , roomBuildingCode , roomFloorCode , roomNo , guestName , checkInDate , checkInTime , checkOutDate , checkOutTime , out cardNo);
        }

        private bool ReadCard( out long cardNo )
        {
            return DoorLockManager.GetInstance().ReadCard(out cardNo);
        }

        private bool EraseCard( )
        {

            return DoorLockManager.GetInstance().EraseCard();
        }


        private void AddMessage( string message )
        {
            // The message becomes "yyyy-MM-dd HH:mm:ss-->" in local time, then the text, then a
            // newline. Queued entries can therefore be concatenated directly.
            message = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "-->" + message + Environment.NewLine;
            this.messageManager.AddMessage(message);
        }
    }
}
