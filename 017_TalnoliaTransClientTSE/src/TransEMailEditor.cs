// The HTML editing control of the e-mail translation editor (frmTSE's mail body, frmReviewTranslation's
// ReviewEditor). It is the text translator's editor (013 TransHtmlEditor, compiled into this program too), written
// without the browser control, with the e-mail editor's own names: its editor type, font name and OpenNew.
using System.Drawing;
using Talnolia.TransClient.TransEditor;

namespace Talnolia.TransClient.TransEMailEditor
{
	/// <summary>HTML: an editable HTML mail.</summary>
	public enum TransEditorType
	{
		HTML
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

	public class TransEMailEditor : TransHtmlEditor
	{
		private TransEditorType _EditorType = TransEditorType.HTML;
		private string _FontName;
		private Color _EditorBackColor;
		private Color _EditorForeColor;

		public new TransEditorType EditorType
		{
			get { return _EditorType; }
			set
			{
				_EditorType = value;
				base.EditorType = Talnolia.TransClient.TransEditor.TransEditorType.SOURCEEDITOR;
			}
		}

		public new FontSize FontSize
		{
			get { return (FontSize)base.FontSize; }
			set { base.FontSize = (Talnolia.TransClient.TransEditor.FontSize)value; }
		}

		/// <summary>The font family of the text; null keeps the control's font.</summary>
		public string FontName
		{
			get { return _FontName; }
			set
			{
				_FontName = value;
				if (!string.IsNullOrEmpty(value))
				{
					Font = new Font(value, Font.Size);
					base.FontSize = base.FontSize;
				}
			}
		}

		/// <summary>
		/// The colours a mail's body is given. The text is shown in the control's own colours (BackColor, ForeColor),
		/// as a mail body without colours of its own is.
		/// </summary>
		public new Color EditorBackColor
		{
			get { return _EditorBackColor; }
			set { _EditorBackColor = value; }
		}

		public new Color EditorForeColor
		{
			get { return _EditorForeColor; }
			set { _EditorForeColor = value; }
		}
	}

	public static class TransEMailDocument
	{
		/// <summary>Empties the document and returns it, so that what is written next makes the new document.</summary>
		public static TransHtmlDocument OpenNew(this TransHtmlDocument pDocument, bool pReplaceInHistory)
		{
			pDocument.Load("");
			return pDocument;
		}
	}
}
