/*
 * Exercises ExportOptions under xUnit against a temporary folder tree that each test instance
 * creates in its constructor and deletes in Dispose, along with any store file whose path a test
 * records in pstPath. Tests build the form with Program.CreateExportOptions, so its tree view
 * mirrors that folder tree. They call LoadData directly on the test thread with a fresh
 * DoWorkEventArgs. Message boxes raised during those calls are answered by the timer from
 * AnswerMessageBoxes, and its tick count in answeredBoxes shows how many boxes a run raised. The
 * resulting store is then reopened with PersonalStorage.FromFile so that its folders can be
 * checked.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;
using LumiSoft.Net.Mime;
using MSGtoPSTConverter;
using Xunit;

public class ExportOptionsTests : IDisposable
{
    // root, root/Checked, root/Checked/Deeper and root/Unchecked, as the start finds them on disk
    private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    /// <summary>
    /// Set only by the tests that export, so that Dispose also removes the store file they
    /// produced.
    /// </summary>
    private string pstPath;

    public ExportOptionsTests()
    {
        Directory.CreateDirectory(Path.Combine(root, "Checked", "Deeper"));
        Directory.CreateDirectory(Path.Combine(root, "Unchecked"));
    }

    /// <summary>
    /// Deletes the whole temporary tree recursively, including data.bin from the byte test, and the
    /// store file too when a test recorded its path.
    /// </summary>
    public void Dispose()
    {
        Directory.Delete(root, true);
        if (pstPath != null) File.Delete(pstPath);
    }

    /// <summary>
    /// Starts at zero in every test, since xUnit builds a fresh instance of this class per test;
    /// the timer's tick handler adds one for each box it answers.
    /// </summary>
    private int answeredBoxes;

    // Answers Yes to each modal message box that the form shows, and counts them; a notice is closed by it too.
    private IDisposable AnswerMessageBoxes()
    {
        // A Windows Forms timer ticks on the thread that created it through that thread's message
        // loop, so it can fire while a modal box keeps the loop running inside LoadData.
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is ExportOptions)).ToList())
            {
                box.DialogResult = DialogResult.Yes;
                answeredBoxes++;
            }
        };
        timer.Start();
        return timer;
    }

    [Fact]
    public void WindowOpensForAFolder()
    {
        using (ExportOptions form = Program.CreateExportOptions(root))
        {
            form.Show();
            Assert.True(form.Visible);
            Assert.NotNull(form.BackgroundImage);
        }
    }

    [Fact]
    public void ExportBuildsTheCheckedFolderChainsInTheStore()
    {
        ExportOptions form = Program.CreateExportOptions(root);
        // Unchecking this one folder before the run means the store must leave it out while
        // Checked and its child Deeper stay in.
        form.FolderList.Single(f => f.TreeNode.Text == "Unchecked").TreeNode.Checked = false;
        // Kept in the field so that Dispose deletes the store file after the test.
        pstPath = form.getPSTPath("");

        using (AnswerMessageBoxes())
        {
            form.LoadData(form, new DoWorkEventArgs(null));
            // A store that can't be created: the error is shown and OK works again.
            form.DestinationStoreName = Path.Combine("Missing", "store");
            form.LoadData(form, new DoWorkEventArgs(null));
        }

        // Both runs raised a box between them, and the failed run must still leave okButton
        // enabled.
        Assert.Equal(2, answeredBoxes);
        Assert.True(form.Controls["okButton"].Enabled);
        using (PersonalStorage store = PersonalStorage.FromFile(pstPath, false))
        {
            // Checks that the top level has no folder with an empty name and none for the
            // unchecked folder, then that Checked holds exactly one child, Deeper.
            Assert.DoesNotContain(store.RootFolder.EnumerateFolders(), f => f.DisplayName == "" || f.DisplayName == "Unchecked");
            FolderInfo checkedFolder = store.RootFolder.EnumerateFolders().Single(f => f.DisplayName == "Checked");
            Assert.Equal("Deeper", Assert.Single(checkedFolder.EnumerateFolders()).DisplayName);
        }
    }

    [Fact]
    public void ClosingTheWindowStopsTheExport()
    {
        ExportOptions form = Program.CreateExportOptions(root);
        pstPath = form.getPSTPath("");
        form.Show();

        using (AnswerMessageBoxes())
        {
            ((Button)form.Controls["cancelButton"]).PerformClick();
            Assert.False(form.Visible);
            // The run starts only after the window is hidden by the cancel click, so it must stop
            // before adding the tree's folders.
            form.LoadData(form, new DoWorkEventArgs(null));
        }

        // Only the confirmation: a stopped export shows no completion message.
        Assert.Equal(1, answeredBoxes);
        using (PersonalStorage store = PersonalStorage.FromFile(pstPath, false))
        {
            // A stopped run still leaves a store with at least one top-level folder, but Checked
            // was never added.
            Assert.NotEmpty(store.RootFolder.EnumerateFolders());
            Assert.DoesNotContain(store.RootFolder.EnumerateFolders(), f => f.DisplayName == "Checked");
        }
    }

    [Fact]
    public void GetMessageHeaderCopiesSenderRecipientsSubjectAndDate()
    {
        var mime = new Mime();
        mime.MainEntity.From = new AddressList { new MailboxAddress("Alice", "alice@example.com") };
        mime.MainEntity.To = new AddressList { new MailboxAddress("Bob", "bob@example.com") };
        mime.MainEntity.Cc = new AddressList { new MailboxAddress("Carol", "carol@example.com") };
        mime.MainEntity.Bcc = new AddressList { new MailboxAddress("Dave", "dave@example.com") };
        mime.MainEntity.Subject = "Quarterly report";
        mime.MainEntity.Date = new DateTime(2026, 3, 4, 5, 6, 7);
        var msg = new MapiMessage();
        // The one-argument MailboxAddress gives an empty display name, and the last assertion
        // expects the sender name to fall back to the address.
        var unnamed = new Mime();
        unnamed.MainEntity.From = new AddressList { new MailboxAddress("eve@example.com") };
        var unnamedMsg = new MapiMessage();

        using (var form = new ExportOptions())
        {
            form.GetMessageHeader(mime, msg);
            form.GetMessageHeader(unnamed, unnamedMsg);
        }

        Assert.Equal("Alice", msg.SenderName);
        Assert.Equal("alice@example.com", msg.SenderEmailAddress);
        // Sorting by RecipientType, whose order is TO, CC, BCC, makes the check independent of the
        // order in which GetMessageHeader adds recipients.
        Assert.Equal(
            new[] { ("bob@example.com", "Bob", MapiRecipientType.MAPI_TO), ("carol@example.com", "Carol", MapiRecipientType.MAPI_CC), ("dave@example.com", "Dave", MapiRecipientType.MAPI_BCC) },
            msg.Recipients.Select(r => (r.EmailAddress, r.DisplayName, r.RecipientType)).OrderBy(r => r.RecipientType));
        Assert.Equal("Quarterly report", msg.Subject);
        // The entity's single Date fills both the delivery time and the submit time.
        Assert.Equal(mime.MainEntity.Date, msg.DeliveryTime);
        Assert.Equal(mime.MainEntity.Date, msg.ClientSubmitTime);
        Assert.Equal("eve@example.com", unnamedMsg.SenderName);
    }

    [Fact]
    public void GetNodeFromPathFindsANestedNodeOrNull()
    {
        using (ExportOptions form = Program.CreateExportOptions(root))
        {
            // Path.Combine(root, ...) finds the node because the root node's text is the full path
            // and the separator is the directory separator, so a path under a folder that does not
            // exist gives null rather than an exception.
            Assert.Equal("Deeper", form.GetNodeFromPath(form.treeView.Nodes, Path.Combine(root, "Checked", "Deeper")).Text);
            Assert.Null(form.GetNodeFromPath(form.treeView.Nodes, Path.Combine(root, "Missing")));
        }
    }

    [Fact]
    public void ByteArrayToFileWritesTheBytesOrGivesFalse()
    {
        string file = Path.Combine(root, "data.bin");
        using (var form = new ExportOptions())
        {
            Assert.True(form.ByteArrayToFile(file, new byte[] { 1, 2, 3 }));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(file));
            // A file under a folder that does not exist gives false instead of an exception.
            Assert.False(form.ByteArrayToFile(Path.Combine(root, "Missing", "data.bin"), new byte[] { 1 }));
        }
    }
}
