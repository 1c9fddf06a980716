/*
 * Builds the pre-combat dialog for a monster party. The constructor picks an intro sentence from
 * the ambush flag, then fills the scrollable panel with one row per distinct monster name. Each
 * row has a 50x50 sprite cut from a shared sheet and a name and description label. Row data comes
 * from Globals.ReturnMonsterFromString, keyed by the names collected from the party.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Collections;

namespace LandOfArcania
{
    /// <summary>
    /// Announces a fight and closes with OK only through the Fight button.
    /// </summary>
    internal class CombatInit : System.Windows.Forms.Form
    {
        private CombatVictoryPanel panelMasterPanel;
        private System.Windows.Forms.Button buttonFight;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label labelCombatText;
        /// <summary>
        /// isAmbush changes only the intro sentence; the monster rows are built the same way in
        /// both cases.
        /// </summary>
        public CombatInit(MonsterParty monsterPartyToFight, bool isAmbush)
        {
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;

            InitializeComponent();

            if (!isAmbush)
            {
				labelCombatText.Text = "You have stumbled upon a group of hostile monsters.  Upon seeing you they attack immediately!";
            }
            else
            {
				labelCombatText.Text = "You have been ambushed by a group of monsters! They attack immediately!";
            }
            // Must run after InitializeComponent, because panelMasterPanel does not exist until
            // then.
            InitCombatWindow(monsterPartyToFight);
        }

        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form 

        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LandOfArcania.CombatInit));
			this.labelCombatText = new System.Windows.Forms.Label();
			this.panelMasterPanel = new LandOfArcania.CombatVictoryPanel();
			this.buttonFight = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelCombatText
			// 
			this.labelCombatText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelCombatText.Location = new System.Drawing.Point(48, 8);
			this.labelCombatText.Name = "labelCombatText";
			this.labelCombatText.Size = new System.Drawing.Size(296, 104);
			this.labelCombatText.TabIndex = 0;
			this.labelCombatText.Text = "labelCombatText";
			// 
			// panelMasterPanel
			// 
			this.panelMasterPanel.AutoScroll = true;
			this.panelMasterPanel.BackColor = System.Drawing.Color.DarkGray;
			this.panelMasterPanel.Location = new System.Drawing.Point(8, 120);
			this.panelMasterPanel.Name = "panelMasterPanel";
			this.panelMasterPanel.Size = new System.Drawing.Size(376, 195);
			this.panelMasterPanel.TabIndex = 25;
			// 
			// buttonFight
			// 
			this.buttonFight.Image = ((System.Drawing.Image)(resources.GetObject("buttonFight.Image")));
			this.buttonFight.Location = new System.Drawing.Point(320, 328);
			this.buttonFight.Name = "buttonFight";
			this.buttonFight.Size = new System.Drawing.Size(64, 24);
			this.buttonFight.TabIndex = 26;
			this.buttonFight.Click += new System.EventHandler(this.buttonFight_Click);
			// 
			// CombatInit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 358);
			this.Controls.Add(this.buttonFight);
			this.Controls.Add(this.panelMasterPanel);
			this.Controls.Add(this.labelCombatText);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CombatInit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CombatInit";
			this.ResumeLayout(false);

        }
        #endregion
        
        /// <summary>
        /// Turns a party of Orc, Orc, Goblin into two rows, Orc at y = 5 and Goblin at y = 90. The
        /// row order follows the first appearance of each name.
        /// </summary>
        private void InitCombatWindow(MonsterParty monsterPartyToFight)
        {
            ArrayList monsterNames = new ArrayList();

            // Collects distinct monster names in first-seen order, so a party of three identical
            // monsters gives one row.
            foreach(BaseCharacter c in monsterPartyToFight.MonstersInMonsterParty)
            {
                bool exists = false;
                foreach(string s in monsterNames)
                {
                    // String.Equals is an ordinal, case-sensitive comparison, so names differing
                    // only in case give separate rows.
                    if (c.p_Name.Equals(s))
                        exists = true;
                    
                }
                if (exists == false)
                {
                    monsterNames.Add(c.p_Name);
                }
            }

            {
                // Tracks the top of the current row inside the panel, starting 5 px below its top
                // edge.
                int pictureBoxYLocation = 5;
                for(int jj = 0; jj <monsterNames.Count; jj++)
                {
                    PictureBox picBox = new PictureBox();
                    Label label = new Label();

                    picBox.Size = new Size(50,50);
                    // The label starts at x = 55 and is 300 px wide, so it ends at x = 355, inside
                    // the 376 px panel.
                    label.Size = new Size(300,80);

                    picBox.Location = new Point(5,pictureBoxYLocation);
                    label.Location = new Point(55,pictureBoxYLocation);
                    // Text and sprite come from the monster looked up by name, not from the party
                    // member itself.
                    BaseCharacter monster = Globals.ReturnMonsterFromString((string)monsterNames[jj]);
                    label.Text = "Name: " + monster.p_Name + "\nDescription: " + monster.p_Description;

                    // Cuts a 50x50 sprite at the monster's start point from the shared sheet; the
                    // rectangle must lie inside the sheet or Clone throws.
                    Rectangle rect = new Rectangle(monster.m_AnimationStartPoint, new Size(50,50));
                    // The sheet is reloaded from disk for each row. It is disposed right after
                    // cloning, so the file is not held open.
                    Bitmap sheet = (Bitmap)Bitmap.FromFile("Bitmaps/m_Animation.bmp");
                    // The clone is a separate bitmap in the pixel format from GlobalBitmaps.g_pf,
                    // so it stays usable after the sheet is disposed.
                    Bitmap bitmap = sheet.Clone(rect, GlobalBitmaps.g_pf);
                    sheet.Dispose();
                    
                    // Pixel (1,1) is taken as the background colour, and every pixel of that
                    // colour becomes transparent.
                    bitmap.MakeTransparent(bitmap.GetPixel(1,1));

                    // The LightGray backing shows through the pixels made transparent above.
                    picBox.BackColor = System.Drawing.Color.LightGray;
                    picBox.Image = bitmap;

                    // The panel takes the new controls as children, so they are disposed along
                    // with the form.
                    panelMasterPanel.Controls.Add(picBox);
                    panelMasterPanel.Controls.Add(label);

                    // Rows are 85 px apart (an 80 px label plus a 5 px gap), so the third kind
                    // starts at y = 175; AutoScroll reveals rows below 195 px.
                    pictureBoxYLocation += 85;
                }
            }
        }

        private void buttonFight_Click(object sender, System.EventArgs e)
        {
            // This handler is the only place the form sets DialogResult.
            this.DialogResult = DialogResult.OK;
        }
    }
}
