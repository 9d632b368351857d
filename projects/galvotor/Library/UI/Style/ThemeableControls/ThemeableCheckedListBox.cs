/*
 * Checked list box bound by property name to CheckedListBoxItem, with display text from
 * DisplayName and the value from IsChecked. An item toggles on the first click, and the back color
 * comes from the theme. Items are drawn without the selection highlight or the focus mark.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.Drawing;
using galvotor.Library.Generics;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
	{
	public class ThemeableCheckedListBox : CheckedListBox, IThemeable
	{
		private ITheme _theme;
		private FontStyleEnum _fontStyleEnum;

		public ThemeableCheckedListBox()
			{
			this.FontStyle = FontStyleEnum.Normal;
			this.DisplayMember = ReflectionHelper.GetPropertyNameFromExpression<CheckedListBoxItem>(x => x.DisplayName);
			this.ValueMember = ReflectionHelper.GetPropertyNameFromExpression<CheckedListBoxItem>(x => x.IsChecked);
			this.CheckOnClick = true;
			}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ITheme Theme
			{
			get
			{
				if (_theme == null)
					_theme = ThemeSetter.GlobalTheme;
				return _theme;
			}
			set
			{
				this.SetTheme(value);
			}
		}

		public virtual FontStyleEnum FontStyle
			{
			get
			{
				return _fontStyleEnum;
			}

			set
			{
				_fontStyleEnum = value;
				this.SetFontStyle(_fontStyleEnum);
			}
		}

		/// <summary>
		/// BackColor is read through the Theme getter, so a null theme falls back to the global
		/// theme.
		/// </summary>
		private void SetTheme(ITheme theme)
			{
			_theme = theme;
			this.BackColor = this.Theme.ContentBackColor;
			this.SetFontStyle(_fontStyleEnum);
			}

		protected override void InitLayout()
			{
			this.Theme = ThemeSetter.GlobalTheme;
			base.InitLayout();
			}

		protected override void OnDrawItem(DrawItemEventArgs e)
			{
			// Clearing the Selected and Focus bits and passing the control's own colors makes the
			// base draw a selected, focused item like any other; the remaining state bits are
			// kept.
			DrawItemState state = e.State & ~DrawItemState.Selected & ~DrawItemState.Focus;

			DrawItemEventArgs modifiedArgs = new DrawItemEventArgs(
				e.Graphics,
				e.Font,
				new Rectangle(e.Bounds.Location, e.Bounds.Size),
				e.Index,
				state,
				this.ForeColor,
				this.BackColor);

			base.OnDrawItem(modifiedArgs);
			}
		}
		
	}
