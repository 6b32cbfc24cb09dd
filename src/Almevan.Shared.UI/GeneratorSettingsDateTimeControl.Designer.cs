namespace Almevan.Shared.UI
{
    partial class GeneratorSettingsDateTimeControl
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
            if (disposing)
            {
                try
                {
                    txtLimitationMin.KeyDown -= new System.Windows.Forms.KeyEventHandler(TextBox_KeyDown);
                    txtLimitationMax.KeyDown -= new System.Windows.Forms.KeyEventHandler(TextBox_KeyDown);
                    txtIncrementSequence.KeyDown -= new System.Windows.Forms.KeyEventHandler(TextBox_KeyDown);
                    cbxDateFormat.Leave -= new System.EventHandler(cbxDateFormat_Leave);
                    btnResetSequence.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(btnResetSequence_LinkClicked);
                    ClearGeneratorSettingsBindings();
                    if (this._generatorSettings != null)
                    {
                        this._generatorSettings.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(generatorSettings_PropertyChanged);
                    }
                    if (this._presenter != null)
                    {
                        this._presenter.UnregisterView();
                    }
                }
                catch { } // Protect against uncatched exceptions while disposing
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneratorSettingsDateTimeControl));
            this.rdbReferenceNow = new System.Windows.Forms.RadioButton();
            this.rdbReferenceSpecificDate = new System.Windows.Forms.RadioButton();
            this.cbxDateModifier = new Almevan.Shared.UI.CxComboBox();
            this.lblDateFormat = new System.Windows.Forms.Label();
            this.cbxDateFormat = new System.Windows.Forms.ComboBox();
            this.cbxIncrementSequenceDateModifier = new Almevan.Shared.UI.CxComboBox();
            this.rdbReferenceActualValue = new System.Windows.Forms.RadioButton();
            this.panSequence = new System.Windows.Forms.Panel();
            this.panPreviousValue = new System.Windows.Forms.Panel();
            this.lblPreviousValue = new System.Windows.Forms.Label();
            this.btnResetSequence = new Almevan.Shared.UI.LinkLabel();
            this.panIsSequenceContinue = new System.Windows.Forms.Panel();
            this.rdbIsSequenceContinue = new System.Windows.Forms.RadioButton();
            this.panIsSequenceNew = new System.Windows.Forms.Panel();
            this.rdbIsSequenceNew = new System.Windows.Forms.RadioButton();
            this.lblIncrementSequence = new System.Windows.Forms.Label();
            this.txtIncrementSequence = new System.Windows.Forms.TextBox();
            this.panRandom = new System.Windows.Forms.Panel();
            this.chkAllowNulls = new System.Windows.Forms.CheckBox();
            this.panGeneral = new System.Windows.Forms.Panel();
            this.lblGenerateValue = new System.Windows.Forms.Label();
            this.panSequentially = new System.Windows.Forms.Panel();
            this.rdbSequentially = new System.Windows.Forms.RadioButton();
            this.panRandomly = new System.Windows.Forms.Panel();
            this.rdbRandomly = new System.Windows.Forms.RadioButton();
            this.lblAnd = new System.Windows.Forms.Label();
            this.txtLimitationMin = new Almevan.Shared.UI.CxValidationTextBox();
            this.lblBetween = new System.Windows.Forms.Label();
            this.txtLimitationMax = new Almevan.Shared.UI.CxValidationTextBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.panReferenceVariable = new System.Windows.Forms.Panel();
            this.cbxReferenceVariable = new Almevan.Shared.UI.CxComboBox();
            this.rdbReferenceVariable = new System.Windows.Forms.RadioButton();
            this.panReferenceSpecific = new System.Windows.Forms.Panel();
            this.datReferenceSpecificDate = new System.Windows.Forms.DateTimePicker();
            this.panReferenceActualValue = new System.Windows.Forms.Panel();
            this.panReferenceNow = new System.Windows.Forms.Panel();
            this.panDateFormat = new System.Windows.Forms.Panel();
            this.panReference = new System.Windows.Forms.Panel();
            this.panSequence.SuspendLayout();
            this.panPreviousValue.SuspendLayout();
            this.panIsSequenceContinue.SuspendLayout();
            this.panIsSequenceNew.SuspendLayout();
            this.panRandom.SuspendLayout();
            this.panGeneral.SuspendLayout();
            this.panSequentially.SuspendLayout();
            this.panRandomly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).BeginInit();
            this.panReferenceVariable.SuspendLayout();
            this.panReferenceSpecific.SuspendLayout();
            this.panReferenceActualValue.SuspendLayout();
            this.panReferenceNow.SuspendLayout();
            this.panDateFormat.SuspendLayout();
            this.panReference.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdbReferenceNow
            // 
            resources.ApplyResources(this.rdbReferenceNow, "rdbReferenceNow");
            this.rdbReferenceNow.Name = "rdbReferenceNow";
            this.rdbReferenceNow.TabStop = true;
            this.rdbReferenceNow.UseVisualStyleBackColor = true;
            // 
            // rdbReferenceSpecificDate
            // 
            resources.ApplyResources(this.rdbReferenceSpecificDate, "rdbReferenceSpecificDate");
            this.rdbReferenceSpecificDate.Name = "rdbReferenceSpecificDate";
            this.rdbReferenceSpecificDate.TabStop = true;
            this.rdbReferenceSpecificDate.UseVisualStyleBackColor = true;
            // 
            // cbxDateModifier
            // 
            resources.ApplyResources(this.cbxDateModifier, "cbxDateModifier");
            this.cbxDateModifier.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxDateModifier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDateModifier.FormattingEnabled = true;
            this.cbxDateModifier.Name = "cbxDateModifier";
            // 
            // lblDateFormat
            // 
            resources.ApplyResources(this.lblDateFormat, "lblDateFormat");
            this.lblDateFormat.Name = "lblDateFormat";
            // 
            // cbxDateFormat
            // 
            resources.ApplyResources(this.cbxDateFormat, "cbxDateFormat");
            this.cbxDateFormat.FormattingEnabled = true;
            this.cbxDateFormat.Name = "cbxDateFormat";
            this.cbxDateFormat.Leave += cbxDateFormat_Leave;
            // 
            // cbxIncrementSequenceDateModifier
            // 
            resources.ApplyResources(this.cbxIncrementSequenceDateModifier, "cbxIncrementSequenceDateModifier");
            this.cbxIncrementSequenceDateModifier.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxIncrementSequenceDateModifier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxIncrementSequenceDateModifier.FormattingEnabled = true;
            this.cbxIncrementSequenceDateModifier.Name = "cbxIncrementSequenceDateModifier";
            // 
            // rdbReferenceActualValue
            // 
            resources.ApplyResources(this.rdbReferenceActualValue, "rdbReferenceActualValue");
            this.rdbReferenceActualValue.Name = "rdbReferenceActualValue";
            this.rdbReferenceActualValue.TabStop = true;
            this.rdbReferenceActualValue.UseVisualStyleBackColor = true;
            // 
            // panSequence
            // 
            resources.ApplyResources(this.panSequence, "panSequence");
            this.panSequence.Controls.Add(this.panPreviousValue);
            this.panSequence.Controls.Add(this.panIsSequenceContinue);
            this.panSequence.Controls.Add(this.panIsSequenceNew);
            this.panSequence.Controls.Add(this.lblIncrementSequence);
            this.panSequence.Controls.Add(this.txtIncrementSequence);
            this.panSequence.Controls.Add(this.cbxIncrementSequenceDateModifier);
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
            this.btnResetSequence.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 179, 0);
            this.btnResetSequence.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.btnResetSequence.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnResetSequence.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.btnResetSequence.Name = "btnResetSequence";
            this.btnResetSequence.TabStop = true;
            this.btnResetSequence.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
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
            // lblIncrementSequence
            // 
            resources.ApplyResources(this.lblIncrementSequence, "lblIncrementSequence");
            this.lblIncrementSequence.Name = "lblIncrementSequence";
            // 
            // txtIncrementSequence
            // 
            resources.ApplyResources(this.txtIncrementSequence, "txtIncrementSequence");
            this.txtIncrementSequence.Name = "txtIncrementSequence";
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
            this.panGeneral.Controls.Add(this.lblGenerateValue);
            this.panGeneral.Controls.Add(this.panSequentially);
            this.panGeneral.Controls.Add(this.panRandomly);
            this.panGeneral.Controls.Add(this.lblAnd);
            this.panGeneral.Controls.Add(this.txtLimitationMin);
            this.panGeneral.Controls.Add(this.lblBetween);
            this.panGeneral.Controls.Add(this.txtLimitationMax);
            this.panGeneral.Controls.Add(this.cbxDateModifier);
            this.panGeneral.Name = "panGeneral";
            // 
            // lblGenerateValue
            // 
            resources.ApplyResources(this.lblGenerateValue, "lblGenerateValue");
            this.lblGenerateValue.Name = "lblGenerateValue";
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
            // lblTo
            // 
            resources.ApplyResources(this.lblTo, "lblTo");
            this.lblTo.Name = "lblTo";
            // 
            // panReferenceVariable
            // 
            resources.ApplyResources(this.panReferenceVariable, "panReferenceVariable");
            this.panReferenceVariable.Controls.Add(this.cbxReferenceVariable);
            this.panReferenceVariable.Controls.Add(this.rdbReferenceVariable);
            this.panReferenceVariable.Name = "panReferenceVariable";
            // 
            // cbxReferenceVariable
            // 
            resources.ApplyResources(this.cbxReferenceVariable, "cbxReferenceVariable");
            this.cbxReferenceVariable.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxReferenceVariable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxReferenceVariable.FormattingEnabled = true;
            this.cbxReferenceVariable.Name = "cbxReferenceVariable";
            // 
            // rdbReferenceVariable
            // 
            resources.ApplyResources(this.rdbReferenceVariable, "rdbReferenceVariable");
            this.rdbReferenceVariable.Name = "rdbReferenceVariable";
            this.rdbReferenceVariable.TabStop = true;
            this.rdbReferenceVariable.UseVisualStyleBackColor = true;
            // 
            // panReferenceSpecific
            // 
            resources.ApplyResources(this.panReferenceSpecific, "panReferenceSpecific");
            this.panReferenceSpecific.Controls.Add(this.datReferenceSpecificDate);
            this.panReferenceSpecific.Controls.Add(this.rdbReferenceSpecificDate);
            this.panReferenceSpecific.Name = "panReferenceSpecific";
            // 
            // datReferenceSpecificDate
            // 
            resources.ApplyResources(this.datReferenceSpecificDate, "datReferenceSpecificDate");
            this.datReferenceSpecificDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datReferenceSpecificDate.Name = "datReferenceSpecificDate";
            // 
            // panReferenceActualValue
            // 
            resources.ApplyResources(this.panReferenceActualValue, "panReferenceActualValue");
            this.panReferenceActualValue.Controls.Add(this.rdbReferenceActualValue);
            this.panReferenceActualValue.Name = "panReferenceActualValue";
            // 
            // panReferenceNow
            // 
            resources.ApplyResources(this.panReferenceNow, "panReferenceNow");
            this.panReferenceNow.Controls.Add(this.lblTo);
            this.panReferenceNow.Controls.Add(this.rdbReferenceNow);
            this.panReferenceNow.Name = "panReferenceNow";
            // 
            // panDateFormat
            // 
            resources.ApplyResources(this.panDateFormat, "panDateFormat");
            this.panDateFormat.Controls.Add(this.cbxDateFormat);
            this.panDateFormat.Controls.Add(this.lblDateFormat);
            this.panDateFormat.Name = "panDateFormat";
            // 
            // panReference
            // 
            resources.ApplyResources(this.panReference, "panReference");
            this.panReference.Controls.Add(this.panReferenceVariable);
            this.panReference.Controls.Add(this.panReferenceSpecific);
            this.panReference.Controls.Add(this.panReferenceActualValue);
            this.panReference.Controls.Add(this.panReferenceNow);
            this.panReference.Name = "panReference";
            // 
            // GeneratorSettingsDateTimeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panSequence);
            this.Controls.Add(this.panRandom);
            this.Controls.Add(this.panDateFormat);
            this.Controls.Add(this.panReference);
            this.Controls.Add(this.panGeneral);
            this.MinimumSize = new System.Drawing.Size(370, 80);
            this.Name = "GeneratorSettingsDateTimeControl";
            this.panSequence.ResumeLayout(false);
            this.panSequence.PerformLayout();
            this.panPreviousValue.ResumeLayout(false);
            this.panPreviousValue.PerformLayout();
            this.panIsSequenceContinue.ResumeLayout(false);
            this.panIsSequenceContinue.PerformLayout();
            this.panIsSequenceNew.ResumeLayout(false);
            this.panIsSequenceNew.PerformLayout();
            this.panRandom.ResumeLayout(false);
            this.panRandom.PerformLayout();
            this.panGeneral.ResumeLayout(false);
            this.panGeneral.PerformLayout();
            this.panSequentially.ResumeLayout(false);
            this.panSequentially.PerformLayout();
            this.panRandomly.ResumeLayout(false);
            this.panRandomly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLimitationMax)).EndInit();
            this.panReferenceVariable.ResumeLayout(false);
            this.panReferenceVariable.PerformLayout();
            this.panReferenceSpecific.ResumeLayout(false);
            this.panReferenceSpecific.PerformLayout();
            this.panReferenceActualValue.ResumeLayout(false);
            this.panReferenceActualValue.PerformLayout();
            this.panReferenceNow.ResumeLayout(false);
            this.panReferenceNow.PerformLayout();
            this.panDateFormat.ResumeLayout(false);
            this.panDateFormat.PerformLayout();
            this.panReference.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rdbReferenceNow;
        private System.Windows.Forms.RadioButton rdbReferenceSpecificDate;
        private CxComboBox cbxDateModifier;
        private System.Windows.Forms.Label lblDateFormat;
        private System.Windows.Forms.ComboBox cbxDateFormat;
        private CxComboBox cbxIncrementSequenceDateModifier;
        private System.Windows.Forms.RadioButton rdbReferenceActualValue;
        private System.Windows.Forms.Panel panSequence;
        private System.Windows.Forms.Label lblIncrementSequence;
        private System.Windows.Forms.TextBox txtIncrementSequence;
        private System.Windows.Forms.Panel panRandom;
        private System.Windows.Forms.CheckBox chkAllowNulls;
        private System.Windows.Forms.Panel panGeneral;
        private System.Windows.Forms.Label lblAnd;
        private CxValidationTextBox txtLimitationMin;
        private System.Windows.Forms.Label lblBetween;
        private CxValidationTextBox txtLimitationMax;
        private System.Windows.Forms.Panel panReferenceActualValue;
        private System.Windows.Forms.Panel panReferenceNow;
        private System.Windows.Forms.Panel panReferenceVariable;
        private System.Windows.Forms.RadioButton rdbReferenceVariable;
        private System.Windows.Forms.Panel panReferenceSpecific;
        private System.Windows.Forms.DateTimePicker datReferenceSpecificDate;
        private System.Windows.Forms.Label lblTo;
        private CxComboBox cbxReferenceVariable;
        private System.Windows.Forms.Panel panDateFormat;
        private System.Windows.Forms.Panel panReference;
        private System.Windows.Forms.Label lblGenerateValue;
        private System.Windows.Forms.Panel panSequentially;
        private System.Windows.Forms.RadioButton rdbSequentially;
        private System.Windows.Forms.Panel panRandomly;
        private System.Windows.Forms.RadioButton rdbRandomly;
        private System.Windows.Forms.Panel panPreviousValue;
        private System.Windows.Forms.Label lblPreviousValue;
        private Almevan.Shared.UI.LinkLabel btnResetSequence;
        private System.Windows.Forms.Panel panIsSequenceContinue;
        private System.Windows.Forms.RadioButton rdbIsSequenceContinue;
        private System.Windows.Forms.Panel panIsSequenceNew;
        private System.Windows.Forms.RadioButton rdbIsSequenceNew;
    }
}
