/*
 * Drives a card encoder through text files and external programs in one fixed directory. Each
 * operation may first write its inputs as small files, then runs one of three programs there and
 * waits for it to exit. It then reads a shared result file whose text "1" means success. Issuing
 * writes the room, the stay length in days, the check-out time and a type flag; reading and
 * erasing only run their programs. Failures and the encoder's error codes are logged with a
 * timestamp through the shared message manager.
 */
using PMS.Client.DoorLock.Manager;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace PMS.Client.DoorLock.Selvatix
{
    public class SelvatixDoorLock : IDoorLock
    {
        /// <summary>
        /// Every file and program name is resolved against this directory, joined with a backslash
        /// by the helpers.
        /// </summary>
        private static string FILE_DIR = "C:\\selvatix";

        private static string ROOM_FILE = "room.ini";

        private static string READ_ROOM_FILE = "readroom.ini";

        private static string DATE_FILE = "date.ini";

        private static string TIME_FILE = "time.ini";

        private static string READ_TIME_FILE = "readtime.ini";

        private static string TYPE_FILE = "type.ini";

        /// <summary>
        /// All three programs are judged by this one file: "1" is success, and any other text is an
        /// error code turned into log text by ShowWriteInfo or ShowReadInfo.
        /// </summary>
        private static string RESULT_FILE = "sg.ini";

        private static string DUKA_EXE = "duka.exe";

        private static string ZHIKA_EXE = "zhika.exe";

        private static string XIAOKA_EXE = "xiaoka.exe";

        public SelvatixDoorLock()
        {
        }

        /// <summary>
        /// There is nothing to open or close, because each operation runs its own program per call,
        /// so Init and EndSession only return true.
        /// </summary>
        public bool Init()
        {
            return true;
        }

        public bool EndSession()
        {
            return true;
        }

        public bool IssueCard(string registerId, string roomBuildingCode, string roomFloorCode, string roomNo, string guestName, DateTime checkInDate, DateTime checkInTime, DateTime checkOutDate, DateTime checkOutTime, out long cardNo)
        {
            bool written = this.WriteInfo(SelvatixDoorLock.ROOM_FILE, roomNo);
            // Only calendar dates count: a check-in late on one day and a check-out early two days
            // later gives "2", and a same-day stay gives "0".
            written &= this.WriteInfo(SelvatixDoorLock.DATE_FILE, checkOutDate.Date.Subtract(checkInDate.Date).Days.ToString());
            // The 24-hour format writes, for example, "14:05"; the check-out date plays no part
            // here.
            written &= this.WriteInfo(SelvatixDoorLock.TIME_FILE, checkOutTime.ToString("HH:mm"));
            written &= this.WriteInfo(SelvatixDoorLock.TYPE_FILE, "1");
            // A file that could not be written would leave the previous card's data for the
            // encoder, so no card is made.
            if (!written)
            {
                cardNo = -1L;
                return false;
            }
            // Execute returns only after the program has exited, so the result file is read after
            // the encoder has finished.
            this.Execute(SelvatixDoorLock.ZHIKA_EXE);
            // A missing or unreadable result file gives "", which fails the "1" test like any
            // error code.
            string result = this.ReadInfo(SelvatixDoorLock.RESULT_FILE);
            if (result == "1")
            {
                // The card number is roomNo followed by the check-in time as yyyyMMddHHmm. Room
                // "305" gives "305" plus twelve digits. A room number with non-digits or more than
                // 7 digits gives no number: the card is made and cardNo is -1.
                if (!long.TryParse(string.Concat(roomNo, checkInDate.ToString("yyyyMMddHHmm")), out cardNo))
                {
                    cardNo = -1L;
                }
                return true;
            }
            else
            {
                this.ShowWriteInfo(result);
                cardNo = -1L;
                return false;
            }
        }

        public bool ReadCard(out long cardNo)
        {
            this.Execute(SelvatixDoorLock.DUKA_EXE);
            string info = this.ReadInfo(SelvatixDoorLock.RESULT_FILE);
            if (info == "1")
            {
                string roomNo = this.ReadInfo(SelvatixDoorLock.READ_ROOM_FILE);
                // Quotes around the read time become spaces and are trimmed away. ParseExact
                // throws when the text does not match yy-MM-dd HH:mm:ss, including the empty text
                // from a failed read. Seconds are dropped when the number is built below.
                DateTime dateTime = DateTime.ParseExact(this.ReadInfo(SelvatixDoorLock.READ_TIME_FILE).Replace('"', ' ').Trim(), "yy-MM-dd HH:mm:ss", null);
                // This is built the same way as the number in IssueCard, so a card that was read
                // back matches the number it got when it was issued, -1 when that room gives none.
                if (!long.TryParse(string.Concat(roomNo, dateTime.ToString("yyyyMMddHHmm")), out cardNo))
                {
                    cardNo = -1L;
                }
                return true;
            }
            else
            {
                this.ShowReadInfo(info);
                cardNo = -1L;
                return false;
            }
        }

        public bool EraseCard()
        {
            // Erasing writes no input files, and its error codes are logged with the same table as
            // issuing.
            this.Execute(SelvatixDoorLock.XIAOKA_EXE);
            string result = this.ReadInfo(SelvatixDoorLock.RESULT_FILE);
            if (result != "1")
            {
                this.ShowWriteInfo(result);
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// File.WriteAllText replaces any earlier content. An exception is logged and becomes false
        /// instead of reaching the caller.
        /// </summary>
        private bool WriteInfo(string fileName, string info)
        {
            try
            {
                File.WriteAllText(string.Concat(SelvatixDoorLock.FILE_DIR, "\\", fileName), info);
                return true;
            }
            catch (Exception exception)
            {
                this.AddMessage(exception.Message);
                return false;
            }
        }

        /// <summary>
        /// Line breaks become spaces and the ends are trimmed, so "1\r\n" compares equal to "1".
        /// </summary>
        private string ReadInfo(string fileName)
        {
            string info;
            try
            {
                info = File.ReadAllText(string.Concat(SelvatixDoorLock.FILE_DIR, "\\", fileName)).Replace('\n', ' ').Replace('\r', ' ').Trim();
            }
            catch (Exception exception)
            {
                this.AddMessage(exception.Message);
                info = "";
            }
            return info;
        }

        private void Execute(string name)
        {
            Process process = new Process();
            process.StartInfo.FileName = name;
            // With UseShellExecute, the program is looked for in the working directory, FILE_DIR,
            // and runs there.
            process.StartInfo.WorkingDirectory = SelvatixDoorLock.FILE_DIR;
            process.Start();
            // This loop keeps checking HasExited and only leaves once the program has exited.
            while (!process.HasExited)
            {
            }
            process.Dispose();
        }

        private void ShowWriteInfo(string value)
        {
            string message = "";
            switch (value)
            {
                case "1":
                    message = "制卡成功";
                    break;
                case "2":
                    message = "没有插卡,或卡片已损坏";
                    break;
                case "3":
                    message = "计算机接收数据错误";
                    break;
                case "4":
                    message = "通信端口无响应";
                    break;
                case "6":
                    message = "程序没有检测到制卡机";
                    break;
            }
            // A code with no case in the switch leaves the text empty, but the timestamped message
            // is still added.
            this.AddMessage(message);
        }

        /// <summary>
        /// The read codes differ from the write codes: "3" and "4" share one text, and a port with
        /// no response is "5" here instead of "4".
        /// </summary>
        private void ShowReadInfo(string value)
        {
            string message = "";
            switch (value)
            {
                case "0":
                    message = "不是宾客卡";
                    break;
                case "3":
                case "4":
                    message = "没有插卡,或卡片已损坏";
                    break;
                case "5":
                    message = "通信端口无响应";
                    break;
                case "6":
                    message = "程序没有检测到制卡机";
                    break;
            }
            this.AddMessage(message);
        }

        /// <summary>
        /// The text is prefixed with the current time as yyyy-MM-dd HH:mm:ss and "--&gt;", and a
        /// newline is appended before it goes to the shared MessageManager instance.
        /// </summary>
        private void AddMessage(string message)
        {
            message = string.Concat(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "-->", message, Environment.NewLine);
            MessageManager.GetInstance().AddMessage(message);
        }
    }
}
