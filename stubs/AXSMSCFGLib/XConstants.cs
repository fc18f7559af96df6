// Stand-in for the messaging server's AXSMSCFGLib COM library: the constants that the programs use.
namespace AXSMSCFGLib
{
    public interface IXConstants
    {
        int MESSAGEDIRECTION_OUT { get; }
        int MESSAGETYPE_EMAIL { get; }
        int MESSAGETYPE_SMS { get; }
        int MESSAGESTATUS_PENDING { get; }
    }

    public class XConstantsClass : IXConstants
    {
        public int MESSAGEDIRECTION_OUT => 2;
        public int MESSAGETYPE_SMS => 1;
        public int MESSAGETYPE_EMAIL => 2;
        public int MESSAGESTATUS_PENDING => 1;
    }
}
