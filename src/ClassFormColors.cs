/*
 * Holds a form colour scheme: current colours indexed by ColorType, a set of defaults that
 * ResetColors copies into the current ones, and sixteen custom colours for a ColorDialog. The
 * constructor loads the light defaults and makes them current. ResetDefaultColorsDark changes only
 * the defaults, so ResetColors has to follow before the dark scheme shows. AssignColorsToForm
 * paints the form, then walks its nested controls recursively and picks colours by control kind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PasswordDB
{
    /// <summary>
    /// Colour scheme of the forms: seven colours, their defaults (light or dark) and the sixteen
    /// custom colours of the colour dialog.
    /// </summary>
    public class ClassFormColors
    {
        /// <summary>
        /// The numeric values index both colour arrays and the argument order of SetDefaults.
        /// ClassOptions stores each colour under "Color." plus the member name, so renaming a
        /// member loses that saved colour.
        /// </summary>
        public enum ColorType
        {
            EditFont,
            Edit,
            ButtonFont,
            Button,
            ControlFont,
            Form,
            Panel
        }

        /// <summary>
        /// Must equal the number of ColorType members, because ClassOptions casts every index below
        /// it to ColorType.
        /// </summary>
        public const int COLOR_COUNT = 7;
        public const int CUSTOM_COLOR_COUNT = 16;

        private Color[] m_taColors = new Color[COLOR_COUNT];
        private Color[] m_taDefaultColors = new Color[COLOR_COUNT];
        private int[] m_iaCustomColors = new int[CUSTOM_COLOR_COUNT];
        private List<Control> m_tlExcludedControls = new List<Control>();

        public ClassFormColors()
        {
            for (int i = 0; i < CUSTOM_COLOR_COUNT; i++)
                m_iaCustomColors[i] = 0xFFFFFF;
            // Defaults come first because ResetColors copies them into the current colours.
            ResetDefaultColors();
            ResetColors();
        }

        public Color GetColor(ColorType eType)
        {
            return m_taColors[(int)eType];
        }

        public void SetColor(ColorType eType, Color tColor)
        {
            m_taColors[(int)eType] = tColor;
        }

        public void ResetDefaultColors()
        {
            SetDefaults(SystemColors.WindowText, SystemColors.Window, SystemColors.ControlText, SystemColors.Control,
                SystemColors.ControlText, SystemColors.Control, Color.White);
        }

        public void ResetDefaultColorsDark()
        {
            SetDefaults(Color.Gainsboro, Color.FromArgb(45, 45, 48), Color.Gainsboro, Color.FromArgb(62, 62, 66),
                Color.Gainsboro, Color.FromArgb(30, 30, 30), Color.FromArgb(37, 37, 38));
        }

        private void SetDefaults(params Color[] taColors)
        {
            // The order is that of ColorType.
            taColors.CopyTo(m_taDefaultColors, 0);
        }

        /// <summary>
        /// Makes the defaults the current colours.
        /// </summary>
        public void ResetColors()
        {
            m_taDefaultColors.CopyTo(m_taColors, 0);
        }

        /// <summary>
        /// Copies into the destination's existing arrays; the excluded controls are not copied.
        /// </summary>
        public void CopyTo(ref ClassFormColors tDestination)
        {
            m_taColors.CopyTo(tDestination.m_taColors, 0);
            m_taDefaultColors.CopyTo(tDestination.m_taDefaultColors, 0);
            m_iaCustomColors.CopyTo(tDestination.m_iaCustomColors, 0);
        }

        public int GetCustomColor(int iIndex)
        {
            return m_iaCustomColors[iIndex];
        }

        public void SetCustomColor(int iIndex, int iColor)
        {
            m_iaCustomColors[iIndex] = iColor;
        }

        /// <summary>
        /// Hands the first iCount custom colours to the dialog.
        /// </summary>
        public void SetColorDialogCustomColors(ColorDialog tDialog, int iCount)
        {
            // The dialog gets a copy of at most 16 values, so changes made there reach this object
            // only through GetColorDialogCustomColors; for example, iCount 8 hands over colours 0
            // to 7.
            int[] iaColors = new int[Math.Min(iCount, CUSTOM_COLOR_COUNT)];
            Array.Copy(m_iaCustomColors, iaColors, iaColors.Length);
            tDialog.CustomColors = iaColors;
        }

        /// <summary>
        /// Takes up to iCount custom colours back from the dialog.
        /// </summary>
        public void GetColorDialogCustomColors(ColorDialog tDialog, int iCount)
        {
            int[] iaColors = tDialog.CustomColors;
            // The count is bounded by iCount, the array size and the dialog's array length, so a
            // shorter dialog array copies only what it holds.
            Array.Copy(iaColors, m_iaCustomColors, Math.Min(Math.Min(iCount, CUSTOM_COLOR_COUNT), iaColors.Length));
        }

        /// <summary>
        /// The control keeps its own colours in AssignColorsToForm.
        /// </summary>
        public void AddExcludedControl(Control tControl)
        {
            m_tlExcludedControls.Add(tControl);
        }

        public void AssignColorsToForm(Form tForm)
        {
            tForm.BackColor = GetColor(ColorType.Form);
            tForm.ForeColor = GetColor(ColorType.ControlFont);
            AssignColorsToControls(tForm.Controls);
        }

        private void AssignColorsToControls(Control.ControlCollection tControls)
        {
            foreach (Control tControl in tControls)
            {
                // The continue also skips the recursion below, so children of an excluded control
                // keep their colours too.
                if (m_tlExcludedControls.Contains(tControl))
                    continue;
                // Edit-like controls are checked before Button and Panel, so a control matching
                // several tests gets the edit colours.
                if (tControl is TextBoxBase || tControl is ComboBox || tControl is ListBox || tControl is TreeView || tControl is ListView)
                {
                    tControl.BackColor = GetColor(ColorType.Edit);
                    tControl.ForeColor = GetColor(ColorType.EditFont);
                }
                else if (tControl is Button)
                {
                    tControl.BackColor = GetColor(ColorType.Button);
                    tControl.ForeColor = GetColor(ColorType.ButtonFont);
                }
                // Tab pages are panels too.
                else if (tControl is Panel)
                {
                    tControl.BackColor = GetColor(ColorType.Panel);
                    tControl.ForeColor = GetColor(ColorType.ControlFont);
                }
                else
                    tControl.ForeColor = GetColor(ColorType.ControlFont);
                // Recurses into every control that was not excluded, whatever its kind, so panels,
                // tab pages and group boxes pass the colours down.
                AssignColorsToControls(tControl.Controls);
            }
        }
    }
}
