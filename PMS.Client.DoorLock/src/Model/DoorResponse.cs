/*
 * Carries a door-lock response: a request ID, result code and message, and a card number, which
 * ToString renders as a tagged text string.
 */
using System;

namespace PMS.Client.DoorLock.Model
{
    public class DoorResponse
    {
        private String requestID;

        public String RequestID
        {
            get { return requestID; }
            set { requestID = value; }
        }

        private String resultCode;

        public String ResultCode
        {
            get { return resultCode; }
            set { resultCode = value; }
        }

        private String resultMessage;

        public String ResultMessage
        {
            get { return resultMessage; }
            set { resultMessage = value; }
        }

        private long cardNo;

        public long CardNo
        {
            get { return cardNo; }
            set { cardNo = value; }
        }

        public override string ToString()
        {
            // Null strings become empty under concatenation. Example: RequestID "A1", ResultCode
            // "0", a null message and CardNo 5 give
            // "<DoorResponse><RequestID>A1</RequestID><ResultCode>0</ResultCode><ResultMessage></ResultMessage><CardNo>5</CardNo></DoorResponse>"
            // followed by a NUL character.
            return "<DoorResponse><RequestID>" + requestID + "</RequestID><ResultCode>" + resultCode + "</ResultCode><ResultMessage>" + resultMessage 
                + "</ResultMessage><CardNo>" + cardNo + "</CardNo></DoorResponse>\0";
        }


    }
}
