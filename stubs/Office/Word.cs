// Stand-in for the Word object model (Microsoft.Office.Interop.Word), which needs Word itself:
// only the members that TalreNex calls. A document is plain text, opened from a text file.
using System;
using System.Net;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Document ActiveDocument { get; set; }
    }

    public class Document
    {
        internal string Text;

        public Document(string text)
        {
            Text = text;
        }

        public Range Content
        {
            get { return new Range(this, 0, Text.Length); }
        }

        public Range Range(int start, int end)
        {
            return new Range(this, start, end);
        }
    }

    public class Range
    {
        private readonly Document document;

        internal Range(Document document, int start, int end)
        {
            this.document = document;
            Start = start;
            End = end;
            Find = new Find(this);
        }

        public int Start { get; set; }
        public int End { get; set; }
        public Find Find { get; private set; }

        /// <summary>The range's text; setting it replaces that text in the document.</summary>
        public string Text
        {
            get { return document.Text.Substring(Start, End - Start); }
            set
            {
                document.Text = document.Text.Remove(Start, End - Start).Insert(Start, value);
                End = Start + value.Length;
            }
        }

        /// <summary>Selects the range; a plain-text document has no selection to show.</summary>
        public void Select()
        {
        }

        /// <summary>Puts the text of the file at a path or URL in place of the range.</summary>
        public void InsertFile(string FileName, bool ConfirmConversions = false)
        {
            // ConfirmConversions is ignored here. In Word, true shows the Convert File dialog, and
            // the inserted file is converted rather than taken as raw text.
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                Text = client.DownloadString(FileName);
            }
        }
    }

    public class Find
    {
        private readonly Range range;

        internal Find(Range range)
        {
            this.range = range;
        }

        public bool Found { get; private set; }

        /// <summary>Forward (the only way TalreNex searches), plain text, not case-sensitive, within the range;
        /// on a hit the range becomes the found text.</summary>
        public bool Execute(string FindText, bool Forward = true)
        {
            // Forward is ignored here. In Word, Forward set to false searches backward.
            int at = range.Text.IndexOf(FindText, StringComparison.OrdinalIgnoreCase);
            Found = at >= 0;
            if (Found)
            {
                range.Start += at;
                range.End = range.Start + FindText.Length;
            }
            return Found;
        }
    }
}
