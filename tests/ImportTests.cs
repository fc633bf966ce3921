using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using TalreNex;
using TranscriptsServer;
using Xunit;

public class ImportTests : IDisposable
{
    /// <summary>
    /// Four folders up from the test binaries; the letter and the server's data folder are read
    /// relative to it.
    /// </summary>
    private static readonly string Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..");
    private static readonly string Letter = File.ReadAllText(Path.Combine(Root, "stubs/WordWindow/letter.txt"));
    private readonly Server server;

    public ImportTests()
    {
        // Port 0 makes the system pick a free port; stopping at once frees it for the Server's
        // HttpListener.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        server = new Server(Path.Combine(Root, "stubs/TranscriptsServer/data"), "http://localhost:" + port + "/");
        Environment.SetEnvironmentVariable("TALRENEX_BASE_ADDRESS", "http://localhost:" + port);
    }

    public void Dispose()
    {
        server.Dispose();
    }

    private static Import LoadAddIn(Document doc)
    {
        var addIn = new ThisAddIn(new Microsoft.Office.Interop.Word.Application { ActiveDocument = doc });
        return addIn.CreateRibbonObjects().OfType<Import>().Single();
    }

    private static void ClickImport(Document doc)
    {
        LoadAddIn(doc).Tabs[0].Groups[0].Items.OfType<RibbonButton>().Single().PerformClick();
    }

    private static void WaitFor(Func<bool> condition)
    {
        // Up to 400 polls 50 ms apart, about 20 s; the final assert checks once more, so a late
        // true still passes.
        for (int i = 0; i < 400 && !condition(); i++)
        {
            Thread.Sleep(50);
        }
        Assert.True(condition());
    }

    [Fact]
    public void ClearTagRemovesTheDataBlockOnly()
    {
        var doc = new Document("Dear Sir,\n[###][acc]1001[/acc][pid]5001[/pid][/###]\nYours");
        Import import = LoadAddIn(doc);
        Assert.NotNull(((RibbonButton)import.Tabs[0].Groups[0].Items[0]).Image);

        import.ClearTag(ref doc, "###");
        Assert.Equal("Dear Sir,\n\nYours", doc.Content.Text);

        import.ClearTag(ref doc, "###");
        Assert.Equal("Dear Sir,\n\nYours", doc.Content.Text);
    }

    [Fact]
    public void OneRecordFillsTheLetter()
    {
        var doc = new Document(Letter);
        ClickImport(doc);
        // The report of transcription 9001 is taken as the end of the import, so the full text is
        // checked only after it.
        WaitFor(() => server.Imports.ContainsKey("9001"));
        Assert.Equal("Patient No: 5001\n\nDr Mary Green\nPark Surgery\n1 Park Lane\nLeeds LS1 4CD\n\nDear Dr Mary Green,\n\n"
            + "Re: 12 Oak Road, Headingley, Leeds, LS6 3AB\n\n"
            + "I saw this patient in clinic today. The chest pain is musculoskeletal; no further tests are needed.\n\n"
            + "Yours sincerely,\n\nDr Ann Jones\nConsultant Cardiologist\n\n"
            + "Patient: Mr John Brown, 12 Oak Road, Headingley, Leeds, LS6 3AB\ncc: Dr Mary Green, Park Surgery, 1 Park Lane, Leeds, LS1 4CD\n"
            + "Mr John Brown\n12 Oak Road\nHeadingley\nLeeds LS6 3AB\n\n", doc.Content.Text);
        Assert.Equal(1, server.Imports["9001"]);

        // Same server, so this click brings 9001's count to 2; the text in gad and pad takes the
        // place of the two addresses, as the asserts below show.
        doc = new Document(Letter.Replace("[/###]", "[gad]The Surgery[/gad][pad]The Home[/pad][/###]"));
        ClickImport(doc);
        WaitFor(() => server.Imports["9001"] == 2);
        Assert.Contains("Dr Mary Green\nThe Surgery\n\nDear Dr Mary Green,\n\nRe: The Home\n", doc.Content.Text);
        Assert.Contains("Patient: Mr John Brown, The Home\ncc: Dr Mary Green, The Surgery\nMr John Brown\nThe Home\n", doc.Content.Text);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SeveralRecordsOpenThePatientsDialogToPickOne(bool ok)
    {
        // For patient 5002 the rows assert below expects two records, so the add-in opens the
        // picking dialog instead of importing.
        string letter = Letter.Replace("[pid]5001[/pid]", "[pid]5002[/pid]");
        var doc = new Document(letter);
        ClickImport(doc);
        Form form = null;
        DataGridView grid = null;
        // The dialog runs on another thread; waiting for two grid rows makes sure it has been
        // filled before it is read.
        WaitFor(() => (form = System.Windows.Forms.Application.OpenForms.OfType<FormPatientResult>().FirstOrDefault()) != null
            && (grid = (DataGridView)form.Controls["dataPatientGridView"]).Rows.Count == 2);
        string[] rows = null;
        // The grid belongs to the dialog's thread, so reading and clicking go through Invoke.
        form.Invoke((MethodInvoker)(() =>
        {
            rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)))
                .Prepend(string.Join("|", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText))).ToArray();
            // Descending on Document # puts 9003 (above 9002) first, so OK must import 9003, not
            // the first row as loaded.
            grid.Sort(grid.Columns[0], ListSortDirection.Descending);
            grid.CurrentCell = grid.Rows[0].Cells[0];
            ((Button)form.Controls[ok ? "btn_Ok" : "btn_Cancel"]).PerformClick();
        }));
        Assert.Equal(new[] { "Document #|Clinic Date|Dictator|Note to Secretary|Approved",
            "9002|20/11/2026|Ann Jones|Copy to patient|Yes", "9003|04/12/2026|Raj Patel||No" }, rows);

        if (ok)
        {
            WaitFor(() => server.Imports.ContainsKey("9003"));
            Assert.Contains("Dr Mary Green, Park Surgery, 1 Park Lane, Leeds, LS1 4CD\n", doc.Content.Text);
            Assert.Contains("24-hour ECG.\n\nYours sincerely,\n\nDr Raj Patel\nConsultant Physician\n\ncc: Mr John Brown\n", doc.Content.Text);
            Assert.DoesNotContain("[", doc.Content.Text);
        }
        else
        {
            WaitFor(() => !form.Visible);
            // Gives any late change time to show before the text is compared with the untouched
            // letter.
            Thread.Sleep(500);
            Assert.Equal(letter, doc.Content.Text);
        }
        // Each test has its own server, so this counts only this test's reports: one on OK, none
        // on Cancel.
        Assert.Equal(ok ? 1 : 0, server.Imports.Count);
    }
}
