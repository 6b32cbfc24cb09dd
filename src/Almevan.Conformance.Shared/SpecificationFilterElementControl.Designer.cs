namespace Almevan.Conformance.Shared {
    using System;

    partial class SpecificationFilterElementControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecificationFilterElementControl));
            this.trvElements = new SIL.FieldWorks.Common.Controls.TriStateTreeView();
            this.chkSelectAllElement = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // trvElements
            // 
            resources.ApplyResources(this.trvElements, "trvElements");
            this.trvElements.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.trvElements.Name = "trvElements";
            this.trvElements.SizeChanged += new System.EventHandler(this.trvElements_SizeChanged);
            this.trvElements.CheckedStateChanged += new System.EventHandler<System.EventArgs>(this.trvElements_CheckedStateChanged);
            // 
            // chkSelectAllElement
            // 
            resources.ApplyResources(this.chkSelectAllElement, "chkSelectAllElement");
            this.chkSelectAllElement.ForeColor = System.Drawing.Color.Black;
            this.chkSelectAllElement.Name = "chkSelectAllElement";
            this.chkSelectAllElement.UseVisualStyleBackColor = true;
            this.chkSelectAllElement.CheckedChanged += new System.EventHandler(this.chkSelectAllElement_CheckedChanged);
            // 
            // SpecificationFilterElementControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.trvElements);
            this.Controls.Add(this.chkSelectAllElement);
            this.Name = "SpecificationFilterElementControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkSelectAllElement;
        private SIL.FieldWorks.Common.Controls.TriStateTreeView trvElements;
    }
}
