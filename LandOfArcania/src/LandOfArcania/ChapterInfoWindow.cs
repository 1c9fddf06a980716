/*
 * Shows one chapter of the story as a fixed-size dialog that pages through ChapterPage entries
 * from Globals.g_Chapter, putting each page's text in the label and its image on the panel. The
 * constructor starts background music, counts the pages and renders page 0, and UpdateUI then sets
 * Back, Next and Finish from the current page index. After opening and after each Next, Next stays
 * disabled until a 2-second timer tick calls UpdateUI. Closing clears
 * Globals.AreYouInChapterWindow and can end the whole process.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.AudioVideoPlayback;

namespace LandOfArcania
{
	/// <summary>
	/// Summary description for ChapterInfoWindow.
	/// </summary>
	public class ChapterInfoWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonFinish;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonBack;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Label labelChapterText;
		private System.Windows.Forms.Panel panelChapterPanel;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// When true, both Finish and closing the window end the process with exit code 0.
		/// </summary>
		private bool ExitGame;
		private WorldMap worldMap;
		/// <summary>
		/// Assigned only when no WorldMap is given, so the Closing handler has something of its own
		/// to stop.
		/// </summary>
		private Audio m_Audio;

		private System.Windows.Forms.Timer m_Timer;
		private int m_ChapterNumber;
		/// <summary>
		/// Zero-based index into the current chapter's page list.
		/// </summary>
		private int m_PageNumber;
		private int m_NumberOfPages;

		public ChapterInfoWindow ( int ChapterNumber, WorldMap worldMap, bool ExitGame )
		{
			this.ExitGame = ExitGame;
			// Cleared again in ChapterInfoWindow_Closing.
			Globals.AreYouInChapterWindow = true;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
				
			this.worldMap = worldMap;
			
			// Without a WorldMap the music plays through this window's own Audio object and the
			// window appears in the taskbar.
			if ( worldMap == null )
			{
				m_Audio = SoundEffects.PlayMidiFile ( m_Audio, WorldMap.SndDevice,"Sound/Music/Music1/I'll Be Bach.mp3" );
				this.ShowInTaskbar = true;
			}
			else
			{
				this.worldMap.m_SoundEffects.PlayMidiFile ( "Sound/Music/Music1/I'll Be Bach.mp3" );
				this.ShowInTaskbar = false;
			}

			this.Closing +=new CancelEventHandler(ChapterInfoWindow_Closing);
			m_ChapterNumber=ChapterNumber;
			m_PageNumber = 0;
			// Globals.g_Chapter holds one ArrayList of ChapterPage per chapter number. The chapter
			// needs at least one page, because UpdateUI reads page 0 straight away and indexing an
			// empty list throws.
			m_NumberOfPages = ((ArrayList)Globals.g_Chapter[m_ChapterNumber]).Count;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Text = "SolraTec";
			UpdateUI();

			m_Timer = new System.Windows.Forms.Timer();
			m_Timer.Interval = 2000;
			m_Timer.Tick += new System.EventHandler(this.m_Timer_Tick);		
			
			
			// UpdateUI may just have enabled Next on a multi-page chapter, so this holds Next off
			// until the first timer tick.
			buttonNext.Enabled = false;
			buttonNext.BackgroundImage = Image.FromFile(@"Bitmaps/m_NextButton_Disabled.bmp",true);	
			
			m_Timer.Start();	
		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Logs before disposing, so the log records every teardown of the window.
			InitializeGame.Log("ChapterWindow Closing...");
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChapterInfoWindow));
			this.panelChapterPanel = new System.Windows.Forms.Panel();
			this.buttonFinish = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonBack = new System.Windows.Forms.Button();
			this.labelChapterText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// panelChapterPanel
			// 
			this.panelChapterPanel.BackColor = System.Drawing.SystemColors.Desktop;
			this.panelChapterPanel.Location = new System.Drawing.Point(96, 8);
			this.panelChapterPanel.Name = "panelChapterPanel";
			this.panelChapterPanel.Size = new System.Drawing.Size(300, 200);
			this.panelChapterPanel.TabIndex = 0;
			// 
			// buttonFinish
			// 
			this.buttonFinish.Location = new System.Drawing.Point(384, 400);
			this.buttonFinish.Name = "buttonFinish";
			this.buttonFinish.Size = new System.Drawing.Size(80, 24);
			this.buttonFinish.TabIndex = 2;
			this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(248, 400);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(56, 24);
			this.buttonNext.TabIndex = 3;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonBack
			// 
			this.buttonBack.Location = new System.Drawing.Point(192, 400);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(56, 24);
			this.buttonBack.TabIndex = 4;
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// labelChapterText
			// 
			this.labelChapterText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelChapterText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelChapterText.Location = new System.Drawing.Point(24, 216);
			this.labelChapterText.Name = "labelChapterText";
			this.labelChapterText.Size = new System.Drawing.Size(440, 176);
			this.labelChapterText.TabIndex = 5;
			this.labelChapterText.Text = "Text From XML";
			this.labelChapterText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ChapterInfoWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(492, 466);
			this.Controls.Add(this.labelChapterText);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonFinish);
			this.Controls.Add(this.panelChapterPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(500, 500);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(500, 500);
			this.Name = "ChapterInfoWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ChapterDana";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Example for 3 pages: page 0 gives Back off, Finish off and Next on; page 1 gives Back
		/// and Next on with Finish off; page 2 gives Back and Finish on with Next off. A one-page
		/// chapter enables only Finish.
		/// </summary>
		private void UpdateUI()
		{
			// set state of these guys		
			if ( m_NumberOfPages == 1 )
			{
				buttonBack.Enabled = false;
				buttonBack.BackgroundImage = Image.FromFile(@"Bitmaps/m_BackButton_Disabled.bmp",true);					
				buttonFinish.Enabled = true;
				buttonFinish.BackgroundImage = Image.FromFile(@"Bitmaps/m_finish.bmp",true);
				buttonNext.Enabled = false;				
				buttonNext.BackgroundImage = Image.FromFile(@"Bitmaps/m_NextButton_Disabled.bmp",true);	                                                
				
			}
			else
			{
				// you are on the first page
				if ( m_PageNumber == 0 )			
				{		
					buttonBack.Enabled = false;				
					buttonBack.BackgroundImage = Image.FromFile(@"Bitmaps/m_BackButton_Disabled.bmp",true);					
					buttonFinish.Enabled = false;
					buttonFinish.BackgroundImage = Image.FromFile(@"Bitmaps/m_finish_disabled.bmp",true);
					buttonNext.Enabled = true;				
					buttonNext.BackgroundImage = Image.FromFile(@"Bitmaps/m_NextButton.bmp",true);	
				}
				else
				{
					if ( m_PageNumber == m_NumberOfPages-1 )
					{
						buttonBack.Enabled = true;				
						buttonBack.BackgroundImage = Image.FromFile(@"Bitmaps/m_BackButton.bmp",true);					
						buttonFinish.Enabled = true;
						buttonFinish.BackgroundImage = Image.FromFile(@"Bitmaps/m_finish.bmp",true);
						buttonNext.Enabled = false;				
						buttonNext.BackgroundImage = Image.FromFile(@"Bitmaps/m_NextButton_Disabled.bmp",true);
					}
					else
					{
						buttonBack.Enabled = true;				
						buttonBack.BackgroundImage = Image.FromFile(@"Bitmaps/m_BackButton.bmp",true);					
						buttonFinish.Enabled = false;
						buttonFinish.BackgroundImage = Image.FromFile(@"Bitmaps/m_finish_disabled.bmp",true);
						buttonNext.Enabled = true;				
						buttonNext.BackgroundImage = Image.FromFile(@"Bitmaps/m_NextButton.bmp",true);	
					}
			
				}
			}
		
					
			// replace the text
			labelChapterText.Text =((ChapterPage)((ArrayList)Globals.g_Chapter[m_ChapterNumber])[m_PageNumber]).m_PageText;
			panelChapterPanel.BackgroundImage=((ChapterPage)((ArrayList)Globals.g_Chapter[m_ChapterNumber])[m_PageNumber]).m_PageImage;
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			// Shows the new page directly instead of through UpdateUI. Back and Finish keep their
			// earlier state, and Next stays disabled until the restarted timer ticks.
			m_PageNumber++;
			buttonNext.Enabled = false;
			buttonNext.BackgroundImage = Image.FromFile(@"Bitmaps/m_NextButton_Disabled.bmp",true);	
			labelChapterText.Text =((ChapterPage)((ArrayList)Globals.g_Chapter[m_ChapterNumber])[m_PageNumber]).m_PageText;
			panelChapterPanel.BackgroundImage=((ChapterPage)((ArrayList)Globals.g_Chapter[m_ChapterNumber])[m_PageNumber]).m_PageImage;
			m_Timer.Start();
		}

		private void buttonBack_Click(object sender, System.EventArgs e)
		{
			// UpdateUI enables Back only above page 0, and going back refreshes the buttons at
			// once with no timer delay.
			m_PageNumber--;
			UpdateUI();
		}

		private void buttonFinish_Click(object sender, System.EventArgs e)
		{
			// When ExitGame is set, the process ends as the window closes.
			this.Close();
			if ( ExitGame )
			{
				Environment.Exit(0);
			}
		}

			
		/// <summary>
		/// The timer is one-shot: it stops after its first tick and is restarted by
		/// buttonNext_Click.
		/// </summary>
		private void m_Timer_Tick(object sender, System.EventArgs e)
		{
			UpdateUI();			
			m_Timer.Stop();
		}

		/// <summary>
		/// Ends the page timer, and stops and releases only audio this window started itself;
		/// music played through worldMap.m_SoundEffects is left playing.
		/// </summary>
		private void ChapterInfoWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Globals.AreYouInChapterWindow = false;
			m_Timer.Dispose();
			// m_Audio is null whenever a WorldMap supplied the music.
			if ( m_Audio != null )
			{
				m_Audio.Stop();
				m_Audio.Dispose();
			}
			
			if ( ExitGame )
			{
				Environment.Exit(0);
			}
		}
	}
}
