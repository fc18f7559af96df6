/*
 * Runs each console program's own Main in-process inside a fresh temporary working directory,
 * answering its prompts through a redirected Console.In and capturing Console.Out. The tests then
 * check the printed record or read stored records back from MessageDB.xml through the stub
 * database. xUnit builds a new instance for every test, so each test starts with an empty folder
 * and no database file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AXSMSCFGLib;
using Xunit;

// The programs share the process's console and working directory: run one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgramTests : IDisposable
{
    private readonly string home = Directory.GetCurrentDirectory();
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Every program and the stub database resolve MessageDB.xml against the current directory, so
    /// this points them all at this test's folder.
    /// </summary>
    public ProgramTests() => Directory.SetCurrentDirectory(folder);

    public void Dispose()
    {
        // Switches back out of the folder before deleting it, so the process no longer sits in the
        // directory being removed.
        Directory.SetCurrentDirectory(home);
        Directory.Delete(folder, true);
    }

    // Runs a program's own Main in the test's folder with its prompts answered by input; returns what it printed.
    private static string Run(string program, string input = "")
    {
        // Kept so the finally block can restore real output even when Main throws, which Invoke
        // wraps in a TargetInvocationException.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        try
        {
            // The name "X.Program, X" means class Program in namespace X inside an assembly also
            // called X, and Main is looked up as a non-public static method taking the usual
            // string array.
            Type.GetType($"{program}.Program, {program}")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // Two e-mails, then SMS messages up to count, as a user makes them.
    private static void MakeMessages(int count)
    {
        // Create numbers a record as the highest stored ID plus one, so in an empty folder message
        // n gets ID n: IDs 1 and 2 are e-mails, the rest SMS, each with body "body n".
        for (int id = 1; id <= count; id++)
            Run(id <= 2 ? "CreateEmailMessage" : "CreateSmsMessage", $"to{id}\nbody {id}\n");
    }

    private static string StoredBody(int id)
    {
        XMessageDBClass db = new XMessageDBClass();
        db.Open();
        return ((IXMessage)db.Load(id)).Body;
    }

    [Theory]
    [InlineData("CreateEmailMessage", "jane@example.com", "E-mail", "BradeNor E-mail Message")]
    [InlineData("CreateSmsMessage", "+4412345678", "SMS", "")]
    public void CreateMessage_PrintsTheStoredPendingOutgoingMessage(string program, string recipient, string type, string subject)
    {
        string output = Run(program, $"{recipient}\nHello there\n");

        Assert.Contains("  ID               : 1\n", output);
        Assert.Contains("  Direction        : Outgoing\n", output);
        Assert.Contains($"  Type             : {type}\n", output);
        Assert.Contains("  Status           : Pending\n", output);
        Assert.Contains($"  Recipient        : {recipient}\n", output);
        Assert.Contains($"  Subject          : {subject}\n", output);
        Assert.Contains("  Body             : Hello there\n", output);
    }

    [Fact]
    public void CountMessages_CountsAllThenOutgoingAboveIdTwo()
    {
        MakeMessages(6);

        // With six messages, the first count covers all six records and the second counts outgoing
        // records with ID above 2, which are IDs 3 to 6, giving 4.
        string[] counts = Run("CountMessages").Split('\n').Where(line => line.StartsWith("#Records")).ToArray();

        Assert.Equal(new[] { "#Records : 6", "#Records : 4" }, counts);
    }

    [Fact]
    public void ModifyMessage_SetsTheBodyOfMessageSixOnly()
    {
        MakeMessages(6);

        Run("ModifyMessage");

        Assert.Equal("New Message Text", StoredBody(6));
        // Message 5 still holding the body from MakeMessages shows that only record 6 was
        // rewritten.
        Assert.Equal("body 5", StoredBody(5));
    }

    [Fact]
    public void ModifyMessage_WithoutMessageSix_ReportsTheFailedLoad()
    {
        MakeMessages(5);

        // Only IDs 1 to 5 exist, so loading message 6 fails, and the failure message must be the
        // first thing printed.
        Assert.StartsWith("Failed to load message:", Run("ModifyMessage"));
    }

    [Fact]
    public void UnreadableDatabase_IsReportedAsAFailedOpen()
    {
        // Text that is not XML makes ReadXml throw, so Open drops the table and sets LastError,
        // which both programs report.
        File.WriteAllText("MessageDB.xml", "plain text\n");

        Assert.Contains("Failed to open message database", Run("CreateSmsMessage", "+4412345678\nHello\n"));
        Assert.Contains("Failed to open message database", Run("CountMessages"));
    }
}
