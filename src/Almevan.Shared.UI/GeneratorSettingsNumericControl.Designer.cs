namespace Almevan.Shared.UI
{
	partial class GeneratorSettingsNumericControl
	{
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneratorSettingsNumericControl));
			this.lblDecimalScale = new System.Windows.Forms.Label();
			this.cbxDecimalScale = new CxComboBox();
			this.panSequence = new System.Windows.Forms.Panel();
			this.panPreviousValue = new System.Windows.Forms.Panel();
			this.lblPreviousValue = new System.Windows.Forms.Label();
			this.btnResetSequence = new LinkLabel();
			this.panIsSequenceContinue = new System.Windows.Forms.Panel();
			this.rdbIsSequenceContinue = new System.Windows.Forms.RadioButton();
			this.panIsSequenceRestart = new System.Windows.Forms.Panel();
			this.rdbIsSequenceRestart = new System.Windows.Forms.RadioButton();
			this.lblIncrementSequence = new System.Windows.Forms.Label();
			this.txtIncrementSequence = new CxValidationTextBox();
			this.panRandom = new System.Windows.Forms.Panel();
			this.chkAllowNulls = new System.Windows.Forms.CheckBox();
			this.panGeneral = new System.Windows.Forms.Panel();
			this.lblGenerateValue = new System.Windows.Forms.Label();
			this.lblAnd = new System.Windows.Forms.Label();
			this.txtLimitationMin = new CxValidationTextBox();
			this.lblBetween = new System.Windows.Forms.Label();
			this.txtLimitationMax = new CxValidationTextBox();
			this.panSequentially = new System.Windows.Forms.Panel();
			this.rdbSequentially = new System.Windows.Forms.RadioButton();
			this.panRandomly = new System.Windows.Forms.Panel();
			this.rdbRandomly = new System.Windows.Forms.RadioButton();
			this.panSequence.SuspendLayout();
			this.panPreviousValue.SuspendLayout();
			this.panIsSequenceContinue.SuspendLayout();
			this.panIsSequenceRestart.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtIncrementSequence)).BeginInit();
			this.panRandom.SuspendLayout();
			this.panGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).BeginInit();
			this.panSequentially.SuspendLayout();
			this.panRandomly.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDecimalScale
			// 
			resources.ApplyResources(this.lblDecimalScale, "lblDecimalScale");
			this.lblDecimalScale.Name = "lblDecimalScale";
			// 
			// cbxDecimalScale
			// 
			resources.ApplyResources(this.cbxDecimalScale, "cbxDecimalScale");
			this.cbxDecimalScale.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbxDecimalScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDecimalScale.FormattingEnabled = true;
			this.cbxDecimalScale.Name = "cbxDecimalScale";
			// 
			// panSequence
			// 
			resources.ApplyResources(this.panSequence, "panSequence");
			this.panSequence.Controls.Add(this.panPreviousValue);
			this.panSequence.Controls.Add(this.panIsSequenceContinue);
			this.panSequence.Controls.Add(this.panIsSequenceRestart);
			this.panSequence.Controls.Add(this.lblIncrementSequence);
			this.panSequence.Controls.Add(this.txtIncrementSequence);
			this.panSequence.Name = "panSequence";
			// 
			// panPreviousValue
			// 
			resources.ApplyResources(this.panPreviousValue, "panPreviousValue");
			this.panPreviousValue.Controls.Add(this.lblPreviousValue);
			this.panPreviousValue.Controls.Add(this.btnResetSequence);
			this.panPreviousValue.Name = "panPreviousValue";
			// 
			// lblPreviousValue
			// 
			resources.ApplyResources(this.lblPreviousValue, "lblPreviousValue");
			this.lblPreviousValue.Name = "lblPreviousValue";
			// 
			// btnResetSequence
			// 
			resources.ApplyResources(this.btnResetSequence, "btnResetSequence");
			this.btnResetSequence.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
			this.btnResetSequence.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
			this.btnResetSequence.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.btnResetSequence.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
			this.btnResetSequence.Name = "btnResetSequence";
			this.btnResetSequence.TabStop = true;
			this.btnResetSequence.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.btnResetSequence.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnResetSequence_LinkClicked);
			// 
			// panIsSequenceContinue
			// 
			resources.ApplyResources(this.panIsSequenceContinue, "panIsSequenceContinue");
			this.panIsSequenceContinue.Controls.Add(this.rdbIsSequenceContinue);
			this.panIsSequenceContinue.Name = "panIsSequenceContinue";
			// 
			// rdbIsSequenceContinue
			// 
			resources.ApplyResources(this.rdbIsSequenceContinue, "rdbIsSequenceContinue");
			this.rdbIsSequenceContinue.Name = "rdbIsSequenceContinue";
			this.rdbIsSequenceContinue.TabStop = true;
			this.rdbIsSequenceContinue.UseVisualStyleBackColor = true;
			// 
			// panIsSequenceRestart
			// 
			resources.ApplyResources(this.panIsSequenceRestart, "panIsSequenceRestart");
			this.panIsSequenceRestart.Controls.Add(this.rdbIsSequenceRestart);
			this.panIsSequenceRestart.Name = "panIsSequenceRestart";
			// 
			// rdbIsSequenceRestart
			// 
			resources.ApplyResources(this.rdbIsSequenceRestart, "rdbIsSequenceRestart");
			this.rdbIsSequenceRestart.Name = "rdbIsSequenceRestart";
			this.rdbIsSequenceRestart.TabStop = true;
			this.rdbIsSequenceRestart.UseVisualStyleBackColor = true;
			// 
			// lblIncrementSequence
			// 
			resources.ApplyResources(this.lblIncrementSequence, "lblIncrementSequence");
			this.lblIncrementSequence.Name = "lblIncrementSequence";
			// 
			// txtIncrementSequence
			// 
			resources.ApplyResources(this.txtIncrementSequence, "txtIncrementSequence");
			this.txtIncrementSequence.Name = "txtIncrementSequence";
			this.txtIncrementSequence.ThemeName = "AlmevanTheme";
			// 
			// panRandom
			// 
			resources.ApplyResources(this.panRandom, "panRandom");
			this.panRandom.Controls.Add(this.chkAllowNulls);
			this.panRandom.Name = "panRandom";
			// 
			// chkAllowNulls
			// 
			resources.ApplyResources(this.chkAllowNulls, "chkAllowNulls");
			this.chkAllowNulls.Name = "chkAllowNulls";
			this.chkAllowNulls.UseVisualStyleBackColor = true;
			// 
			// panGeneral
			// 
			resources.ApplyResources(this.panGeneral, "panGeneral");
			this.panGeneral.Controls.Add(this.cbxDecimalScale);
			this.panGeneral.Controls.Add(this.lblDecimalScale);
			this.panGeneral.Controls.Add(this.lblGenerateValue);
			this.panGeneral.Controls.Add(this.lblAnd);
			this.panGeneral.Controls.Add(this.txtLimitationMin);
			this.panGeneral.Controls.Add(this.lblBetween);
			this.panGeneral.Controls.Add(this.txtLimitationMax);
			this.panGeneral.Controls.Add(this.panSequentially);
			this.panGeneral.Controls.Add(this.panRandomly);
			this.panGeneral.Name = "panGeneral";
			// 
			// lblGenerateValue
			// 
			resources.ApplyResources(this.lblGenerateValue, "lblGenerateValue");
			this.lblGenerateValue.Name = "lblGenerateValue";
			// 
			// lblAnd
			// 
			resources.ApplyResources(this.lblAnd, "lblAnd");
			this.lblAnd.Name = "lblAnd";
			// 
			// txtLimitationMin
			// 
			resources.ApplyResources(this.txtLimitationMin, "txtLimitationMin");
			this.txtLimitationMin.Name = "txtLimitationMin";
			this.txtLimitationMin.ThemeName = "AlmevanTheme";
			// 
			// lblBetween
			// 
			resources.ApplyResources(this.lblBetween, "lblBetween");
			this.lblBetween.Name = "lblBetween";
			// 
			// txtLimitationMax
			// 
			resources.ApplyResources(this.txtLimitationMax, "txtLimitationMax");
			this.txtLimitationMax.Name = "txtLimitationMax";
			this.txtLimitationMax.ThemeName = "AlmevanTheme";
			// 
			// panSequentially
			// 
			resources.ApplyResources(this.panSequentially, "panSequentially");
			this.panSequentially.Controls.Add(this.rdbSequentially);
			this.panSequentially.Name = "panSequentially";
			// 
			// rdbSequentially
			// 
			resources.ApplyResources(this.rdbSequentially, "rdbSequentially");
			this.rdbSequentially.Name = "rdbSequentially";
			this.rdbSequentially.TabStop = true;
			this.rdbSequentially.UseVisualStyleBackColor = true;
			// 
			// panRandomly
			// 
			resources.ApplyResources(this.panRandomly, "panRandomly");
			this.panRandomly.Controls.Add(this.rdbRandomly);
			this.panRandomly.Name = "panRandomly";
			// 
			// rdbRandomly
			// 
			resources.ApplyResources(this.rdbRandomly, "rdbRandomly");
			this.rdbRandomly.Name = "rdbRandomly";
			this.rdbRandomly.TabStop = true;
			this.rdbRandomly.UseVisualStyleBackColor = true;
			// 
			// GeneratorSettingsNumericControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panSequence);
			this.Controls.Add(this.panRandom);
			this.Controls.Add(this.panGeneral);
			this.Name = "GeneratorSettingsNumericControl";
			this.panSequence.ResumeLayout(false);
			this.panSequence.PerformLayout();
			this.panPreviousValue.ResumeLayout(false);
			this.panPreviousValue.PerformLayout();
			this.panIsSequenceContinue.ResumeLayout(false);
			this.panIsSequenceContinue.PerformLayout();
			this.panIsSequenceRestart.ResumeLayout(false);
			this.panIsSequenceRestart.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtIncrementSequence)).EndInit();
			this.panRandom.ResumeLayout(false);
			this.panRandom.PerformLayout();
			this.panGeneral.ResumeLayout(false);
			this.panGeneral.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).EndInit();
			this.panSequentially.ResumeLayout(false);
			this.panSequentially.PerformLayout();
			this.panRandomly.ResumeLayout(false);
			this.panRandomly.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblDecimalScale;
		private CxComboBox cbxDecimalScale;
		private System.Windows.Forms.Panel panSequence;
		private System.Windows.Forms.Label lblIncrementSequence;
		private CxValidationTextBox txtIncrementSequence;
		private System.Windows.Forms.Panel panRandom;
		private System.Windows.Forms.CheckBox chkAllowNulls;
		private System.Windows.Forms.Panel panGeneral;
		private System.Windows.Forms.Label lblGenerateValue;
		private System.Windows.Forms.Label lblAnd;
		private CxValidationTextBox txtLimitationMin;
		private System.Windows.Forms.Label lblBetween;
		private CxValidationTextBox txtLimitationMax;
		private System.Windows.Forms.Panel panSequentially;
		private System.Windows.Forms.RadioButton rdbSequentially;
		private System.Windows.Forms.Panel panRandomly;
		private System.Windows.Forms.RadioButton rdbRandomly;
		private System.Windows.Forms.Panel panPreviousValue;
		private System.Windows.Forms.Label lblPreviousValue;
		private LinkLabel btnResetSequence;
		private System.Windows.Forms.Panel panIsSequenceContinue;
		private System.Windows.Forms.RadioButton rdbIsSequenceContinue;
		private System.Windows.Forms.Panel panIsSequenceRestart;
		private System.Windows.Forms.RadioButton rdbIsSequenceRestart;
	}
}
