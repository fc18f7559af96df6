/*
 * Creates one outgoing SMS record in a message database through COM objects, then reads it back
 * and prints it. The constructor makes the database and constants objects that both methods share.
 * CreateSmsMessage opens the database, reads recipient and body from the console, creates, fills
 * and saves a record, then passes its ID to PrintMessage. Errors surface through LastError after
 * each database call; any positive value prints the code and returns.
 */
using System;

namespace CreateSmsMessage
{
    class Program
    {
        /// <summary>
        /// CreateSmsMessage opens it before any Create, Save or Load call, and PrintMessage relies
        /// on it still being open.
        /// </summary>
        private AXSMSCFGLib.IXMessageDB objMessageDB;
        /// <summary>
        /// Supplies the direction, type and status codes written into the new record.
        /// </summary>
        private AXSMSCFGLib.IXConstants objConstants;

        public Program()
        {
            objMessageDB = new AXSMSCFGLib.XMessageDBClass();
            objConstants = new AXSMSCFGLib.XConstantsClass();
        }

        static void Main(string[] args)
        {
            Program p = new Program();
            p.CreateSmsMessage();
        }

        public void CreateSmsMessage()
        {
            objMessageDB.Open();
            Console.WriteLine("Enter recipient's mobile number (like: +4412345678): ");
            string recipient = Console.ReadLine();
            Console.WriteLine("Enter body of the message: ");
            string body = Console.ReadLine();

            // Checked only after both prompts, so a failed open is reported after the user has
            // already typed the message.
            if (objMessageDB.LastError > 0)
            {
                Console.WriteLine("Failed to open message database, error: {0}", objMessageDB.LastError);
                return;
            }

            // Create new message
            object rec = objMessageDB.Create();
            // The cast keeps the same object as rec, so fields set through newMessage are what
            // Save(ref rec) stores.
            AXSMSCFGLib.IXMessage newMessage = (AXSMSCFGLib.IXMessage)rec;
            if (objMessageDB.LastError > 0)
            {
                Console.WriteLine("Create Failed, error: {0}", objMessageDB.LastError);
                return;
            }

            // The ID is available as soon as Create succeeds, before any field is filled or the
            // record is saved.
            Console.WriteLine("Message successfully created, recordID: {0}", newMessage.ID);

            // Fill in the record
            newMessage.Direction = objConstants.MESSAGEDIRECTION_OUT;
            newMessage.Type = objConstants.MESSAGETYPE_SMS;
            newMessage.Status = objConstants.MESSAGESTATUS_PENDING;
            newMessage.ChannelID = 0; // Default-channel
            newMessage.ScheduledTime = ""; // Immediate dispatch
            newMessage.Recipient = recipient;
            newMessage.Body = body;

            // Save the record
            objMessageDB.Save(ref rec);
            if (objMessageDB.LastError > 0)
            {
                Console.WriteLine("Update message failed, error: {0}", objMessageDB.LastError);
                return;
            }

            // Print the record
            PrintMessage(newMessage.ID);

            objMessageDB.Close();
        }

        /// <summary>
        /// Reloads by ID instead of reusing the in-memory object, so the output shows what the
        /// database holds, including fields this code never sets, such as LastUpdate and Trace.
        /// </summary>
        private void PrintMessage(int numID)
        {
            AXSMSCFGLib.IXMessage oRecord;
            oRecord = (AXSMSCFGLib.IXMessage)objMessageDB.Load(numID);

            if (objMessageDB.LastError > 0)
            {
                Console.WriteLine("Failed to load message {0}", numID);
                return;
            }

            Console.WriteLine("  ID               : {0}", oRecord.ID);
            // Direction, type, status and status details are stored codes that the database object
            // turns into readable text.
            Console.WriteLine("  Direction        : {0}", objMessageDB.GetDirectionDescription(oRecord.Direction));
            Console.WriteLine("  Type             : {0}", objMessageDB.GetTypeDescription(oRecord.Type));
            Console.WriteLine("  Status           : {0}", objMessageDB.GetStatusDescription(oRecord.Status));
            Console.WriteLine("  StatusDetails    : {0}", objMessageDB.GetStatusDetailsDescription(oRecord.StatusDetails));
            Console.WriteLine("  ChannelID        : {0}", oRecord.ChannelID);
            Console.WriteLine("  MessageReference : {0}", oRecord.MessageReference);
            Console.WriteLine("  ScheduledTime    : {0}", oRecord.GetScheduledTimeString()); // User friendly time format
            Console.WriteLine("  LastUpdate       : {0}", oRecord.GetLastUpdateString()); // User friendly time format
            Console.WriteLine("  Sender           : {0}", oRecord.Sender);
            Console.WriteLine("  Recipient        : {0}", oRecord.Recipient);
            Console.WriteLine("  Subject          : {0}", oRecord.Subject);
            Console.WriteLine("  Body             : {0}", oRecord.Body);
            Console.WriteLine("  Trace            : {0}", oRecord.Trace);
        }
    }
}
