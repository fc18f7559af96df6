using System;
using AXSMSCFGLib;

namespace ModifyMessage
{
    class Program
    {
        static void Main(string[] args)
        {
            // Each call on this database reports its outcome through LastError, read right after
            // the call; a value above zero means it failed.
            AXSMSCFGLib.IXMessageDB oMessageDB = new AXSMSCFGLib.XMessageDBClass();

            oMessageDB.Open();
            if (oMessageDB.LastError > 0)
            {
                Console.WriteLine("Failed to open message database : {0}", oMessageDB.LastError);
            }

            // Get the first message with ID 6
            IXMessage oMessage = (IXMessage)oMessageDB.FindFirstMessage("ID=6", "", 0);
            // The cast result is used only when LastError shows the lookup succeeded.
            if (oMessageDB.LastError > 0)
            {
                Console.WriteLine("Failed to load message: {0}", oMessageDB.LastError);
            }
            else
            {
                // Alter the message text and save changes
                object oData = oMessage;
                oMessage.Body = "New Message Text";
                // Save needs a ref object, so oData holds the same message whose Body was just
                // changed.
                oMessageDB.Save(ref oData);

                if (oMessageDB.LastError > 0)
                {
                    Console.WriteLine("Failed to save message: {0}", oMessageDB.LastError);
                }
            }

            // Close the DB
            oMessageDB.Close();
        }
    }
}
