/*
 * Shows preview lines from a presenter in a read-only list box and copies them to the clipboard on
 * Ctrl+C. The constructor builds the list before registering with the presenter, which then sends
 * lines through UpdatePreviewValues. Disposal unhooks the key handler and unregisters the view.
 */
namespace Almevan.Shared.UI
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Almevan.Shared.Util;
	using Almevan.Shared.UI.Presentation;

	public class VariablePreviewControl : BaseControl, Shared.UI.Presentation.IVariablePreviewControlView
	{
		private VariablePreviewControlPresenter _presenter;
		private System.ComponentModel.IContainer components;
		private ListBox lstPreview;

		public VariablePreviewControl(VariablePreviewControlPresenter presenter)
		{
			_presenter = presenter;
			// Must run before RegisterView so lstPreview exists if the presenter calls back into
			// the view.
			InitializeComponent();
			_presenter.RegisterView(this, Resources.Resource.ResourceManager);
		}

		void Presentation.IBaseView.Show()
		{
			Show();
		}


		private void lstPreview_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// KeyData must equal Control+C exactly, so adding Shift or Alt does not copy.
				if (e.KeyData == (Keys.Control | Keys.C))
				{
					// Nothing is copied unless the bound source is a List<string>.
					List<string> previewLines = lstPreview.DataSource as List<string>;
					if (previewLines != null)
					{
						Clipboard.SetText(string.Join(Environment.NewLine, previewLines.ToArray()));
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}


		public int PreviewCount
		{
			get
			{
				// Assumes 13 pixels per row: a 130-pixel list gives 10, and a partial row is
				// dropped.
				return lstPreview.Height / 13;
			}
		}

		public void UpdatePreviewValues(List<string> previewValues)
		{

			lstPreview.DataSource = previewValues;
			lstPreview.Invalidate(true);
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					try
					{
						lstPreview.KeyDown -= new KeyEventHandler(lstPreview_KeyDown);						
						if (_presenter != null)
						{
							_presenter.UnregisterView();
						}
					}
					catch
					{
					}					
					
					if (components != null)
					{
						components.Dispose();
					}
				}

				base.Dispose(disposing);
			}
			catch
			{
			}

		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariablePreviewControl));
			this.lstPreview = new ListBox();
			this.SuspendLayout();
			// 
			// lstPreview
			// 
			resources.ApplyResources(this.lstPreview, "lstPreview");
			this.lstPreview.BackColor = Color.White;
			this.lstPreview.BorderStyle = BorderStyle.None;
			this.lstPreview.FormattingEnabled = true;
			this.lstPreview.Name = "lstPreview";
			this.lstPreview.SelectionMode = SelectionMode.None;
			this.lstPreview.KeyDown += new KeyEventHandler(this.lstPreview_KeyDown);
			// 
			// VariablePreviewControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.lstPreview);
			this.Name = "VariablePreviewControl";
			this.ResumeLayout(false);
		}
	}
}
