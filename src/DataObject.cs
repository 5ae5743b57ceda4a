/*
 * Holds one EPG grid row as a set of plain string properties, plus three equality comparers that
 * define when two rows count as duplicates. Hash-based collections and LINQ set operators call
 * GetHashCode first and then Equals, so each comparer hashes only fields that are also part of its
 * equality test. UserComparer compares rows by program and time. ChannelComparer and
 * ChannelComparerSecond compare them by channel, and the second one also checks the channel
 * number.
 */
using System;
using System.Collections.Generic;

namespace SolnoLin
{
    public class EPGGridRow
    {
        /// <summary>
        /// Every field is a string that defaults to null, and the setters store values without
        /// checks, so comparers must allow for null members.
        /// </summary>
        private string m_ChannelId, m_channelName, m_channelNumber, m_ProgramId, m_ProgramTitle, m_ProgramTime, m_ProgramDate,m_minorNo;
        public string ChannelId
        {
            get { return m_ChannelId; }
            set { m_ChannelId = value; }
        }
        public string channelName
        {
            get { return m_channelName; }
            set { m_channelName = value; }
        }
        public string channelNumber
        {
            get { return m_channelNumber; }
            set { m_channelNumber = value; }
        }
        public string ProgramId
        {
            get { return m_ProgramId; }
            set { m_ProgramId = value; }
        }
        public string ProgramTitle
        {
            get { return m_ProgramTitle; }
            set { m_ProgramTitle = value; }
        }
        public string ProgramTime
        {
            get { return m_ProgramTime; }
            set { m_ProgramTime = value; }
        }
        public string ProgramDate
        {
            get { return m_ProgramDate; }
            set { m_ProgramDate = value; }
        }
        public string MinorNo
        {
            get { return m_minorNo; }
            set { m_minorNo = value; }
        }
    }
    public class UserComparer : IEqualityComparer<EPGGridRow>
    {
        /// <summary>
        /// Two rows are equal when their ProgramId and ProgramTime both match by string value. Two
        /// null references are equal, and a null compared with a row is unequal.
        /// </summary>
        public bool Equals(EPGGridRow  x, EPGGridRow  y)
        {
            if (System.Object.ReferenceEquals(x, y))
                return true;
            if (System.Object.ReferenceEquals(x, null) ||
                System.Object.ReferenceEquals(y, null))
                return false;

            return x.ProgramId == y.ProgramId && x.ProgramTime==y.ProgramTime;
        }
        public int GetHashCode(EPGGridRow user)
        {
            if (System.Object.ReferenceEquals(user, null)) return 0;
            // The hash uses only ProgramId, which is valid because equal rows always share it. The
            // same program at two times lands in the same bucket but compares unequal. A null
            // ProgramId hashes to 0.
            return user.ProgramId == null ? 0 : user.ProgramId.GetHashCode();
        }
    }
    public class ChannelComparer : IEqualityComparer<EPGGridRow>
    {
        public bool Equals(EPGGridRow x, EPGGridRow y)
        {
            if (System.Object.ReferenceEquals(x, y))
                return true;
            if (System.Object.ReferenceEquals(x, null) ||
                System.Object.ReferenceEquals(y, null))
                return false;
            // Equality here ignores ProgramId, so GetHashCode below hashes ChannelId, which equal
            // channel rows share, and a hash-based Distinct keeps one row per channel.
            return x.channelName == y.channelName && x.ChannelId == y.ChannelId;
                 
        }
        public int GetHashCode(EPGGridRow user)
        {
            if (System.Object.ReferenceEquals(user, null)) return 0;
            return user.ChannelId == null ? 0 : user.ChannelId.GetHashCode();
        }
    }
    public class ChannelComparerSecond : IEqualityComparer<EPGGridRow>
    {
        public bool Equals(EPGGridRow x, EPGGridRow y)
        {
            if (System.Object.ReferenceEquals(x, y))
                return true;
            if (System.Object.ReferenceEquals(x, null) ||
                System.Object.ReferenceEquals(y, null))
                return false;
            // This is stricter than ChannelComparer because channelNumber must also match. Rows
            // with the same ChannelId and name but numbers "5" and "5-1" stay distinct.
            return x.channelName == y.channelName && x.channelNumber == y.channelNumber && x.ChannelId == y.ChannelId;

        }
        public int GetHashCode(EPGGridRow user)
        {
            if (System.Object.ReferenceEquals(user, null)) return 0;
            // Hashing ChannelId alone stays consistent, since ChannelId is one of the three fields
            // that equality requires to match.
            return user.ChannelId == null ? 0 : user.ChannelId.GetHashCode();
        }
    }
}
