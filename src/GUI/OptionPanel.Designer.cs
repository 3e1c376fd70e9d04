namespace PAT.PAR.GUI
{
    partial class OptionPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CheckBox_TauUrgent = new System.Windows.Forms.CheckBox();
            this.CheckBox_LinkRTS = new System.Windows.Forms.CheckBox();
            this.NUP_ClockFloor = new System.Windows.Forms.NumericUpDown();
            this.Label_TimedRefinementClockFloor = new System.Windows.Forms.Label();
            this.NUP_ClockCeiling = new System.Windows.Forms.NumericUpDown();
            this.Label_TimedRefinementClockCeiling = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.NUP_ClockFloor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUP_ClockCeiling)).BeginInit();
            this.SuspendLayout();
            // 
            // CheckBox_TauUrgent
            // 
            this.CheckBox_TauUrgent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CheckBox_TauUrgent.Location = new System.Drawing.Point(8, 49);
            this.CheckBox_TauUrgent.Name = "CheckBox_TauUrgent";
            this.CheckBox_TauUrgent.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.CheckBox_TauUrgent.Size = new System.Drawing.Size(290, 21);
            this.CheckBox_TauUrgent.TabIndex = 12;
            this.CheckBox_TauUrgent.Text = "Apply Maximal Progress in RTS Module ";
            this.CheckBox_TauUrgent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckBox_TauUrgent.UseVisualStyleBackColor = true;
            // 
            // CheckBox_LinkRTS
            // 
            this.CheckBox_LinkRTS.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CheckBox_LinkRTS.Location = new System.Drawing.Point(12, 16);
            this.CheckBox_LinkRTS.Name = "CheckBox_LinkRTS";
            this.CheckBox_LinkRTS.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.CheckBox_LinkRTS.Size = new System.Drawing.Size(287, 21);
            this.CheckBox_LinkRTS.TabIndex = 15;
            this.CheckBox_LinkRTS.Text = "Open RTS Models (*.rts) using PAT";
            this.CheckBox_LinkRTS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckBox_LinkRTS.UseVisualStyleBackColor = true;
            // 
            // NUP_ClockFloor
            // 
            this.NUP_ClockFloor.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUP_ClockFloor.Location = new System.Drawing.Point(265, 119);
            this.NUP_ClockFloor.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.NUP_ClockFloor.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.NUP_ClockFloor.Name = "NUP_ClockFloor";
            this.NUP_ClockFloor.Size = new System.Drawing.Size(93, 20);
            this.NUP_ClockFloor.TabIndex = 19;
            this.NUP_ClockFloor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NUP_ClockFloor.Value = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.NUP_ClockFloor.Visible = false;
            // 
            // Label_TimedRefinementClockFloor
            // 
            this.Label_TimedRefinementClockFloor.AutoSize = true;
            this.Label_TimedRefinementClockFloor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Label_TimedRefinementClockFloor.Location = new System.Drawing.Point(27, 123);
            this.Label_TimedRefinementClockFloor.Name = "Label_TimedRefinementClockFloor";
            this.Label_TimedRefinementClockFloor.Size = new System.Drawing.Size(164, 13);
            this.Label_TimedRefinementClockFloor.TabIndex = 18;
            this.Label_TimedRefinementClockFloor.Text = "Clock Floor for Timed Refinement";
            this.Label_TimedRefinementClockFloor.Visible = false;
            // 
            // NUP_ClockCeiling
            // 
            this.NUP_ClockCeiling.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NUP_ClockCeiling.Location = new System.Drawing.Point(265, 88);
            this.NUP_ClockCeiling.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.NUP_ClockCeiling.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.NUP_ClockCeiling.Name = "NUP_ClockCeiling";
            this.NUP_ClockCeiling.Size = new System.Drawing.Size(93, 20);
            this.NUP_ClockCeiling.TabIndex = 16;
            this.NUP_ClockCeiling.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NUP_ClockCeiling.Value = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.NUP_ClockCeiling.Visible = false;
            // 
            // Label_TimedRefinementClockCeiling
            // 
            this.Label_TimedRefinementClockCeiling.AutoSize = true;
            this.Label_TimedRefinementClockCeiling.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Label_TimedRefinementClockCeiling.Location = new System.Drawing.Point(27, 92);
            this.Label_TimedRefinementClockCeiling.Name = "Label_TimedRefinementClockCeiling";
            this.Label_TimedRefinementClockCeiling.Size = new System.Drawing.Size(172, 13);
            this.Label_TimedRefinementClockCeiling.TabIndex = 17;
            this.Label_TimedRefinementClockCeiling.Text = "Clock Ceiling for Timed Refinement";
            this.Label_TimedRefinementClockCeiling.Visible = false;
            // 
            // OptionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.NUP_ClockFloor);
            this.Controls.Add(this.Label_TimedRefinementClockFloor);
            this.Controls.Add(this.NUP_ClockCeiling);
            this.Controls.Add(this.Label_TimedRefinementClockCeiling);
            this.Controls.Add(this.CheckBox_LinkRTS);
            this.Controls.Add(this.CheckBox_TauUrgent);
            this.Name = "OptionPanel";
            this.Size = new System.Drawing.Size(413, 284);
            ((System.ComponentModel.ISupportInitialize)(this.NUP_ClockFloor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NUP_ClockCeiling)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox CheckBox_TauUrgent;
        private System.Windows.Forms.CheckBox CheckBox_LinkRTS;
        private System.Windows.Forms.NumericUpDown NUP_ClockFloor;
        private System.Windows.Forms.Label Label_TimedRefinementClockFloor;
        private System.Windows.Forms.NumericUpDown NUP_ClockCeiling;
        private System.Windows.Forms.Label Label_TimedRefinementClockCeiling;
    }
}
