/*
 * Drop-down-only combo box that draws its own items: each index in range gets a filled background,
 * then its text in a color chosen against that fill. Selected items use the theme's highlight
 * color, and other items use SystemColors.Window, as the box itself does. The theme comes from
 * ThemeSetter.GlobalTheme on the first read and on each layout. Both color choices are virtual, so
 * subclasses can replace them.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.Drawing;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
	{
	public class ThemeableComboBox : ComboBox, IThemeable
	{
		private ITheme _theme;
		private FontStyleEnum _fontStyle;

		public ThemeableComboBox()
			{
			this.FontStyle = FontStyleEnum.Normal;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.DrawItem += ThemeableComboBox_DrawItem;
			}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ITheme Theme
			{
			set
			{
				SetTheme(value);
			}
			get
			{
				if (_theme == null)
				{
					_theme = ThemeSetter.GlobalTheme;
				}

				return _theme;
			}
		}

		public virtual FontStyleEnum FontStyle
			{
			get
			{
				return _fontStyle;
			}

			set
			{
				_fontStyle = value;
				this.SetFontStyle(_fontStyle);
			}
			}

		private void SetTheme(ITheme theme)
			{
			_theme = theme;
			this.BackColor = SystemColors.Window;
			this.SetFontStyle(_fontStyle);
			}

		protected override void InitLayout()
			{
			base.InitLayout();
			this.Theme = ThemeSetter.GlobalTheme;
			}

		void ThemeableComboBox_DrawItem(object sender, DrawItemEventArgs e)
			{
			// DrawItem can be raised with index -1 when there is no item to draw, for example a
			// closed box with nothing selected; nothing is painted then.
			if (e.Index < 0 || e.Index >= Items.Count)
				return;

			Color backColor = GetItemBackColor(e);
			using (SolidBrush b = new SolidBrush(backColor))
				e.Graphics.FillRectangle(b, e.Bounds);
			Color foregroundColor = GetItemForeColor(e, backColor);
			using (SolidBrush b = new SolidBrush(foregroundColor))
				e.Graphics.DrawString(this.GetItemText(this.Items[e.Index]), e.Font, b, e.Bounds, StringFormat.GenericDefault);
			}

		protected virtual Color GetItemBackColor(DrawItemEventArgs e)
			{
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				return Theme?.NavButtonBackColorHighlight ?? e.BackColor;
			else
				{
				return SystemColors.Window;
				}
			}

		protected virtual Color GetItemForeColor(DrawItemEventArgs e, Color backColor)
			{
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
				// ColorHelper chooses between the system-supplied e.ForeColor and the control's
				// ForeColor, measured against the fill that was actually painted.
				return ColorHelper.GetHighestContrastTextColor(backColor, e.ForeColor, this.ForeColor);
				}
			else
				return e.ForeColor;
			}
		}
	}
