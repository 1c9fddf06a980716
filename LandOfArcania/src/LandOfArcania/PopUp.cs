/*
 * Shows text in a read-only box with either an OK button or Yes and No buttons, chosen at
 * construction. The constructor hides the unused buttons and rewires Enter and Escape, and
 * ShowDialog narrows the result in yes/no mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandOfArcania
{
	/// <summary>
	/// The game's message box: the text with OK, or a question with Yes and No.
	/// </summary>
	public class PopUp : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set once by the constructor and read by ShowDialog to decide whether results collapse to
		/// Yes or No.
		/// </summary>
		private bool m_YesNo;
		private System.Windows.Forms.TextBox textBoxText;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonYes;
		private System.Windows.Forms.Button buttonNo;

		private System.ComponentModel.Container components = null;

		public PopUp(string text, string caption, bool yesNo)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_YesNo = yesNo;
			this.Text = caption;
			textBoxText.Text = text;
			if(yesNo)
			{
				buttonOK.Visible = false;
				// The designer points both AcceptButton and CancelButton at the now hidden OK
				// button, so Enter and Escape must be moved to Yes and No.
				this.AcceptButton = buttonYes;
				this.CancelButton = buttonNo;
			}
			else
			{
				buttonYes.Visible = false;
				buttonNo.Visible = false;
			}
		}

		/// <summary>
		/// In yes/no mode only Yes or No comes back: closing the box any other way counts as No.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			DialogResult result = base.ShowDialog();
			// Closing with the title-bar button returns Cancel, which becomes No here; in OK mode
			// the result passes through unchanged.
			if(m_YesNo && result != DialogResult.Yes)
				return DialogResult.No;
			return result;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PopUp));
			this.textBoxText = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonYes = new System.Windows.Forms.Button();
			this.buttonNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxText
			// 
			this.textBoxText.Location = new System.Drawing.Point(8, 8);
			this.textBoxText.Multiline = true;
			this.textBoxText.Name = "textBoxText";
			this.textBoxText.ReadOnly = true;
			this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxText.Size = new System.Drawing.Size(376, 168);
			this.textBoxText.TabIndex = 3;
			this.textBoxText.TabStop = false;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(156, 184);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// buttonYes
			// 
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonYes.Location = new System.Drawing.Point(104, 184);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(80, 24);
			this.buttonYes.TabIndex = 1;
			this.buttonYes.Text = "Yes";
			// 
			// buttonNo
			// 
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buttonNo.Location = new System.Drawing.Point(208, 184);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(80, 24);
			this.buttonNo.TabIndex = 2;
			this.buttonNo.Text = "No";
			// 
			// PopUp
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(392, 216);
			this.Controls.Add(this.buttonNo);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PopUp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PopUp";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
