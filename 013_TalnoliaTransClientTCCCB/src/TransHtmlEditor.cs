// The HTML editing control of the text translator (TCCCBMain's SourceEditor and TranslationEditor), written
// without the browser control: it holds an HTML document (parsed by HtmlAgilityPack) and lets the user edit
// the text of its body in a text box. An edit within the text of the document changes the text nodes it
// touches, so the markup around them stays (links, spans, the do-not-translate anchors of pasted text); an
// edit across block boundaries makes the body the plain text shown. Pasted HTML (the clipboard's HTML format)
// goes into the document as markup.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;

namespace Talnolia.TransClient.TransEditor
{
    /// <summary>
    /// SOURCEEDITOR is edited by the user; TRANSEDITOR shows a translation and is read-only (its text can be
    /// selected and copied).
    /// </summary>
    public enum TransEditorType
    {
        SOURCEEDITOR,
        TRANSEDITOR
    }

    /// <summary>The seven HTML font sizes.</summary>
    public enum FontSize
    {
        One = 1,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven
    }

    public class TransHtmlEditor : UserControl
    {
        private static readonly float[] m_FontPoints = { 8f, 10f, 12f, 14f, 18f, 24f, 36f };

        private readonly EditorTextBox m_TextBox;
        private readonly TransHtmlDocument m_Document;
        private TransEditorType m_EditorType = TransEditorType.SOURCEEDITOR;
        private FontSize m_FontSize = FontSize.Three;
        // Set while the text box is filled from the document, so that its TextChanged is not taken for an edit.
        private bool m_Showing;

        public TransHtmlEditor()
        {
            m_TextBox = new EditorTextBox(this);
            m_TextBox.Multiline = true;
            m_TextBox.ScrollBars = ScrollBars.Vertical;
            m_TextBox.AcceptsReturn = true;
            m_TextBox.BorderStyle = BorderStyle.None;
            m_TextBox.Dock = DockStyle.Fill;
            m_TextBox.TextChanged += new EventHandler(TextBox_TextChanged);
            Controls.Add(m_TextBox);
            m_Document = new TransHtmlDocument(this);
            ApplyFont();
        }

        #region Properties
        public TransHtmlDocument Document
        {
            get { return m_Document; }
        }

        /// <summary>The whole document as HTML; setting it loads a new document.</summary>
        public string DocumentText
        {
            get { return m_Document.Html.DocumentNode.OuterHtml; }
            set { m_Document.Load(value ?? ""); }
        }

        /// <summary>The HTML of the body; null is ignored, as the designer sets it.</summary>
        public string BodyHtml
        {
            get { return m_Document.Body.InnerHtml; }
            set
            {
                if (value != null)
                {
                    m_Document.Body.InnerHtml = value;
                }
            }
        }

        /// <summary>The text of the body; null is ignored, as the designer sets it.</summary>
        public string BodyText
        {
            get { return m_Document.Body.InnerText; }
            set
            {
                if (value != null)
                {
                    m_Document.Body.InnerText = value;
                }
            }
        }

        public TransEditorType EditorType
        {
            get { return m_EditorType; }
            set
            {
                m_EditorType = value;
                m_TextBox.ReadOnly = value == TransEditorType.TRANSEDITOR;
                // A read-only text box would turn grey; the editor keeps its own colour.
                m_TextBox.BackColor = EditorBackColor;
            }
        }

        public Color EditorBackColor
        {
            get { return m_TextBox.BackColor; }
            set { m_TextBox.BackColor = value; }
        }

        public Color EditorForeColor
        {
            get { return m_TextBox.ForeColor; }
            set { m_TextBox.ForeColor = value; }
        }

        public FontSize FontSize
        {
            get { return m_FontSize; }
            set
            {
                m_FontSize = value;
                ApplyFont();
            }
        }
        #endregion

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_TextBox.Focus();
        }

        private void ApplyFont()
        {
            int index = Math.Max(1, Math.Min(7, (int)m_FontSize)) - 1;
            m_TextBox.Font = new Font(Font.FontFamily, m_FontPoints[index]);
        }

