namespace Almevan.AssetManagement.Shared
{
    partial class DrawingsControl
    {
        private System.ComponentModel.IContainer components = null;


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawingsControl));
            this.itemDataflow = new Almevan.AssetManagement.Shared.DataflowControl();
            this.itemHL7Device = new Almevan.AssetManagement.Shared.DiagramItemControl();
            this.itemInterfaceEngine = new Almevan.AssetManagement.Shared.DiagramItemControl();
            this.itemUnknownSystem = new Almevan.AssetManagement.Shared.DiagramItemControl();
            this.SuspendLayout();
            // 
            // itemDataflow
            // 
            this.itemDataflow.AccessibleName = "itemDataflow";
            this.itemDataflow.AutoSize = true;
            this.itemDataflow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.itemDataflow.BackColor = System.Drawing.Color.Transparent;
            this.itemDataflow.CanCreateDataflow = true;
            this.itemDataflow.CenterCoordonate = new System.Drawing.Point(45, 71);
            this.itemDataflow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.itemDataflow.EditMode = false;
            this.itemDataflow.ForeColor = System.Drawing.Color.Black;
            this.itemDataflow.Highlighted = false;
            this.itemDataflow.Image = ((System.Drawing.Image)(resources.GetObject("itemDataflow.Image")));
            this.itemDataflow.ItemName = "Dataflow";
            this.itemDataflow.MouseOver = false;
            this.itemDataflow.Name = "itemDataflow";
            this.itemDataflow.ReadOnly = false;
            this.itemDataflow.TabIndex = 5;
            this.itemDataflow.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(242)))));
            // 
            // itemHL7Device
            // 
            this.itemHL7Device.AccessibleName = "itemHL7Device";
            this.itemHL7Device.AutoSize = true;
            this.itemHL7Device.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.itemHL7Device.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(242)))));
            this.itemHL7Device.CenterCoordonate = new System.Drawing.Point(119, 71);
            this.itemHL7Device.Cursor = System.Windows.Forms.Cursors.Hand;
            this.itemHL7Device.EditMode = false;
            this.itemHL7Device.ForeColor = System.Drawing.Color.Black;
            this.itemHL7Device.Highlighted = false;
            this.itemHL7Device.IconId = "45109A67-E21B-4244-85CF-694F52878636";
            this.itemHL7Device.Image = ((System.Drawing.Image)(resources.GetObject("itemHL7Device.Image")));
            this.itemHL7Device.ItemDisplayName = "HL7 System";
            this.itemHL7Device.ItemName = "HL7 System";
            this.itemHL7Device.MouseOver = false;
            this.itemHL7Device.Name = "itemHL7Device";
            this.itemHL7Device.ReadOnly = false;
            this.itemHL7Device.TabIndex = 4;
            this.itemHL7Device.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(242)))));
            // 
            // itemInterfaceEngine
            // 
            this.itemInterfaceEngine.AccessibleName = "itemInterfaceEngine";
            this.itemInterfaceEngine.AutoSize = true;
            this.itemInterfaceEngine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.itemInterfaceEngine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(242)))));
            this.itemInterfaceEngine.CenterCoordonate = new System.Drawing.Point(119, 153);
            this.itemInterfaceEngine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.itemInterfaceEngine.EditMode = false;
            this.itemInterfaceEngine.ForeColor = System.Drawing.Color.Black;
            this.itemInterfaceEngine.Highlighted = false;
            this.itemInterfaceEngine.IconId = "FE8BC748-664F-47ff-ADC7-D7AD6531B200";
            this.itemInterfaceEngine.Image = ((System.Drawing.Image)(resources.GetObject("itemInterfaceEngine.Image")));
            this.itemInterfaceEngine.ItemDisplayName = "Interface Engine";
            this.itemInterfaceEngine.ItemName = "Interface Engine";
            this.itemInterfaceEngine.MouseOver = false;
            this.itemInterfaceEngine.Name = "itemInterfaceEngine";
            this.itemInterfaceEngine.ReadOnly = false;
            this.itemInterfaceEngine.TabIndex = 2;
            this.itemInterfaceEngine.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(242)))));
            // 
            // itemUnknownSystem
            // 
            this.itemUnknownSystem.AccessibleName = "itemUnknownSystem";
            this.itemUnknownSystem.AutoSize = true;
            this.itemUnknownSystem.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.itemUnknownSystem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(242)))));
            this.itemUnknownSystem.CenterCoordonate = new System.Drawing.Point(43, 153);
            this.itemUnknownSystem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.itemUnknownSystem.EditMode = false;
            this.itemUnknownSystem.ForeColor = System.Drawing.Color.Black;
            this.itemUnknownSystem.Highlighted = false;
            this.itemUnknownSystem.IconId = "F5A600B0-C0D6-49ee-B1C2-643A6B4F9003";
            this.itemUnknownSystem.Image = ((System.Drawing.Image)(resources.GetObject("itemUnknownSystem.Image")));
            this.itemUnknownSystem.ItemDisplayName = "System";
            this.itemUnknownSystem.ItemName = "System";
            this.itemUnknownSystem.MouseOver = false;
            this.itemUnknownSystem.Name = "itemUnknownSystem";
            this.itemUnknownSystem.ReadOnly = false;
            this.itemUnknownSystem.TabIndex = 1;
            this.itemUnknownSystem.TextBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(242)))));
            // 
            // DrawingsControl
            // 
            this.AccessibleName = "DrawingsControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.itemDataflow);
            this.Controls.Add(this.itemHL7Device);
            this.Controls.Add(this.itemInterfaceEngine);
            this.Controls.Add(this.itemUnknownSystem);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "DrawingsControl";
            this.Size = new System.Drawing.Size(165, 195);
            this.Text = "Drawings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        
        private DiagramItemControl itemUnknownSystem;
        private DiagramItemControl itemInterfaceEngine;
        private DiagramItemControl itemHL7Device;
        private DataflowControl itemDataflow;
    }
}
