/*
 * Edits the party's combat start positions held in Globals. The constructor puts the first four
 * members' names of the first party on the labels and loads the stored positions into the
 * spinners. OK writes all four back only when every check passes and then closes with
 * DialogResult.OK. Cancel closes with nothing written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandOfArcania
{
	/// <summary>
	/// Sets where the four party members start a fight (Globals.Player0CombatPos..Player3CombatPos,
	/// copied to the characters by InitCombat). Each member fills a 50x50 square on the 25-pixel
	/// grid of the battlefield; OK refuses positions off the grid or overlapping.
	/// </summary>
	public class Position : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.Label labelX;
		private System.Windows.Forms.Label labelY;
		private System.Windows.Forms.Label labelPlayer0;
		private System.Windows.Forms.Label labelPlayer1;
		private System.Windows.Forms.Label labelPlayer2;
		private System.Windows.Forms.Label labelPlayer3;
		/// <summary>
		/// One X and one Y spinner per member, in member order, each stepping by 25 from 0. A typed
		/// value need not be a multiple of 25, so OK checks this again.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownX0;
		private System.Windows.Forms.NumericUpDown numericUpDownY0;
		private System.Windows.Forms.NumericUpDown numericUpDownX1;
		private System.Windows.Forms.NumericUpDown numericUpDownY1;
		private System.Windows.Forms.NumericUpDown numericUpDownX2;
		private System.Windows.Forms.NumericUpDown numericUpDownY2;
		private System.Windows.Forms.NumericUpDown numericUpDownX3;
		private System.Windows.Forms.NumericUpDown numericUpDownY3;
		private System.Windows.Forms.Label labelResult;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		private System.ComponentModel.Container components = null;

		public Position()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// That party must hold at least four Characters; fewer, or another type, makes the
			// constructor throw.
			PartyOfCharacters party = (PartyOfCharacters)Globals.g_CharacterParty[0];
			labelPlayer0.Text = ((Character)party.CharacterParty[0]).p_Name;
			labelPlayer1.Text = ((Character)party.CharacterParty[1]).p_Name;
			labelPlayer2.Text = ((Character)party.CharacterParty[2]).p_Name;
			labelPlayer3.Text = ((Character)party.CharacterParty[3]).p_Name;
			// A stored value outside the spinner's range, such as a negative X or a Y above 500,
			// makes the Value setter throw ArgumentOutOfRangeException, so the globals must
			// already lie on the grid.
			numericUpDownX0.Value = Globals.Player0CombatPos.X;
			numericUpDownY0.Value = Globals.Player0CombatPos.Y;
			numericUpDownX1.Value = Globals.Player1CombatPos.X;
			numericUpDownY1.Value = Globals.Player1CombatPos.Y;
			numericUpDownX2.Value = Globals.Player2CombatPos.X;
			numericUpDownY2.Value = Globals.Player2CombatPos.Y;
			numericUpDownX3.Value = Globals.Player3CombatPos.X;
			numericUpDownY3.Value = Globals.Player3CombatPos.Y;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Position));
			this.labelInfo = new System.Windows.Forms.Label();
			this.labelX = new System.Windows.Forms.Label();
			this.labelY = new System.Windows.Forms.Label();
			this.labelPlayer0 = new System.Windows.Forms.Label();
			this.labelPlayer1 = new System.Windows.Forms.Label();
			this.labelPlayer2 = new System.Windows.Forms.Label();
			this.labelPlayer3 = new System.Windows.Forms.Label();
			this.numericUpDownX0 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownY0 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownX1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownY1 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownX2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownY2 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownX3 = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownY3 = new System.Windows.Forms.NumericUpDown();
			this.labelResult = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY3)).BeginInit();
			this.SuspendLayout();
			// 
			// labelInfo
			// 
			this.labelInfo.Location = new System.Drawing.Point(8, 8);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(296, 56);
			this.labelInfo.TabIndex = 20;
			this.labelInfo.Text = "Where each party member starts a fight. X goes from 0 to 550 and Y from 0 to 500, in steps of 25. Each member fills a 50 by 50 square, and the squares may not overlap.";
			// 
			// labelX
			// 
			this.labelX.Location = new System.Drawing.Point(144, 72);
			this.labelX.Name = "labelX";
			this.labelX.Size = new System.Drawing.Size(64, 16);
			this.labelX.TabIndex = 21;
			this.labelX.Text = "X";
			this.labelX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelY
			// 
			this.labelY.Location = new System.Drawing.Point(224, 72);
			this.labelY.Name = "labelY";
			this.labelY.Size = new System.Drawing.Size(64, 16);
			this.labelY.TabIndex = 22;
			this.labelY.Text = "Y";
			this.labelY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelPlayer0
			// 
			this.labelPlayer0.Location = new System.Drawing.Point(8, 96);
			this.labelPlayer0.Name = "labelPlayer0";
			this.labelPlayer0.Size = new System.Drawing.Size(128, 20);
			this.labelPlayer0.TabIndex = 10;
			this.labelPlayer0.Text = "Player 1";
			this.labelPlayer0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDownX0
			// 
			this.numericUpDownX0.Increment = new decimal(new int[] {25, 0, 0, 0});
			this.numericUpDownX0.Location = new System.Drawing.Point(144, 96);
			this.numericUpDownX0.Maximum = new decimal(new int[] {550, 0, 0, 0});
			this.numericUpDownX0.Name = "numericUpDownX0";
			this.numericUpDownX0.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownX0.TabIndex = 0;
			// 
			// numericUpDownY0
			// 
			this.numericUpDownY0.Increment = new decimal(new int[] {25, 0, 0, 0});
			this.numericUpDownY0.Location = new System.Drawing.Point(224, 96);
			this.numericUpDownY0.Maximum = new decimal(new int[] {500, 0, 0, 0});
			this.numericUpDownY0.Name = "numericUpDownY0";
			this.numericUpDownY0.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownY0.TabIndex = 1;
			// 
			// labelPlayer1
			// 
			this.labelPlayer1.Location = new System.Drawing.Point(8, 128);
			this.labelPlayer1.Name = "labelPlayer1";
			this.labelPlayer1.Size = new System.Drawing.Size(128, 20);
			this.labelPlayer1.TabIndex = 11;
			this.labelPlayer1.Text = "Player 2";
			this.labelPlayer1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDownX1
			// 
			this.numericUpDownX1.Increment = new decimal(new int[] {25, 0, 0, 0});
			this.numericUpDownX1.Location = new System.Drawing.Point(144, 128);
			this.numericUpDownX1.Maximum = new decimal(new int[] {550, 0, 0, 0});
			this.numericUpDownX1.Name = "numericUpDownX1";
			this.numericUpDownX1.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownX1.TabIndex = 2;
			// 
			// numericUpDownY1
			// 
			this.numericUpDownY1.Increment = new decimal(new int[] {25, 0, 0, 0});
			this.numericUpDownY1.Location = new System.Drawing.Point(224, 128);
			this.numericUpDownY1.Maximum = new decimal(new int[] {500, 0, 0, 0});
			this.numericUpDownY1.Name = "numericUpDownY1";
			this.numericUpDownY1.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownY1.TabIndex = 3;
			// 
			// labelPlayer2
			// 
			this.labelPlayer2.Location = new System.Drawing.Point(8, 160);
			this.labelPlayer2.Name = "labelPlayer2";
			this.labelPlayer2.Size = new System.Drawing.Size(128, 20);
			this.labelPlayer2.TabIndex = 12;
			this.labelPlayer2.Text = "Player 3";
			this.labelPlayer2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDownX2
			// 
			this.numericUpDownX2.Increment = new decimal(new int[] {25, 0, 0, 0});
			this.numericUpDownX2.Location = new System.Drawing.Point(144, 160);
			this.numericUpDownX2.Maximum = new decimal(new int[] {550, 0, 0, 0});
			this.numericUpDownX2.Name = "numericUpDownX2";
			this.numericUpDownX2.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownX2.TabIndex = 4;
			// 
			// numericUpDownY2
			// 
			this.numericUpDownY2.Increment = new decimal(new int[] {25, 0, 0, 0});
			this.numericUpDownY2.Location = new System.Drawing.Point(224, 160);
			this.numericUpDownY2.Maximum = new decimal(new int[] {500, 0, 0, 0});
			this.numericUpDownY2.Name = "numericUpDownY2";
			this.numericUpDownY2.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownY2.TabIndex = 5;
			// 
			// labelPlayer3
			// 
			this.labelPlayer3.Location = new System.Drawing.Point(8, 192);
			this.labelPlayer3.Name = "labelPlayer3";
			this.labelPlayer3.Size = new System.Drawing.Size(128, 20);
			this.labelPlayer3.TabIndex = 13;
			this.labelPlayer3.Text = "Player 4";
			this.labelPlayer3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDownX3
			// 
			this.numericUpDownX3.Increment = new decimal(new int[] {25, 0, 0, 0});
			this.numericUpDownX3.Location = new System.Drawing.Point(144, 192);
			this.numericUpDownX3.Maximum = new decimal(new int[] {550, 0, 0, 0});
			this.numericUpDownX3.Name = "numericUpDownX3";
			this.numericUpDownX3.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownX3.TabIndex = 6;
			// 
			// numericUpDownY3
			// 
			this.numericUpDownY3.Increment = new decimal(new int[] {25, 0, 0, 0});
			this.numericUpDownY3.Location = new System.Drawing.Point(224, 192);
			this.numericUpDownY3.Maximum = new decimal(new int[] {500, 0, 0, 0});
			this.numericUpDownY3.Name = "numericUpDownY3";
			this.numericUpDownY3.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownY3.TabIndex = 7;
			// 
			// labelResult
			// 
			this.labelResult.ForeColor = System.Drawing.Color.DarkRed;
			this.labelResult.Location = new System.Drawing.Point(8, 224);
			this.labelResult.Name = "labelResult";
			this.labelResult.Size = new System.Drawing.Size(296, 32);
			this.labelResult.TabIndex = 23;
			this.labelResult.Text = "";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(64, 264);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(168, 264);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Cancel";
			// 
			// Position
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(312, 296);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelResult);
			this.Controls.Add(this.numericUpDownY3);
			this.Controls.Add(this.numericUpDownX3);
			this.Controls.Add(this.labelPlayer3);
			this.Controls.Add(this.numericUpDownY2);
			this.Controls.Add(this.numericUpDownX2);
			this.Controls.Add(this.labelPlayer2);
			this.Controls.Add(this.numericUpDownY1);
			this.Controls.Add(this.numericUpDownX1);
			this.Controls.Add(this.labelPlayer1);
			this.Controls.Add(this.numericUpDownY0);
			this.Controls.Add(this.numericUpDownX0);
			this.Controls.Add(this.labelPlayer0);
			this.Controls.Add(this.labelY);
			this.Controls.Add(this.labelX);
			this.Controls.Add(this.labelInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Position";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Combat Positions";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownX3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownY3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stores the four positions only if each is on the 25-pixel grid and no two 50x50 squares
		/// overlap; otherwise labelResult says why and nothing changes.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			Point[] positions = new Point[4];
			positions[0] = new Point((int)numericUpDownX0.Value, (int)numericUpDownY0.Value);
			positions[1] = new Point((int)numericUpDownX1.Value, (int)numericUpDownY1.Value);
			positions[2] = new Point((int)numericUpDownX2.Value, (int)numericUpDownY2.Value);
			positions[3] = new Point((int)numericUpDownX3.Value, (int)numericUpDownY3.Value);

			for(int i = 0; i < 4; i++)
			{
				// Example: X = 30 gives 30 % 25 = 5, so that member is reported. The first failing
				// member ends the check, and the message counts members from 1.
				if(positions[i].X % 25 != 0 || positions[i].Y % 25 != 0)
				{
					labelResult.Text = "Player " + (i + 1) + ": X and Y must be multiples of 25.";
					return;
				}
			}
			for(int i = 0; i < 4; i++)
			{
				// Because j starts after i, each of the six pairs is tested once.
				for(int j = i + 1; j < 4; j++)
				{
					Rectangle square = new Rectangle(positions[i], new Size(50, 50));
					// Touching edges are not an overlap. Squares at X 0 and X 50 with the same Y
					// pass, since 50 < 0 + 50 is false, while X 0 and X 25 overlap.
					if(square.IntersectsWith(new Rectangle(positions[j], new Size(50, 50))))
					{
						labelResult.Text = "Players " + (i + 1) + " and " + (j + 1) + " overlap. Keep them at least 50 apart in X or in Y.";
						return;
					}
				}
			}

			// This is reached only after every check, so a refused OK leaves the globals and the
			// open dialog as they were.
			Globals.Player0CombatPos = positions[0];
			Globals.Player1CombatPos = positions[1];
			Globals.Player2CombatPos = positions[2];
			Globals.Player3CombatPos = positions[3];
			DialogResult = DialogResult.OK;
		}
	}
}
