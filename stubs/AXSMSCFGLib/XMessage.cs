// Stand-in for the messaging server's AXSMSCFGLib COM library: one message record.
using System;

namespace AXSMSCFGLib
{
    public interface IXMessage
    {
        int ID { get; }
        int Direction { get; set; }
        int Type { get; set; }
        int Status { get; set; }
        int StatusDetails { get; set; }
        int ChannelID { get; set; }
        string ScheduledTime { get; set; }
        string MessageReference { get; set; }
        string Sender { get; set; }
        string Recipient { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        string Trace { get; set; }
        string GetScheduledTimeString();
        string GetLastUpdateString();
    }

    public class XMessageClass : IXMessage
    {
        public int ID { get; internal set; }
        public int Direction { get; set; }
        public int Type { get; set; }
        public int Status { get; set; }
        public int StatusDetails { get; set; }
        public int ChannelID { get; set; }
        public string ScheduledTime { get; set; } = "";
        public string MessageReference { get; set; } = "";
        public string Sender { get; set; } = "";
        public string Recipient { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Body { get; set; } = "";
        public string Trace { get; set; } = "";
        public DateTime LastUpdate { get; internal set; }

        public string GetScheduledTimeString() => ScheduledTime;

        public string GetLastUpdateString() => LastUpdate.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
