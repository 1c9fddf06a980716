using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolraTec
{
	/// <summary>
	/// This is the dialog that pops up when the players interacts with an npc.
	/// </summary>
	public class NPCInteraction : System.Windows.Forms.Form
	{
		/// <summary>
		/// Static, so a 1 set by one dialog stays for every later dialog until other code resets
		/// it.
		/// </summary>
		public static int m_ReturnCode = 0;
		private bool m_bCeaseDialog = false;
		private bool bQuestAccomplished = false;
		/// <summary>
		/// Holds the highlighted keyword positions of the text shown now. DisplayText rebuilds it
		/// and richTextBox1_MouseDown reads it.
		/// </summary>
		ArrayList m_KeyWordLocations = new ArrayList();
		private class KeyWordLocations
		{
			public int m_start;
			public int m_length;
			public string m_keyword;

			public KeyWordLocations(int start, int length, string sKeyword)
			{
				m_length = length;
				m_start = start;
				m_keyword = sKeyword;
			}
		}

		private string m_defaultText = "Ask a Keyword...";

		private NPC_INFO m_npc;
		private System.Windows.Forms.RadioButton radioButtonAskName;
		private System.Windows.Forms.RadioButton radioButtonAskJob;
		private System.Windows.Forms.RadioButton radioButtonDescription;
		private System.Windows.Forms.Button buttonGoodBye;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.PictureBox pictureBoxCharacterPortrait;
		private System.Windows.Forms.TextBox textBoxAskKeyWord;
		private System.Windows.Forms.Button buttonAsk;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NPCInteraction(NPC_INFO npc)
		{
			m_npc = npc;
            
			InitializeComponent();

			// Create the character portrait
			Rectangle r = new Rectangle(npc.m_PortLoc, new Size(80, 80));
			// The portrait is an 80x80 cell of the shared sheet at m_PortLoc. Clone makes a
			// separate bitmap for this dialog.
			pictureBoxCharacterPortrait.Image = GlobalBitmaps.CHARACTER_PORTRAITS.Clone(r, GlobalBitmaps.g_pf);
			// Display the description of the npc at the start
			DisplayText("Description");

			// Set the topbar to non-sizeable non-title look
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;

			// Determine NPC's state machine
			DetermineNPCState();

			// Set the text for the description radio button/state
			DisplayText("Description");

			// Greeting sound
			LOA.LOA.PlaySoundFromMemory(WorldMap.SndDevice, "LOA.SoundData.Greetings." + npc.m_InternalName + ".wav", Globals.g_volSndEfx, Globals.g_bPlaySound);
            
			// Handle keyboard input
			KeyPreview = true;
			KeyDown += new KeyEventHandler(NPCInteraction_KeyDown);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			InitializeGame.Log("Disposing NPCInteraction...");
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				pictureBoxCharacterPortrait.Image.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NPCInteraction));
			this.radioButtonAskName = new System.Windows.Forms.RadioButton();
			this.radioButtonAskJob = new System.Windows.Forms.RadioButton();
			this.radioButtonDescription = new System.Windows.Forms.RadioButton();
			this.buttonGoodBye = new System.Windows.Forms.Button();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.pictureBoxCharacterPortrait = new System.Windows.Forms.PictureBox();
			this.textBoxAskKeyWord = new System.Windows.Forms.TextBox();
			this.buttonAsk = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioButtonAskName
			// 
			this.radioButtonAskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButtonAskName.Location = new System.Drawing.Point(8, 40);
			this.radioButtonAskName.Name = "radioButtonAskName";
			this.radioButtonAskName.Size = new System.Drawing.Size(96, 24);
			this.radioButtonAskName.TabIndex = 2;
			this.radioButtonAskName.TabStop = true;
			this.radioButtonAskName.Text = "Ask Name";
			this.radioButtonAskName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButtonAskName_MouseDown);
			this.radioButtonAskName.CheckedChanged += new System.EventHandler(this.radioButtonDescription_CheckedChanged);
			// 
			// radioButtonAskJob
			// 
			this.radioButtonAskJob.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButtonAskJob.Location = new System.Drawing.Point(8, 64);
			this.radioButtonAskJob.Name = "radioButtonAskJob";
			this.radioButtonAskJob.Size = new System.Drawing.Size(96, 24);
			this.radioButtonAskJob.TabIndex = 3;
			this.radioButtonAskJob.TabStop = true;
			this.radioButtonAskJob.Text = "Ask Job";
			this.radioButtonAskJob.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButtonAskJob_MouseDown);
			this.radioButtonAskJob.CheckedChanged += new System.EventHandler(this.radioButtonDescription_CheckedChanged);
			// 
			// radioButtonDescription
			// 
			this.radioButtonDescription.Checked = true;
			this.radioButtonDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButtonDescription.Location = new System.Drawing.Point(8, 16);
			this.radioButtonDescription.Name = "radioButtonDescription";
			this.radioButtonDescription.Size = new System.Drawing.Size(96, 24);
			this.radioButtonDescription.TabIndex = 1;
			this.radioButtonDescription.TabStop = true;
			this.radioButtonDescription.Text = "Description";
			this.radioButtonDescription.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButtonDescription_MouseDown);
			this.radioButtonDescription.CheckedChanged += new System.EventHandler(this.radioButtonDescription_CheckedChanged);
			// 
			// buttonGoodBye
			// 
			this.buttonGoodBye.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonGoodBye.BackgroundImage")));
			this.buttonGoodBye.Location = new System.Drawing.Point(224, 368);
			this.buttonGoodBye.Name = "buttonGoodBye";
			this.buttonGoodBye.Size = new System.Drawing.Size(80, 24);
			this.buttonGoodBye.TabIndex = 0;
			this.buttonGoodBye.Click += new System.EventHandler(this.buttonGoodBye_Click);
			// 
			// richTextBox1
			// 
			this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.richTextBox1.Location = new System.Drawing.Point(16, 144);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.Size = new System.Drawing.Size(288, 224);
			this.richTextBox1.TabIndex = 40;
			this.richTextBox1.TabStop = false;
			this.richTextBox1.Text = "richTextBox1";
			this.richTextBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseDown);
			// 
			// pictureBoxCharacterPortrait
			// 
			this.pictureBoxCharacterPortrait.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxCharacterPortrait.Location = new System.Drawing.Point(224, 8);
			this.pictureBoxCharacterPortrait.Name = "pictureBoxCharacterPortrait";
			this.pictureBoxCharacterPortrait.Size = new System.Drawing.Size(80, 80);
			this.pictureBoxCharacterPortrait.TabIndex = 41;
			this.pictureBoxCharacterPortrait.TabStop = false;
			// 
			// textBoxAskKeyWord
			// 
			this.textBoxAskKeyWord.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxAskKeyWord.Location = new System.Drawing.Point(8, 112);
			this.textBoxAskKeyWord.Name = "textBoxAskKeyWord";
			this.textBoxAskKeyWord.Size = new System.Drawing.Size(144, 23);
			this.textBoxAskKeyWord.TabIndex = 4;
			this.textBoxAskKeyWord.Text = "Ask a Keyword...";
			this.textBoxAskKeyWord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAskKeyWord_KeyPress);
			this.textBoxAskKeyWord.Enter += new System.EventHandler(this.textBoxAskKeyWord_Enter);
			// 
			// buttonAsk
			// 
			this.buttonAsk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonAsk.Image = ((System.Drawing.Image)(resources.GetObject("buttonAsk.Image")));
			this.buttonAsk.Location = new System.Drawing.Point(160, 112);
			this.buttonAsk.Name = "buttonAsk";
			this.buttonAsk.Size = new System.Drawing.Size(40, 24);
			this.buttonAsk.TabIndex = 4;
			this.buttonAsk.Click += new System.EventHandler(this.buttonAsk_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonAskJob);
			this.groupBox1.Controls.Add(this.radioButtonDescription);
			this.groupBox1.Controls.Add(this.radioButtonAskName);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(112, 96);
			this.groupBox1.TabIndex = 42;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Interactions";
			// 
			// NPCInteraction
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(312, 398);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonAsk);
			this.Controls.Add(this.textBoxAskKeyWord);
			this.Controls.Add(this.pictureBoxCharacterPortrait);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.buttonGoodBye);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(304, 408);
			this.MaximumSize = new System.Drawing.Size(320, 432);
			this.MinimumSize = new System.Drawing.Size(320, 432);
			this.Name = "NPCInteraction";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "NPCInteraction";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Displays a specified text in the richtextbox area
		/// </summary>
		/// <param name="type">Type of text is one of Description, Job, Name or KeyWord</param>
		private void DisplayText(string type)
		{
			string sText = "No Text...";
			bool bFoundKeyWord;

			if (type.Equals("Name"))
			{
				sText = m_npc.m_Name;
			}
			else if (type.Equals("Job"))
			{
				if (bQuestAccomplished)
					sText = m_npc.m_Job2;
				else
					sText = m_npc.m_Job1;
			}
			else if (type.Equals("Description"))
			{
				// An empty Desc2 falls back to Desc1; Job2 has no such fallback.
				if (bQuestAccomplished)
				{
					// No 2nd description - return 1st
					if (m_npc.m_Desc2.Equals(""))
						sText = m_npc.m_Desc1;
					else
						sText = m_npc.m_Desc2;
				}
				else
					sText = m_npc.m_Desc1;
			}
			else if (type.Equals("KeyWord"))
			{
				bFoundKeyWord = false;

				textBoxAskKeyWord.Text = textBoxAskKeyWord.Text.Trim();
				// These fixed replies return before keyword matching and before highlighting, so
				// the keyword locations of the text shown before are cleared here.
				m_KeyWordLocations.Clear();
				if (textBoxAskKeyWord.Text.ToUpper().Equals("SHIT") || textBoxAskKeyWord.Text.ToUpper().Equals("FUCK") || textBoxAskKeyWord.Text.ToUpper().Equals("FUCK YOU")
					 || textBoxAskKeyWord.Text.ToUpper().Equals("ASS HOLE") || textBoxAskKeyWord.Text.ToUpper().Equals("SHITHEAD") || textBoxAskKeyWord.Text.ToUpper().Equals("SHIT HEAD")
					 || textBoxAskKeyWord.Text.ToUpper().Equals("ASS") || textBoxAskKeyWord.Text.ToUpper().Equals("ASSHOLE"))
				{
					richTextBox1.Text = "\"You watch your language!\"";
					return;
				}

				if (textBoxAskKeyWord.Text.ToUpper().Equals("WHO AM I?"))
				{
					richTextBox1.Text = "\"You are who are think you are.\"";
					return;
				}

				// Matches the placeholder m_defaultText when Ask is pressed without typing.
				if (textBoxAskKeyWord.Text.ToUpper().Equals("ASK A KEYWORD..."))
				{
					richTextBox1.Text = "\"Type something in and then click the Ask button to see if I know anything about it.\"";
					return;
				}

				// Matching ignores case and takes the first record whose keyword equals the
				// trimmed input; later duplicates are never reached.
				foreach(ArrayList qaRecord in m_npc.m_QuestionAnswers)
				{
					if (textBoxAskKeyWord.Text.ToUpper().Equals(((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).ToUpper()))
					{
						bFoundKeyWord = true;

						// Found a valid response for a keyword
						// , determine which of 2 possible answers is appropriate
						if (bQuestAccomplished)
							sText = (string)qaRecord[(int)NPC_INFO.QARec.RESPONSE2];
						else
							sText = (string)qaRecord[(int)NPC_INFO.QARec.RESPONSE1];

						InitializeGame.Log("About to check Quest Integrity.");

						// Has a quest been completed?
						if (qaRecord[qaRecord.Count - (int)NPC_INFO.QARec.QUEST] is int)
						{
							InitializeGame.Log("Checking Quest Integrity.");
							// A quest number of 0 means the answer completes no quest.
							if (int.Parse(qaRecord[qaRecord.Count - (int)NPC_INFO.QARec.QUEST].ToString()) != 0)
							{
								// Not already done so track completion
								if (!((PartyOfCharacters)Globals.g_CharacterParty[0]).IsQuestCompleted((int)qaRecord[qaRecord.Count - (int)NPC_INFO.QARec.QUEST]))
								{
									InitializeGame.Log("You have just completed quest: " + qaRecord[qaRecord.Count - (int)NPC_INFO.QARec.QUEST].ToString());
									((PartyOfCharacters)Globals.g_CharacterParty[0]).CompletedQuest((int)qaRecord[qaRecord.Count - (int)NPC_INFO.QARec.QUEST]);
								}
								else
								{
									InitializeGame.Log("You have already complted quest: " + qaRecord[qaRecord.Count - (int)NPC_INFO.QARec.QUEST].ToString());
								}
							}
						}

						// Has the dialog come to an end?
						if (qaRecord[qaRecord.Count - (int)NPC_INFO.QARec.LAST_RESPONSE] is bool)
						{
							// ... we're done
							if ((bool)qaRecord[qaRecord.Count - (int)NPC_INFO.QARec.LAST_RESPONSE])
							{
								InitializeGame.Log("Dialog has come to and end.");
								// Cease future dialog
								m_bCeaseDialog = true;
								// Disable all buttons, check boxs, etc
								radioButtonAskJob.Enabled = false;
								radioButtonAskName.Enabled = false;
								radioButtonDescription.Enabled = false;
								buttonAsk.Enabled = false;
								textBoxAskKeyWord.Enabled = false;
							}
						}

						break;
					}
				}
				if (!bFoundKeyWord)
				{
					// Next(7) gives 0 to 6, one reply for each case. A new reply needs both a new
					// case and a higher bound.
					switch (Globals.rng.Next(7))
					{
						case 0:
							richTextBox1.Text = "I don't know what you are talking about.";
							break;
						case 1:
							richTextBox1.Text = "Never heard of that before.";
							break;
						case 2:
							richTextBox1.Text = "What?!";
							break;
						case 3:
							richTextBox1.Text = "Come again?";
							break;
						case 4:
							richTextBox1.Text = "Look, I just work here, OK?";
							break;
						case 5:
							richTextBox1.Text = "Huh?";
							break;
						case 6:
							richTextBox1.Text = "I don't know anything about that subject.";
							break;
					}
					return;
				}
			}
			else
				InitializeGame.Log("***Error: I don't know what to display!");

			// Highlighting below works on richTextBox1.Text, so the text has to be set before it.
			richTextBox1.Text = sText;

			/*
			 * This code highlights any key word in the text to signify that the player
			 * would get more job/name/description info if they ask that word
			 */
			m_KeyWordLocations.Clear();
			int i;
			foreach(ArrayList qaRecord in m_npc.m_QuestionAnswers)
			{
				i = sText.ToUpper().IndexOf(((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).ToUpper(), 0);
				// A keyword at the very start of the text has nothing before it to check.
				while ((i) >= 0)
				{
					// A keyword is highlighted only when a space or punctuation follows it, so one
					// ending the text is skipped. The bound test must come first so the indexer
					// below stays inside the text.
					if  (   i + ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).Length < richTextBox1.Text.Length && (
						    richTextBox1.Text[i + ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).Length] == ' ' ||
						    richTextBox1.Text[i + ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).Length] == ',' ||
							richTextBox1.Text[i + ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).Length] == '.' ||
							richTextBox1.Text[i + ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).Length] == '!' ||
							richTextBox1.Text[i + ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).Length] == '?' ||
							richTextBox1.Text[i + ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).Length] == '\'' ||
							richTextBox1.Text[i + ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).Length] == '-'	)
						)
					{
						// Check that the word stands on its own and is not part of a longer word
						if  (   i == 0 ||
							    richTextBox1.Text[i - 1] == ' ' ||
							    richTextBox1.Text[i - 1] == ',' ||
								richTextBox1.Text[i - 1] == '.' ||
								richTextBox1.Text[i - 1] == '!' ||
								richTextBox1.Text[i - 1] == '?' ||									
								richTextBox1.Text[i - 1] == '\'' ||
								richTextBox1.Text[i - 1] == '-'	
							)
						{
							m_KeyWordLocations.Add(new KeyWordLocations(i, ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).Length, (string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]));

							richTextBox1.SelectionStart = i;
							richTextBox1.SelectionLength = ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).Length;
							richTextBox1.SelectionColor = Color.Blue;
						}
					}
					// The next search starts past the current match, so overlapping matches of the
					// same keyword are not found. Example: keyword of length 5 at 12, next search
					// from 17.
					i = sText.ToUpper().IndexOf(((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).ToUpper(), i + ((string)qaRecord[(int)NPC_INFO.QARec.KEYWORD]).ToUpper().Length);
				}
			}
		}

		/// <summary>
		/// Determines state of an npc
		/// </summary>
		/// <returns></returns>
		private bool DetermineNPCState()
		{
			// DEFAULT STATE is assumed if this bool's value never changes
			bQuestAccomplished = false;

			// if for each related quest, if the player has accomplished
			// any of them, then it's considered that the npc is in the 'quest xxx completed' state
			foreach(int qnum in m_npc.m_QuestInfluenced)
			{
				// For each quest alredy completed in the player's save
				foreach(Quest q in ((PartyOfCharacters)Globals.g_CharacterParty[0]).m_QuestsCompleted)
				{
					// Any one matching completed quest is enough. The loops keep going after a
					// match, which changes nothing.
					if (q.m_QuestNumber == qnum)
						bQuestAccomplished = true;
				}
			}

			if (bQuestAccomplished)
				return true;

			return false;
		}

		/// <summary>
		/// Handle UI events...
		/// </summary>
		private void buttonGoodBye_Click(object sender, System.EventArgs e)
		{
			// m_ReturnCode is set to 1 only for 'N' characters whose dialog reached a last
			// response.
			if (m_npc.m_CharID == 'N' && m_bCeaseDialog)
			{
				// set exit code for dialog's (GoodBye button's) dismissal
				// to indicate (if called from SolraTec.cs) we need to
				// put the corresponding buildings on the turnstyles/enteries
				// .. check the call c=MessageBox... _ShowModal == false, then do stuff
				m_ReturnCode = 1;
			}

			// Hide this dialog - return processing back to parent dialog
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Shared by all three radio buttons; it tells them apart by their Text, so renaming a
		/// button's label breaks this.
		/// </summary>
		private void radioButtonDescription_CheckedChanged(object sender, System.EventArgs e)
		{
			// Reset the search box
			textBoxAskKeyWord.Text = m_defaultText;

			// This gets called twice per check (one for when it becomes
			// unchecks, and another for when it becomes checked, we only want
			// to act once and only when it becomes checked (or ON)
			RadioButton radioButton = (RadioButton) sender;
			// CheckedChanged fires for the button that loses the check and the one that gains it;
			// only the gaining one acts.
			if (radioButton.Checked)
			{
				if (radioButton.Text.Equals("Description"))
				{
					DisplayText("Description");
				}
				else if (radioButton.Text.Equals("Ask Name"))
				{
					DisplayText("Name");
				}
				else if (radioButton.Text.Equals("Ask Job"))
				{
					DisplayText("Job");
				}
			}
		}

		private void textBoxAskKeyWord_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Search for key word on enter key press
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				DisplayText("KeyWord");
			}
		}

		/// <summary>
		/// Clears the box on every focus, so typed text is lost when the box is left and entered
		/// again.
		/// </summary>
		private void textBoxAskKeyWord_Enter(object sender, System.EventArgs e)
		{
			// Clear the Ask A Keyword box
			textBoxAskKeyWord.Text = "";
		}

		private void buttonAsk_Click(object sender, System.EventArgs e)
		{
			// Search for key word
			DisplayText("KeyWord");
		}

		/// <summary>
		/// MouseDown also shows the text again when the button is already checked, where
		/// CheckedChanged does not fire.
		/// </summary>
		private void radioButtonAskName_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DisplayText("Name");
		}

		private void radioButtonDescription_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DisplayText("Description");
		}

		private void radioButtonAskJob_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			DisplayText("Job");
		}

		private void NPCInteraction_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// Exit the dialog
				DialogResult = DialogResult.OK;
			}
		}

		private void richTextBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bool selectKeyWord = false;
			RichTextBox rtb = (RichTextBox) sender;
			int selStart = rtb.SelectionStart;

			foreach(KeyWordLocations kw in m_KeyWordLocations)
			{
				// The end bound is inclusive, so a click just after a keyword also selects it. If
				// the text was clicked where keywords overlap, the last match wins.
				if (selStart >= kw.m_start && selStart <= (kw.m_start + kw.m_length))
				{
					textBoxAskKeyWord.Text = kw.m_keyword;
					selectKeyWord = true;
				}
			}

			if (!selectKeyWord)
				textBoxAskKeyWord.Text = m_defaultText;
		}
	}
}
