namespace Almevan.Shared.UI {
    partial class GeneratorSettingsSQLQueryControl {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panSQL;
        private System.Windows.Forms.Panel panGeneral;
        private System.Windows.Forms.Label lblAnd;
        private System.Windows.Forms.CheckBox chkUseLimitation;
        private CxValidationTextBox txtLimitationMin;
        private System.Windows.Forms.Label lblCharacters;
        private CxValidationTextBox txtLimitationMax;
        private System.Windows.Forms.Panel panRandom;
        private System.Windows.Forms.CheckBox chkAllowNulls;
        private System.Windows.Forms.Label lblGenerateValue;
        private System.Windows.Forms.RadioButton rdbSequentially;
        private System.Windows.Forms.RadioButton rdbRandomly;
        private System.Windows.Forms.Panel panSequence;
        private System.Windows.Forms.Panel panPreviousValue;
        private LinkLabel btnResetSequence;
        private System.Windows.Forms.Panel panIsSequenceContinue;
        private System.Windows.Forms.RadioButton rdbIsSequenceContinue;
        private System.Windows.Forms.Panel panIsSequenceNew;
        private System.Windows.Forms.RadioButton rdbIsSequenceNew;
        private System.Windows.Forms.Panel panSequentially;
        private System.Windows.Forms.Panel panRandomly;

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneratorSettingsSQLQueryControl));
            this.panSQL = new System.Windows.Forms.Panel();
            this.panGeneral = new System.Windows.Forms.Panel();
            this.panSequentially = new System.Windows.Forms.Panel();
            this.rdbSequentially = new System.Windows.Forms.RadioButton();
            this.panRandomly = new System.Windows.Forms.Panel();
            this.rdbRandomly = new System.Windows.Forms.RadioButton();
            this.lblGenerateValue = new System.Windows.Forms.Label();
            this.lblAnd = new System.Windows.Forms.Label();
            this.chkUseLimitation = new System.Windows.Forms.CheckBox();
            this.txtLimitationMin = new Shared.UI.CxValidationTextBox();
            this.lblCharacters = new System.Windows.Forms.Label();
            this.txtLimitationMax = new Shared.UI.CxValidationTextBox();
            this.panRandom = new System.Windows.Forms.Panel();
            this.chkAllowNulls = new System.Windows.Forms.CheckBox();
            this.panSequence = new System.Windows.Forms.Panel();
            this.panPreviousValue = new System.Windows.Forms.Panel();
            this.btnResetSequence = new Shared.UI.LinkLabel();
            this.panIsSequenceContinue = new System.Windows.Forms.Panel();
            this.rdbIsSequenceContinue = new System.Windows.Forms.RadioButton();
            this.panIsSequenceNew = new System.Windows.Forms.Panel();
            this.rdbIsSequenceNew = new System.Windows.Forms.RadioButton();
            this.panGeneral.SuspendLayout();
            this.panSequentially.SuspendLayout();
            this.panRandomly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).BeginInit();
            this.panRandom.SuspendLayout();
            this.panSequence.SuspendLayout();
            this.panPreviousValue.SuspendLayout();
            this.panIsSequenceContinue.SuspendLayout();
            this.panIsSequenceNew.SuspendLayout();
            this.SuspendLayout();
            // 
            // panSQL
            // 
            resources.ApplyResources(this.panSQL, "panSQL");
            this.panSQL.Name = "panSQL";
            // 
            // panGeneral
            // 
            resources.ApplyResources(this.panGeneral, "panGeneral");
            this.panGeneral.Controls.Add(this.panSequentially);
            this.panGeneral.Controls.Add(this.panRandomly);
            this.panGeneral.Controls.Add(this.lblGenerateValue);
            this.panGeneral.Controls.Add(this.lblAnd);
            this.panGeneral.Controls.Add(this.chkUseLimitation);
            this.panGeneral.Controls.Add(this.panSQL);
            this.panGeneral.Controls.Add(this.txtLimitationMin);
            this.panGeneral.Controls.Add(this.lblCharacters);
            this.panGeneral.Controls.Add(this.txtLimitationMax);
            this.panGeneral.Name = "panGeneral";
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
            // chkUseLimitation
            // 
            resources.ApplyResources(this.chkUseLimitation, "chkUseLimitation");
            this.chkUseLimitation.Name = "chkUseLimitation";
            this.chkUseLimitation.UseVisualStyleBackColor = true;
            // 
            // txtLimitationMin
            // 
            resources.ApplyResources(this.txtLimitationMin, "txtLimitationMin");
            this.txtLimitationMin.Name = "txtLimitationMin";
            this.txtLimitationMin.ThemeName = "AlmevanTheme";
            // 
            // lblCharacters
            // 
            resources.ApplyResources(this.lblCharacters, "lblCharacters");
            this.lblCharacters.Name = "lblCharacters";
            // 
            // txtLimitationMax
            // 
            resources.ApplyResources(this.txtLimitationMax, "txtLimitationMax");
            this.txtLimitationMax.Name = "txtLimitationMax";
            this.txtLimitationMax.ThemeName = "AlmevanTheme";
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
            // panSequence
            // 
            resources.ApplyResources(this.panSequence, "panSequence");
            this.panSequence.Controls.Add(this.panPreviousValue);
            this.panSequence.Controls.Add(this.panIsSequenceContinue);
            this.panSequence.Controls.Add(this.panIsSequenceNew);
            this.panSequence.Name = "panSequence";
            // 
            // panPreviousValue
            // 
            resources.ApplyResources(this.panPreviousValue, "panPreviousValue");
            this.panPreviousValue.Controls.Add(this.btnResetSequence);
            this.panPreviousValue.Name = "panPreviousValue";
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
            // panIsSequenceNew
            // 
            resources.ApplyResources(this.panIsSequenceNew, "panIsSequenceNew");
            this.panIsSequenceNew.Controls.Add(this.rdbIsSequenceNew);
            this.panIsSequenceNew.Name = "panIsSequenceNew";
            // 
            // rdbIsSequenceNew
            // 
            resources.ApplyResources(this.rdbIsSequenceNew, "rdbIsSequenceNew");
            this.rdbIsSequenceNew.Name = "rdbIsSequenceNew";
            this.rdbIsSequenceNew.TabStop = true;
            this.rdbIsSequenceNew.UseVisualStyleBackColor = true;
            // 
            // GeneratorSettingsSQLQueryControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panSequence);
            this.Controls.Add(this.panRandom);
            this.Controls.Add(this.panGeneral);
            this.MinimumSize = new System.Drawing.Size(370, 180);
            this.Name = "GeneratorSettingsSQLQueryControl";
            this.panGeneral.ResumeLayout(false);
            this.panGeneral.PerformLayout();
            this.panSequentially.ResumeLayout(false);
            this.panSequentially.PerformLayout();
            this.panRandomly.ResumeLayout(false);
            this.panRandomly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).EndInit();
            this.panRandom.ResumeLayout(false);
            this.panRandom.PerformLayout();
            this.panSequence.ResumeLayout(false);
            this.panPreviousValue.ResumeLayout(false);
            this.panPreviousValue.PerformLayout();
            this.panIsSequenceContinue.ResumeLayout(false);
            this.panIsSequenceContinue.PerformLayout();
            this.panIsSequenceNew.ResumeLayout(false);
            this.panIsSequenceNew.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
