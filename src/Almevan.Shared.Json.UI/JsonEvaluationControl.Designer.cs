namespace Almevan.Shared.Json.UI
{
	partial class JsonEvaluationControl
	{
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.sptMain = new System.Windows.Forms.SplitContainer();
			this.jsonEditorControl = new JsonEditorControl();
			this.sptMain.Panel2.SuspendLayout();
			this.sptMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// sptMain
			// 
			this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sptMain.Location = new System.Drawing.Point(0, 0);
			this.sptMain.Name = "sptMain";
			this.sptMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// sptMain.Panel2
			// 
			this.sptMain.Panel2.Controls.Add(this.jsonEditorControl);
			this.sptMain.Size = new System.Drawing.Size(600, 400);
			this.sptMain.SplitterDistance = 150;
			this.sptMain.TabIndex = 0;
			// 
			// jsonEditorControl
			// 
			this.jsonEditorControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.jsonEditorControl.Json = null;
			this.jsonEditorControl.Location = new System.Drawing.Point(0, 0);
			this.jsonEditorControl.Name = "jsonEditorControl";
			this.jsonEditorControl.ReadOnly = true;
			this.jsonEditorControl.Size = new System.Drawing.Size(600, 246);
			this.jsonEditorControl.TabIndex = 0;
			this.jsonEditorControl.Actions_Needed += new System.EventHandler<Almevan.Shared.Json.UI.Presentation.JsonActionsNeededEventArgs>(this.jsonEditorControl_Actions_Needed);
			// 
			// JsonEvaluationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.sptMain);
			this.Name = "JsonEvaluationControl";
			this.Size = new System.Drawing.Size(600, 400);
			this.sptMain.Panel2.ResumeLayout(false);
			this.sptMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.SplitContainer sptMain;
		private JsonEditorControl jsonEditorControl;
	}
}
