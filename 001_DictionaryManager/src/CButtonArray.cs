using System;
using System.Drawing;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// Puts the special-character buttons of one language on a language bar. The buttons follow
	/// those already on the bar, in as many 24-pixel columns as its width holds. A click types the
	/// character into the text box that has the focus; a button dragged onto a text box drops the
	/// character there (the text boxes append dropped strings).
	/// </summary>
	public class CButtonArray
	{
		private Control _Parent;

		public CButtonArray(Control pParent, string pLanguageId)
		{
			_Parent = pParent;
			string strChars = GetCharacters(pLanguageId);
			int intColumns = Math.Max(1, pParent.ClientSize.Width / 24);
			int intIndex = pParent.Controls.Count;
			foreach (char chrValue in strChars)
			{
				CCharButton btnChar = new CCharButton();
				btnChar.Text = chrValue.ToString();
				btnChar.Width = 24;
				btnChar.Height = 23;
				btnChar.Location = new Point((intIndex % intColumns) * 24, (intIndex / intColumns) * 23);
				btnChar.FlatStyle = FlatStyle.Popup;
				btnChar.BackColor = Color.PeachPuff;
				btnChar.Font = new Font("Microsoft Sans Serif", 11F);
				pParent.Controls.Add(btnChar);
				intIndex++;
			}
		}

		/// <summary>
		/// The characters a keyboard of another language lacks, by language code ("" for a
		/// language without a bar).
		/// </summary>
		public static string GetCharacters(string pLanguageId)
		{
			switch (pLanguageId)
			{
				case CTDMClientCommon.CONST_LANG_FR: return "àâæçéèêëîïôœùûüÿ«»";
				case CTDMClientCommon.CONST_LANG_DE: return "äöüß€";
				case CTDMClientCommon.CONST_LANG_IT: return "àèéìíîòóùú€";
				case CTDMClientCommon.CONST_LANG_ES: return "áéíóúüñÑ¿¡";
				case CTDMClientCommon.CONST_LANG_PT: return "áâãàçéêíóôõú";
				case CTDMClientCommon.CONST_LANG_NL: return "éëïóöü€";
				case CTDMClientCommon.CONST_LANG_SW: return "åäöÅÄÖé";
				case CTDMClientCommon.CONST_LANG_EL: return "άέήίόύώϊϋΐΰς";
				case CTDMClientCommon.CONST_LANG_RU: return "ёЁ«»№";
				case CTDMClientCommon.CONST_LANG_AR: return "،؛؟ـ";
				case CTDMClientCommon.CONST_LANG_KO: return "·「」『』";
				case CTDMClientCommon.CONST_LANG_JP: return "、。「」・ー";
			}
			return "";
		}

		/// <summary>
		/// A button that does not take the focus, so the text box being typed in keeps it.
		/// </summary>
		private class CCharButton : Button
		{
			private Point _DragStart;
			private bool _Pressed = false;

			public CCharButton()
			{
				SetStyle(ControlStyles.Selectable, false);
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				_DragStart = e.Location;
				_Pressed = e.Button == MouseButtons.Left;
			}

			protected override void OnMouseMove(MouseEventArgs e)
			{
				base.OnMouseMove(e);
				if (_Pressed && e.Button == MouseButtons.Left
					&& (Math.Abs(e.X - _DragStart.X) > SystemInformation.DragSize.Width
					|| Math.Abs(e.Y - _DragStart.Y) > SystemInformation.DragSize.Height))
				{
					_Pressed = false;
					DoDragDrop(Text, DragDropEffects.Copy);
				}
			}

			protected override void OnClick(EventArgs e)
			{
				base.OnClick(e);
				Form objForm = FindForm();
				Control objActive = objForm == null ? null : objForm.ActiveControl;
				while (objActive is ContainerControl && ((ContainerControl)objActive).ActiveControl != null)
				{
					objActive = ((ContainerControl)objActive).ActiveControl;
				}
				TextBoxBase objText = objActive as TextBoxBase;
				if (objText != null && !objText.ReadOnly && objText.Enabled)
				{
					objText.SelectedText = Text;
				}
			}
		}
	}
}
