using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandOfArcania
{
	/// <summary>
	/// Tells how to buy a licence and takes the licence key. Only a key ShareWare accepts is stored
	/// and unlocks the full game (Globals.x1blnmk); anything else leaves the demo as it was.
	/// </summary>
	public class Registration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.Label labelKey;
		private System.Windows.Forms.TextBox textBoxKey;
		private System.Windows.Forms.Label labelResult;
		private System.Windows.Forms.Button buttonRegister;
		private System.Windows.Forms.Button buttonClose;

		private System.ComponentModel.Container components = null;

		public Registration()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if(Globals.x1blnmk)
				labelResult.Text = "This copy is registered. Thank you!";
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Registration));
			this.labelInfo = new System.Windows.Forms.Label();
			this.labelKey = new System.Windows.Forms.Label();
			this.textBoxKey = new System.Windows.Forms.TextBox();
			this.labelResult = new System.Windows.Forms.Label();
			this.buttonRegister = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelInfo
			// 
			this.labelInfo.Location = new System.Drawing.Point(8, 8);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(376, 88);
			this.labelInfo.TabIndex = 4;
			this.labelInfo.Text = "You are playing the demo of Land of Arcania. The demo lets you explore only part of the world." +
				"\r\n\r\nTo buy a license, write to support@gamestudio.example. You will be sent a license key." +
				" Type it below and press Register to unlock the full game.";
			// 
			// labelKey
			// 
			this.labelKey.Location = new System.Drawing.Point(8, 104);
			this.labelKey.Name = "labelKey";
			this.labelKey.Size = new System.Drawing.Size(80, 20);
			this.labelKey.TabIndex = 5;
			this.labelKey.Text = "License key:";
			this.labelKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxKey
			// 
			this.textBoxKey.Location = new System.Drawing.Point(88, 104);
			this.textBoxKey.Name = "textBoxKey";
			this.textBoxKey.Size = new System.Drawing.Size(296, 20);
			this.textBoxKey.TabIndex = 0;
			this.textBoxKey.Text = "";
			// 
			// labelResult
			// 
			this.labelResult.ForeColor = System.Drawing.Color.DarkRed;
			this.labelResult.Location = new System.Drawing.Point(8, 136);
			this.labelResult.Name = "labelResult";
			this.labelResult.Size = new System.Drawing.Size(376, 40);
			this.labelResult.TabIndex = 3;
			this.labelResult.Text = "";
			// 
			// buttonRegister
			// 
			this.buttonRegister.Location = new System.Drawing.Point(104, 184);
			this.buttonRegister.Name = "buttonRegister";
			this.buttonRegister.Size = new System.Drawing.Size(80, 24);
			this.buttonRegister.TabIndex = 1;
			this.buttonRegister.Text = "Register";
			this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(208, 184);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(80, 24);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.Text = "Close";
			// 
			// Registration
			// 
			this.AcceptButton = this.buttonRegister;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(392, 216);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonRegister);
			this.Controls.Add(this.labelResult);
			this.Controls.Add(this.textBoxKey);
			this.Controls.Add(this.labelKey);
			this.Controls.Add(this.labelInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Registration";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Register Land of Arcania";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The key is stored first and the game unlocked only after that succeeded, so a failure at
		/// any step leaves the demo in force. The outcome is shown in labelResult.
		/// </summary>
		private void buttonRegister_Click(object sender, System.EventArgs e)
		{
			string key = textBoxKey.Text;
			ShareWare sw = new ShareWare();
			try
			{
				if(!sw.IsKeyValid(key))
				{
					labelResult.Text = "This license key is not valid. Please check it and try again.";
					return;
				}
				sw.WriteValidKeyToRegistry(key);
				Globals.x1blnmk = true;
				labelResult.Text = "Thank you for registering! The full game is now unlocked.";
			}
			catch(Exception ex)
			{
				labelResult.Text = "The license key could not be checked or stored: " + ex.Message;
			}
		}
	}
}
