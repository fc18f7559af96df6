/*
 * Opens a message database through the AXSMSCFGLib COM library, prints how many records match an
 * empty filter and then an ID and Direction filter, and closes the database. Main builds Program,
 * whose constructor creates the library objects, and then calls CountMessages.
 */
using System;
using System.Linq;
using AXSMSCFGLib;

namespace CountMessages
{
    class Program
    {
        private IXMessageDB objMessageDB;
        private IXConstants objConstants;

        public Program()
        {
            objMessageDB = new XMessageDBClass();
            objConstants = new XConstantsClass();
        }

        public void CountMessages()
        {
            objMessageDB.Open();
            // The library reports errors through LastError, not exceptions. A nonzero value means
            // Open failed, so the method returns without counting or calling Close.
            if (objMessageDB.LastError != 0)
            {
                Console.WriteLine("Failed to open message database : {0}", objMessageDB.LastError);
                return;
            }

            Console.WriteLine("Counting messages with filter: []");
            Console.WriteLine("#Records : {0}", objMessageDB.Count(""));

            Console.WriteLine("Counting messages with filter: [ID > 2 And Direction = 2]");
            Console.WriteLine("#Records : {0}", objMessageDB.Count("ID > 2 And Direction = 2"));

            Console.WriteLine("Ready.");
            objMessageDB.Close();
        }
        static void Main(string[] args)
        {
            Program myProgram = new Program();
            myProgram.CountMessages();
        }
    }
}
