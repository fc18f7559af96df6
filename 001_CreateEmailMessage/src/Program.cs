/*
 * Creates one outgoing e-mail record in a message database from two console inputs, saves it, then
 * reads it back and prints it. Main builds a Program, whose constructor opens the database, and
 * CreateEmailMessage and PrintMessage then share that open database object and the constants
 * object. After each database call LastError is checked, and any value above zero prints a message
 * and ends the flow early.
 */
using System;

namespace CreateEmailMessage
{
    class Program
    {
        /// <summary>
        /// Shared by both methods, which rely on the constructor having already called Open on it.
        /// </summary>
        private AXSMSCFGLib.IXMessageDB objMessageDB;
        private AXSMSCFGLib.IXConstants objConstants;

        /// <summary>
        /// Constructor: create the messaging objects and open the message database
        /// </summary>
        public Program()
        {
            this.objMessageDB = new AXSMSCFGLib.XMessageDBClass();
            objConstants = new AXSMSCFGLib.XConstantsClass();

            // Opening here, before any method runs, means Create and Load in the later methods
            // always work against an already opened database.
            objMessageDB.Open();
        }

        /// <summary>
        /// Entrypoint of this example
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args)
        {
            Program Prog = new Program();
            Prog.CreateEmailMessage();
        }

        /// <summary>
        /// Create a new pending outgoing e-mail message and save it in the database
        /// </summary>
        public void CreateEmailMessage()
        {
            // The untyped result is kept in Ret because Save takes that same object by reference,
            // while NewMessage is only a typed view of it.
            object Ret = objMessageDB.Create();
            AXSMSCFGLib.IXMessage NewMessage = (AXSMSCFGLib.IXMessage)Ret;

            // Checked before any input is read, so a failed create ends without prompting the
            // user.
            if (objMessageDB.LastError > 0)
            {
                Console.WriteLine("Create Failed, error: {0}", objMessageDB.LastError);
                return;
            }

            // Gather Recipient and Body
            Console.WriteLine("Enter recipient's e-mail address: ");
            string Recipient = Console.ReadLine();

            Console.WriteLine("Enter body of the message: ");
            string Body = Console.ReadLine();

            // The ID already exists after Create, so it is printed before the record has been
            // saved.
            Console.WriteLine("Message successfully created, recordID: {0}", NewMessage.ID);

            // Fill the new Message object with properties
            NewMessage.Direction = objConstants.MESSAGEDIRECTION_OUT;
            NewMessage.Type = objConstants.MESSAGETYPE_EMAIL;
            NewMessage.Status = objConstants.MESSAGESTATUS_PENDING;
            NewMessage.ChannelID = 0;
            NewMessage.ScheduledTime = "";

            // The typed text is stored as entered, with no check for an empty address or body.
            NewMessage.Recipient = Recipient;
            NewMessage.Subject = "BradeNor E-mail Message";
            NewMessage.Body = Body;

            // Save the message in the database
            objMessageDB.Save(ref Ret);

            // A failed save skips the read-back below.
            if(objMessageDB.LastError > 0)
            {
                Console.WriteLine("Update message failed, error: {0}", objMessageDB.LastError);
                return;
            }

            // Load and print the saved message
            PrintMessage(NewMessage.ID);
        }

        private void PrintMessage(int numID)
        {
            AXSMSCFGLib.IXMessage Message;

            // Retrieving
            Message = (AXSMSCFGLib.IXMessage)objMessageDB.Load(numID);

            if (objMessageDB.LastError > 0)
            {
                // Only the ID is printed here, not the LastError code.
                Console.WriteLine("Failed to load message {0}", numID);
                return;
            }

            // Print
            Console.WriteLine("  ID               : {0}", Message.ID);
            // Direction, Type, Status and StatusDetails are stored as codes, so the database's
            // description methods turn them into readable text.
            Console.WriteLine("  Direction        : {0}", objMessageDB.GetDirectionDescription(Message.Direction));
            Console.WriteLine("  Type             : {0}", objMessageDB.GetTypeDescription(Message.Type));
            Console.WriteLine("  Status           : {0}", objMessageDB.GetStatusDescription(Message.Status));
            Console.WriteLine("  StatusDetails    : {0}", objMessageDB.GetStatusDetailsDescription(Message.StatusDetails));
            Console.WriteLine("  ChannelID        : {0}", Message.ChannelID);
            Console.WriteLine("  MessageReference : {0}", Message.MessageReference);

            Console.WriteLine("  ScheduledTime    : {0}", Message.GetScheduledTimeString());
            Console.WriteLine("  LastUpdate       : {0}", Message.GetLastUpdateString());
            Console.WriteLine("  Sender           : {0}", Message.Sender);
            Console.WriteLine("  Recipient        : {0}", Message.Recipient);
            Console.WriteLine("  Subject          : {0}", Message.Subject);
            Console.WriteLine("  Body             : {0}", Message.Body);
            Console.WriteLine("  Trace            : {0}", Message.Trace);
        }
    }
}
