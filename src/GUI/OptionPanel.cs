/*
 * Moves the PAR options between PARUltility's static settings and this panel's controls. LoadData
 * fills the controls, and WriteData stores them back and updates the .rts file association in the
 * Windows registry. ResetDefaultValue only resets the controls, so nothing is saved until
 * WriteData runs.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

using PAT.PAR.Ultility;
using PAT.Common.GUI;

namespace PAT.PAR.GUI
{
    public partial class OptionPanel : OptionPanelInterface
    {

        public OptionPanel()
        {
            InitializeComponent();
        }

        public override void LoadData()
        {
            NUP_ClockCeiling.Value = PARUltility.TIME_REFINEMENT_CLOCK_CEILING;
            NUP_ClockFloor.Value = PARUltility.TIME_REFINEMENT_CLOCK_FLOOR;
            CheckBox_TauUrgent.Checked = PARUltility.TAU_URGENT;
            CheckBox_LinkRTS.Checked = PARUltility.LINK_PAR;
        }

        public override void WriteData()
        {
            PARUltility.TAU_URGENT = CheckBox_TauUrgent.Checked;
            // The decimal values are cast to int, dropping any fraction.
            PARUltility.TIME_REFINEMENT_CLOCK_CEILING = (int)NUP_ClockCeiling.Value;
            PARUltility.TIME_REFINEMENT_CLOCK_FLOOR = (int)NUP_ClockFloor.Value;
            PARUltility.LINK_PAR = CheckBox_LinkRTS.Checked;

            if (CheckBox_LinkRTS.Checked)
            {
                //open
                // delete this first
                RegistryKey explorerFileExt = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.rts");

                // The probe handle is closed before the subtree is deleted, and the per-user
                // Explorer entry for .rts is removed before the class keys below are written.
                if (explorerFileExt != null)
                {
                    explorerFileExt.Close();
                    Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.rts");
                }

                using (RegistryKey rts = Registry.ClassesRoot.CreateSubKey(".rts"))
                    rts.SetValue("", "RTS", RegistryValueKind.String);

                using (RegistryKey command = Registry.ClassesRoot.CreateSubKey(@".rts\shell\open\command"))
                    command.SetValue("", Application.ExecutablePath + " \"%1\"", RegistryValueKind.String);

            }
            else
            {
                // delete if exist
                RegistryKey rtsClass = Registry.ClassesRoot.OpenSubKey(".rts");

                if (rtsClass != null)
                {
                    rtsClass.Close();
                    // Unticking removes the whole .rts class key, including the open command
                    // written when the box was ticked.
                    Registry.ClassesRoot.DeleteSubKeyTree(".rts");
                }
            }
        }

        public override void ResetDefaultValue()
        {
            CheckBox_TauUrgent.Checked = false;
            CheckBox_LinkRTS.Checked = true;
            NUP_ClockCeiling.Value = 32767;
            // These are the same values the designer gives the two boxes initially.
            NUP_ClockFloor.Value = -32768;
        }
    }

}
