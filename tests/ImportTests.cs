using System.Linq;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using TalreNex;
using Xunit;

public class ImportTests
{
    private static Import LoadAddIn(Document doc)
    {
        var addIn = new ThisAddIn(new Application { ActiveDocument = doc });
        return addIn.CreateRibbonObjects().OfType<Import>().Single();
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
}