        /// <summary>Shows the document's text; the caret keeps its place in the text (or goes to pCaret).</summary>
        internal void ShowDocument(int pCaret)
        {
            int caret = pCaret >= 0 ? pCaret : FromView(m_TextBox.SelectionStart);
            string view = m_Document.Display.Replace("\n", Environment.NewLine);
            if (m_TextBox.Text != view)
            {
                m_Showing = true;
                try
                {
                    m_TextBox.Text = view;
                }
                finally
                {
                    m_Showing = false;
                }
            }
            m_TextBox.SelectionStart = ToView(Math.Min(caret, m_Document.Display.Length));
            m_TextBox.SelectionLength = 0;
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_Showing)
            {
                return;
            }
            string text = m_TextBox.Text.Replace("\r\n", "\n");
            string old = m_Document.Display;
            int prefix = 0;
            while (prefix < old.Length && prefix < text.Length && old[prefix] == text[prefix])
            {
                prefix++;
            }
            int suffix = 0;
            while (suffix < old.Length - prefix && suffix < text.Length - prefix && old[old.Length - 1 - suffix] == text[text.Length - 1 - suffix])
            {
                suffix++;
            }
            int caret = FromView(m_TextBox.SelectionStart);
            m_Document.EditText(prefix, old.Length - suffix, text.Substring(prefix, text.Length - suffix - prefix));
            ShowDocument(caret);
        }

        /// <summary>Puts HTML from the clipboard at the caret, in place of the selection; false when it holds none.</summary>
        internal bool PasteHtml()
        {
            if (m_TextBox.ReadOnly || !Clipboard.ContainsText(TextDataFormat.Html))
            {
                return false;
            }
            string html = Clipboard.GetText(TextDataFormat.Html);
            if (html.Length == 0)
            {
                return false;
            }
            // The Windows clipboard format has a header and marks the fragment that was copied.
            int start = html.IndexOf("<!--StartFragment-->");
            int end = html.IndexOf("<!--EndFragment-->");
            if (start >= 0 && end > start)
            {
                html = html.Substring(start + 20, end - start - 20);
            }
            else if (html.StartsWith("Version:") && html.IndexOf('<') > 0)
            {
                html = html.Substring(html.IndexOf('<'));
            }
            int from = FromView(m_TextBox.SelectionStart);
            int to = FromView(m_TextBox.SelectionStart + m_TextBox.SelectionLength);
            if (to > from)
            {
                m_Document.EditText(from, to, "");
            }
            int caret = m_Document.InsertHtml(from, html);
            ShowDocument(caret);
            return true;
        }

        // The text box may hold "\r\n" line ends; the document's text has "\n".
        private int FromView(int pPosition)
        {
            string text = m_TextBox.Text;
            int position = Math.Min(pPosition, text.Length);
            int carriageReturns = 0;
            for (int i = 0; i < position; i++)
            {
                if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                {
                    carriageReturns++;
                }
            }
            return position - carriageReturns;
        }

        private int ToView(int pPosition)
        {
            string text = m_TextBox.Text;
            int chars = 0;
            int i = 0;
            while (i < text.Length && chars < pPosition)
            {
                i += text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ? 2 : 1;
                chars++;
            }
            return i;
        }

        /// <summary>The text box; Ctrl+V and Shift+Insert take the clipboard's HTML when it has some, else its text.</summary>
        private class EditorTextBox : TextBox
        {
            private readonly TransHtmlEditor m_Editor;

            public EditorTextBox(TransHtmlEditor pEditor)
            {
                m_Editor = pEditor;
            }

            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert))
                {
                    // Pasted here in both cases: the clipboard's reply may come after the key's modifier is let go.
                    if (!m_Editor.PasteHtml())
                    {
                        Paste();
                    }
                    return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }
    }

    /// <summary>
    /// The editor's document. Write adds to the document being written (a new one when the last was finished);
    /// loading it, or changing its body, finishes it.
    /// </summary>
    public class TransHtmlDocument
    {
        private static readonly HashSet<string> m_BlockTags = new HashSet<string>(new string[] {
            "address", "article", "aside", "blockquote", "center", "dd", "div", "dl", "dt", "fieldset", "footer",
            "form", "h1", "h2", "h3", "h4", "h5", "h6", "header", "hr", "li", "main", "nav", "ol", "p", "pre",
            "section", "table", "tr", "td", "th", "ul" });
        private static readonly HashSet<string> m_HiddenTags = new HashSet<string>(new string[] {
            "head", "script", "style", "title" });
        private static readonly Regex m_WhiteSpace = new Regex(@"[ \t\r\n\f]+");

        private readonly TransHtmlEditor m_Editor;
        private HtmlDocument m_Html;
        private StringBuilder m_Written;
        private string m_Encoding = "";
        private string m_Display = "";
        // The text nodes and line breaks of the body, where each starts in Display.
        private List<Run> m_Runs = new List<Run>();

        private class Run
        {
            public HtmlNode Node;
            public int Start;
            public string Text;

            public int End
            {
                get { return Start + Text.Length; }
            }

            public bool IsText
            {
                get { return Node.NodeType == HtmlNodeType.Text; }
            }
        }

        internal TransHtmlDocument(TransHtmlEditor pEditor)
        {
            m_Editor = pEditor;
            Parse("");
        }

        /// <summary>The character set the document is saved in (the caller writes it out itself).</summary>
        public string Encoding
        {
            get { return m_Encoding; }
            set { m_Encoding = value ?? ""; }
        }

        public TransHtmlElement Body
        {
            get { return new TransHtmlElement(this); }
        }

        public void Write(string pText)
        {
            if (m_Written == null)
            {
                m_Written = new StringBuilder();
            }
            m_Written.Append(pText);
            Parse(m_Written.ToString());
            Changed(-1);
        }

        internal HtmlDocument Html
        {
            get { return m_Html; }
        }

        internal string Display
        {
            get { return m_Display; }
        }

        internal HtmlNode BodyNode
        {
            get { return m_Html.DocumentNode.Element("html").Element("body"); }
        }

        internal void Load(string pHtml)
        {
            m_Written = null;
            Parse(pHtml);
            Changed(-1);
        }

        /// <summary>The body was changed from outside: the document is finished and the text shown follows.</summary>
        internal void BodyChanged()
        {
            m_Written = null;
            Changed(-1);
        }

        private void Changed(int pCaret)
        {
            Render();
            m_Editor.ShowDocument(pCaret);
        }

        /// <summary>Replaces Display[pStart, pEnd) with pText, which may hold line breaks.</summary>
        internal void EditText(int pStart, int pEnd, string pText)
        {
            m_Written = null;
            int covered = 0;
            List<Run> touched = new List<Run>();
            foreach (Run run in m_Runs)
            {
                int from = Math.Max(run.Start, pStart);
                int to = Math.Min(run.End, pEnd);
                if (to > from)
                {
                    covered += to - from;
                    touched.Add(run);
                }
            }
            if (covered < pEnd - pStart)
            {
                // The edit takes away a break between blocks: the body becomes the text as it now reads.
                string text = m_Display.Substring(0, pStart) + pText + m_Display.Substring(pEnd);
                BodyNode.RemoveAllChildren();
                AppendText(BodyNode, null, text);
                Render();
                return;
            }
            if (touched.Count == 0)
            {
                Run run = FindTextRun(pStart);
                if (run != null)
                {
                    SetRunText(run, run.Text.Insert(pStart - run.Start, pText));
                }
                else
                {
                    HtmlNode before;
                    HtmlNode parent = FindPlace(pStart, out before);
                    AppendText(parent, before, pText);
                }
                Render();
                return;
            }
            Run first = touched[0];
            Run last = touched[touched.Count - 1];
            string right = last.IsText ? last.Text.Substring(pEnd - last.Start) : "";
            if (first.IsText)
            {
                SetRunText(first, first.Text.Substring(0, pStart - first.Start) + pText + (first == last ? right : ""));
            }
            else
            {
                AppendText(first.Node.ParentNode, first.Node, pText);
            }
            foreach (Run run in touched)
            {
                if (run == first && first.IsText)
                {
                    continue;
                }
                if (run == last && last.IsText)
                {
                    SetRunText(last, right);
                }
                else
                {
                    run.Node.Remove();
                }
            }
            Render();
        }

        /// <summary>Puts the HTML at Display position pPosition; returns the position after it.</summary>
        internal int InsertHtml(int pPosition, string pHtml)
        {
            m_Written = null;
            HtmlNode holder = m_Html.CreateElement("div");
            holder.InnerHtml = pHtml;
            HtmlNode parent;
            HtmlNode before;
            Run run = FindTextRun(pPosition);
            if (run != null)
            {
                // The text node is split at the place.
                string left = run.Text.Substring(0, pPosition - run.Start);
                parent = run.Node.ParentNode;
                before = m_Html.CreateTextNode(Encode(run.Text.Substring(pPosition - run.Start)));
                parent.ReplaceChild(before, run.Node);
                parent.InsertBefore(m_Html.CreateTextNode(Encode(left)), before);
            }
            else
            {
                parent = FindPlace(pPosition, out before);
            }
            HtmlNode lastNode = null;
            foreach (HtmlNode node in new List<HtmlNode>(holder.ChildNodes))
            {
                node.Remove();
                lastNode = before == null ? parent.AppendChild(node) : parent.InsertBefore(node, before);
            }
            Render();
            if (lastNode == null)
            {
                return pPosition;
            }
            // After the last text shown by the pasted nodes.
            int caret = pPosition;
            foreach (Run shown in m_Runs)
            {
                if (IsWithin(shown.Node, lastNode))
                {
                    caret = shown.End;
                }
            }
            return caret;
        }

        private static bool IsWithin(HtmlNode pNode, HtmlNode pAncestor)
        {
            for (HtmlNode node = pNode; node != null; node = node.ParentNode)
            {
                if (node == pAncestor)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The text run that holds the position, or ends at it.</summary>
        private Run FindTextRun(int pPosition)
        {
            Run found = null;
            foreach (Run run in m_Runs)
            {
                if (run.IsText && run.Start <= pPosition && pPosition <= run.End)
                {
                    if (pPosition < run.End)
                    {
                        return run;
                    }
                    if (found == null)
                    {
                        found = run;
                    }
                }
            }
            return found;
        }

        /// <summary>Where new nodes go at a position no text run reaches: before what is shown next, else at the end.</summary>
        private HtmlNode FindPlace(int pPosition, out HtmlNode pBefore)
        {
            foreach (Run run in m_Runs)
            {
                if (run.Start >= pPosition)
                {
                    pBefore = run.Node;
                    return run.Node.ParentNode;
                }
            }
            pBefore = null;
            // At the end: into the last block of the body, so typing into an empty paragraph stays in it.
            HtmlNode parent = BodyNode;
            HtmlNode child = parent.LastChild;
            while (child != null && child.NodeType == HtmlNodeType.Element && m_BlockTags.Contains(child.Name))
            {
                parent = child;
                child = parent.LastChild;
            }
            return parent;
        }

        /// <summary>The run's text node gets pText; its line breaks become br elements.</summary>
        private void SetRunText(Run pRun, string pText)
        {
            string[] lines = pText.Split('\n');
            ((HtmlTextNode)pRun.Node).Text = Encode(lines[0]);
            HtmlNode after = pRun.Node;
            for (int i = 1; i < lines.Length; i++)
            {
                after = pRun.Node.ParentNode.InsertAfter(m_Html.CreateElement("br"), after);
                after = pRun.Node.ParentNode.InsertAfter(m_Html.CreateTextNode(Encode(lines[i])), after);
            }
        }

        private void AppendText(HtmlNode pParent, HtmlNode pBefore, string pText)
        {
            string[] lines = pText.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                {
                    Insert(pParent, pBefore, m_Html.CreateElement("br"));
                }
                if (lines[i].Length > 0)
                {
                    Insert(pParent, pBefore, m_Html.CreateTextNode(Encode(lines[i])));
                }
            }
        }

        private static void Insert(HtmlNode pParent, HtmlNode pBefore, HtmlNode pNode)
        {
            if (pBefore == null)
            {
                pParent.AppendChild(pNode);
            }
            else
            {
                pParent.InsertBefore(pNode, pBefore);
            }
        }

        /// <summary>Text as HTML; a space that would be lost among others (or at the start) is kept as &amp;nbsp;.</summary>
        internal static string Encode(string pText)
        {
            StringBuilder html = new StringBuilder();
            for (int i = 0; i < pText.Length; i++)
            {
                char c = pText[i];
                if (c == ' ' && (i == 0 || pText[i - 1] == ' '))
                {
                    html.Append("&nbsp;");
                }
                else if (c == '<')
                {
                    html.Append("&lt;");
                }
                else if (c == '>')
                {
                    html.Append("&gt;");
                }
                else if (c == '&')
                {
                    html.Append("&amp;");
                }
                else
                {
                    html.Append(c);
                }
            }
            return html.ToString();
        }

        /// <summary>Parses the HTML and completes it to html, head and body, as a browser does.</summary>
        private void Parse(string pHtml)
        {
            m_Html = new HtmlDocument();
            m_Html.LoadHtml(pHtml);
            HtmlNode root = m_Html.DocumentNode;
            HtmlNode html = root.Element("html");
            if (html == null)
            {
                html = m_Html.CreateElement("html");
                MoveChildren(root, html, null);
                root.AppendChild(html);
            }
            HtmlNode head = html.Element("head");
            HtmlNode body = html.Element("body");
            if (body == null)
            {
                body = m_Html.CreateElement("body");
                MoveChildren(html, body, head);
                html.AppendChild(body);
            }
            if (head == null)
            {
                html.PrependChild(m_Html.CreateElement("head"));
            }
        }

        private static void MoveChildren(HtmlNode pFrom, HtmlNode pTo, HtmlNode pExcept)
        {
            foreach (HtmlNode child in new List<HtmlNode>(pFrom.ChildNodes))
            {
                if (child == pExcept || (pFrom.NodeType == HtmlNodeType.Document && child.NodeType == HtmlNodeType.Comment))
                {
                    continue;
                }
                child.Remove();
                pTo.AppendChild(child);
            }
        }

        /// <summary>
        /// The body's text as a browser shows it (white space collapsed, a line for each block and br), and
        /// where each text node and br lies in it.
        /// </summary>
        private void Render()
        {
            StringBuilder text = new StringBuilder();
            m_Runs = new List<Run>();
            bool pendingBreak = false;
            RenderNode(BodyNode, text, ref pendingBreak);
            m_Display = text.ToString();
        }

        private void RenderNode(HtmlNode pNode, StringBuilder pText, ref bool pPendingBreak)
        {
            foreach (HtmlNode child in pNode.ChildNodes)
            {
                if (child.NodeType == HtmlNodeType.Text)
                {
                    string shown = m_WhiteSpace.Replace(HtmlEntity.DeEntitize(((HtmlTextNode)child).Text), " ");
                    if (pPendingBreak)
                    {
                        // White space beside a block's edge is not shown.
                        if (shown.Trim(' ').Length == 0)
                        {
                            shown = "";
                        }
                        else
                        {
                            BreakLine(pText);
                            pPendingBreak = false;
                        }
                    }
                    if (shown.StartsWith(" ") && (pText.Length == 0 || pText[pText.Length - 1] == ' ' || pText[pText.Length - 1] == '\n'))
                    {
                        shown = shown.Substring(1);
                    }
                    Run run = new Run();
                    run.Node = child;
                    run.Start = pText.Length;
                    run.Text = shown;
                    m_Runs.Add(run);
                    pText.Append(shown);
                }
                else if (child.NodeType == HtmlNodeType.Element && !m_HiddenTags.Contains(child.Name))
                {
                    if (child.Name == "br")
                    {
                        if (pPendingBreak)
                        {
                            BreakLine(pText);
                            pPendingBreak = false;
                        }
                        Run run = new Run();
                        run.Node = child;
                        run.Start = pText.Length;
                        run.Text = "\n";
                        m_Runs.Add(run);
                        pText.Append('\n');
                        continue;
                    }
                    bool block = m_BlockTags.Contains(child.Name);
                    if (block)
                    {
                        pPendingBreak = true;
                    }
                    RenderNode(child, pText, ref pPendingBreak);
                    if (block)
                    {
                        pPendingBreak = true;
                    }
                }
            }
        }

        private static void BreakLine(StringBuilder pText)
        {
            if (pText.Length > 0 && pText[pText.Length - 1] != '\n')
            {
                pText.Append('\n');
            }
        }
    }

    /// <summary>The body of the editor's document.</summary>
    public class TransHtmlElement
    {
        private readonly TransHtmlDocument m_Document;

        internal TransHtmlElement(TransHtmlDocument pDocument)
        {
            m_Document = pDocument;
        }

        public string InnerHtml
        {
            get { return m_Document.BodyNode.InnerHtml; }
            set
            {
                m_Document.BodyNode.InnerHtml = value ?? "";
                m_Document.BodyChanged();
            }
        }

        /// <summary>The text as shown, without the white space at its ends.</summary>
        public string InnerText
        {
            get { return m_Document.Display.Trim(); }
            set
            {
                m_Document.BodyNode.InnerHtml = TransHtmlDocument.Encode((value ?? "").Replace("\r\n", "\n")).Replace("\n", "<br>");
                m_Document.BodyChanged();
            }
        }
    }
}
