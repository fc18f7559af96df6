// Stand-in for the messaging server's AXSMSCFGLib COM library: the message database, kept in the
// file MessageDB.xml in the working directory through System.Data.DataTable, whose Select evaluates
// the filters ("ID > 2 And Direction = 2", "ID=6", "" for all).
using System;
using System.Data;
using System.IO;
using System.Reflection;

namespace AXSMSCFGLib
{
    public interface IXMessageDB
    {
        int LastError { get; }
        void Open();
        void Close();
        object Create();
        void Save(ref object message);
        object Load(int id);
        object FindFirstMessage(string filter, string orderBy, int options);
        int Count(string filter);
        string GetDirectionDescription(int direction);
        string GetTypeDescription(int type);
        string GetStatusDescription(int status);
        string GetStatusDetailsDescription(int statusDetails);
    }

    public class XMessageDBClass : IXMessageDB
    {
        private const string FileName = "MessageDB.xml";
        private const int ErrorNotOpen = 1, ErrorFile = 2, ErrorNotFound = 3;
        private static readonly PropertyInfo[] Fields = typeof(XMessageClass).GetProperties();
        private static readonly IXConstants Constants = new XConstantsClass();
        private DataTable table;

        public int LastError { get; private set; }

        public void Open()
        {
            table = new DataTable("Message");
            foreach (PropertyInfo field in Fields)
                table.Columns.Add(field.Name, field.PropertyType);
            table.PrimaryKey = new[] { table.Columns["ID"] };
            try
            {
                if (File.Exists(FileName))
                    table.ReadXml(FileName);
                LastError = 0;
            }
            catch (Exception)
            {
                table = null;
                LastError = ErrorFile;
            }
        }

        public void Close()
        {
            IsOpen();
            table = null;
        }

        public object Create()
        {
            if (!IsOpen())
                return null;
            return new XMessageClass { ID = table.Compute("Max(ID)", "") is int last ? last + 1 : 1 };
        }

        public void Save(ref object message)
        {
            if (!IsOpen())
                return;
            XMessageClass saved = (XMessageClass)message;
            saved.LastUpdate = DateTime.Now;
            DataRow row = table.Rows.Find(saved.ID) ?? table.Rows.Add(saved.ID);
            foreach (PropertyInfo field in Fields)
                row[field.Name] = field.GetValue(saved) ?? DBNull.Value;
            try
            {
                table.WriteXml(FileName);
            }
            catch (Exception)
            {
                LastError = ErrorFile;
            }
        }

        public object Load(int id)
        {
            return IsOpen() ? Found(table.Rows.Find(id)) : null;
        }

        public object FindFirstMessage(string filter, string orderBy, int options)
        {
            if (!IsOpen())
                return null;
            DataRow[] rows = table.Select(filter, orderBy);
            return Found(rows.Length > 0 ? rows[0] : null);
        }

        public int Count(string filter)
        {
            return IsOpen() ? table.Select(filter).Length : 0;
        }

        public string GetDirectionDescription(int direction) =>
            direction == Constants.MESSAGEDIRECTION_OUT ? "Outgoing" : "Unknown";

        public string GetTypeDescription(int type) =>
            type == Constants.MESSAGETYPE_EMAIL ? "E-mail" : type == Constants.MESSAGETYPE_SMS ? "SMS" : "Unknown";

        public string GetStatusDescription(int status) =>
            status == Constants.MESSAGESTATUS_PENDING ? "Pending" : "Unknown";

        public string GetStatusDetailsDescription(int statusDetails) =>
            statusDetails == 0 ? "None" : "Unknown";

        // Sets LastError for a call that needs the database open.
        private bool IsOpen()
        {
            LastError = table == null ? ErrorNotOpen : 0;
            return table != null;
        }

        // A fresh copy of a stored record, or null with LastError set when there is none.
        private XMessageClass Found(DataRow row)
        {
            if (row == null)
            {
                LastError = ErrorNotFound;
                return null;
            }
            XMessageClass message = new XMessageClass();
            foreach (PropertyInfo field in Fields)
                field.SetValue(message, row.IsNull(field.Name) ? null : row[field.Name]);
            return message;
        }
    }
}
