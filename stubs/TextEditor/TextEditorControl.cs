// Stand-in for the unserved library ICSharpCode.TextEditor: an editor control that holds and edits
// its text (in a plain multi-line text box) in a document with a highlighting strategy, which is
// found by name among the syntax modes read from the files of a folder. Colouring on screen is
// drawing and is not rebuilt.
using System;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
    public class TextEditorControl : UserControl
    {
        private readonly TextBox _textArea = new TextBox
        {
            Multiline = true,
            AcceptsReturn = true,
            AcceptsTab = true,
            WordWrap = false,
            ScrollBars = ScrollBars.Both,
            Dock = DockStyle.Fill,
        };

        public TextEditorControl()
        {
            Document = new TextAreaDocument(_textArea);
            Controls.Add(_textArea);
            _textArea.TextChanged += (sender, e) => OnTextChanged(e);
        }

        public IDocument Document { get; private set; }

        public bool ReadOnly
        {
            get { return _textArea.ReadOnly; }
            set { _textArea.ReadOnly = value; }
        }

        public bool ShowLineNumbers { get; set; }

        public Encoding Encoding { get; set; }

        /// <summary>The name of the syntax mode the document is highlighted with.</summary>
        public string Highlighting { get; set; }

        public override string Text
        {
            get { return Document.TextContent; }
            set { Document.TextContent = value; }
        }

        public void SetHighlighting(string name)
        {
            Highlighting = name;
            Document.HighlightingStrategy = HighlightingManager.Manager.FindHighlighter(name);
        }

        public void Clear()
        {
            Text = string.Empty;
        }

        private class TextAreaDocument : IDocument
        {
            private readonly TextBox _textArea;

            public TextAreaDocument(TextBox textArea) { _textArea = textArea; }

            public string TextContent
            {
                get { return _textArea.Text; }
                set { _textArea.Text = value ?? string.Empty; }
            }

            public IHighlightingStrategy HighlightingStrategy { get; set; }
        }
    }
}
