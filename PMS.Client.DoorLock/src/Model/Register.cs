/*
 * Stores one room registration: where the room is (building, floor and number), the guest and
 * group names, the check-in and check-out values, created and updated timestamps, and a note.
 * Every property only stores and returns its value. No property checks its value or checks how it
 * relates to another, so a check-out earlier than check-in is kept as given.
 */
using System;

namespace PMS.Client.DoorLock.Model
{
    public class Register
    {
        private String roomBuildingCode;

        public String RoomBuildingCode
        {
            get { return roomBuildingCode; }
            set { roomBuildingCode = value; }
        }
        private String roomFloorCode;

        public String RoomFloorCode
        {
            get { return roomFloorCode; }
            set { roomFloorCode = value; }
        }
        private String roomNo;

        public String RoomNo
        {
            get { return roomNo; }
            set { roomNo = value; }
        }
        /// <summary>
        /// Check-in date and check-in time are separate DateTime values, and each carries both a
        /// date part and a time part. Nothing ties the two together, so callers decide which part
        /// of each one counts.
        /// </summary>
        private DateTime checkInDate;

        public DateTime CheckInDate
        {
            get { return checkInDate; }
            set { checkInDate = value; }
        }
        private DateTime checkInTime;

        public DateTime CheckInTime
        {
            get { return checkInTime; }
            set { checkInTime = value; }
        }
        private DateTime checkOutDate;

        public DateTime CheckOutDate
        {
            get { return checkOutDate; }
            set { checkOutDate = value; }
        }
        private String guestName;

        public String GuestName
        {
            get { return guestName; }
            set { guestName = value; }
        }
        private String groupName;

        public String GroupName
        {
            get { return groupName; }
            set { groupName = value; }
        }
        /// <summary>
        /// Until they are set, the DateTime fields hold DateTime.MinValue and the string fields
        /// hold null.
        /// </summary>
        private DateTime createdAt;

        public DateTime CreatedAt
        {
            get { return createdAt; }
            set { createdAt = value; }
        }
        private DateTime updatedAt;

        public DateTime UpdatedAt
        {
            get { return updatedAt; }
            set { updatedAt = value; }
        }
        private String note;

        public String Note
        {
            get { return note; }
            set { note = value; }
        }

        /// <summary>
        /// Sets nothing, so a new instance keeps the defaults above.
        /// </summary>
        public Register()
        {

        }
    }
}
