/*
 * Presents eight companions loaded from an embedded XML resource and lets the user pick exactly
 * three to join the party. The constructor fills two slot-indexed arrays from the XML, builds the
 * controls, shows slot 0 and cuts each portrait from a shared sheet. A click on any portrait,
 * label or checkbox shows that companion's details, while a mouse press on a portrait or label
 * toggles the matching checkbox. Each CheckedChanged updates a shared count, and the unchecked
 * boxes are disabled when it reaches three. Finish copies the picks into the global party, sets
 * their start values and closes with OK; any other close asks first and may end the process.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.IO;


namespace LandOfArcania
{
	/// <summary>
	/// Summary description for PartyCharacterSelection.
	/// </summary>
	public class PartyCharacterSelection : System.Windows.Forms.Form
	{
		/// <summary>
		/// Number of currently checked boxes. Only MaintainCheckBoxStates changes it, once per
		/// CheckedChanged, so it matches the boxes only while every toggle goes through that event.
		/// </summary>
		private int				m_NumberOfChecks;
		/// <summary>
		/// Set just before the dialog closes through Finish, so the Closing handler can tell a
		/// finished selection from any other close.
		/// </summary>
		private	bool			bFinishButtonClicked = false;
		/// <summary>
		/// Slot order is fixed: 0 Lysander, 1 Urso, 2 Alit, 3 Zeke, 4 Saskia, 5 Madoc, 6 Hazma, 7
		/// Gareth. The Companion elements in the XML, the portrait setup, pictureBox_Click and
		/// buttonFinish_Click all rely on this order.
		/// </summary>
		private Character[]		m_CharacterArray = new Character[8];
		/// <summary>
		/// Holds each companion's description at the same slot index as m_CharacterArray, because
		/// descriptions are kept outside the Character objects. LoadAllCompanionsFromXML fills it,
		/// and it is read whenever the detail panel is refreshed.
		/// </summary>
		private string[]		m_CharacterDescription = new string[8];
		/// <summary>
		/// Each companion has one portrait, one checkbox and one label. All three control names
		/// contain the companion's name, which pictureBox_Click searches for to find the slot.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBoxLysander;
		private System.Windows.Forms.PictureBox pictureBoxSaskia;
		private System.Windows.Forms.PictureBox pictureBoxMadoc;
		private System.Windows.Forms.PictureBox pictureBoxZeke;
		private System.Windows.Forms.PictureBox pictureBoxHazma;
		private System.Windows.Forms.PictureBox pictureBoxGareth;
		private System.Windows.Forms.CheckBox checkBoxLysander;
		private System.Windows.Forms.CheckBox checkBoxMadoc;
		private System.Windows.Forms.CheckBox checkBoxSaskia;
		private System.Windows.Forms.CheckBox checkBoxZeke;
		private System.Windows.Forms.CheckBox checkBoxGareth;
		private System.Windows.Forms.CheckBox checkBoxHazma;
		private System.Windows.Forms.Label	labelLysander;
		private System.Windows.Forms.Label	labelHazma;
		private System.Windows.Forms.Label	labelZeke;
		private System.Windows.Forms.Label	labelSaskia;
		private System.Windows.Forms.Label	labelGareth;
		private System.Windows.Forms.Label	labelMadoc;
		private System.Windows.Forms.Button buttonFinish;
		/// <summary>
		/// The ...Title boxes, textBoxHitPoints and textBoxMagicPoints hold fixed captions.
		/// textBoxCharacterName, textBoxStr, textBoxDex, textBoxEnd, textBoxIntel,
		/// textBoxMaxHitPoints and textBoxMaxMagicPoints are rewritten with the values of whichever
		/// companion was last shown.
		/// </summary>
		private System.Windows.Forms.TextBox	textBoxNameTitle;
		private System.Windows.Forms.TextBox	textBoxMagicPoints;
		private System.Windows.Forms.TextBox	textBoxHitPoints;
		private System.Windows.Forms.TextBox	textBoxEnd;
		private System.Windows.Forms.TextBox	textBoxIntel;
		private System.Windows.Forms.TextBox	textBoxDex;
		private System.Windows.Forms.TextBox	textBoxStr;
		private System.Windows.Forms.TextBox	textBoxEndTitle;
		private System.Windows.Forms.TextBox	textBoxIntelTitle;
		private System.Windows.Forms.TextBox	textBoxDexTitle;
		private System.Windows.Forms.TextBox	textBoxStrTitle;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox	textBoxMaxMagicPoints;
		private System.Windows.Forms.TextBox	textBoxMaxHitPoints;
		private System.Windows.Forms.TextBox	textBoxCharacterName;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label labelUrso;
		private System.Windows.Forms.Label labelAlit;
		private System.Windows.Forms.CheckBox checkBoxAlit;
		private System.Windows.Forms.CheckBox checkBoxUrso;
		/// <summary>
		/// Sits inside groupBox2 and receives the whole description string from
		/// m_CharacterDescription within a fixed 232 by 112 area.
		/// </summary>
		private System.Windows.Forms.Label	labelDescription;
		private System.Windows.Forms.PictureBox pictureBoxUrso;
		private System.Windows.Forms.PictureBox pictureBoxAlit;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PartyCharacterSelection()
		{
			// The Closing handler is attached in the constructor rather than in
			// InitializeComponent, so it is active for every close from the moment the form
			// exists.
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PartyCharacterSelection_Closing);
			//
			// Required for Windows Form Designer support
			//
			m_NumberOfChecks = 0;
			// The arrays are filled first, and the controls are created by InitializeComponent.
			// The lines below use both, so both calls must come before them.
			LoadAllCompanionsFromXML();
			InitializeComponent();
			
			// Slot 0 is shown before any click, so the detail panel starts with real values
			// instead of the placeholder texts set in InitializeComponent, such as "Name", "Str"
			// and "label1".
			textBoxCharacterName.Text		= m_CharacterArray[0].p_Name;
			// Stored stats are shown one higher: a stored strength of 4 displays as 5.
			// pictureBox_Click uses the same offset.
			textBoxStr.Text					= (m_CharacterArray[0].p_Strength+1).ToString();
			textBoxDex.Text					= (m_CharacterArray[0].p_Dexterity +1).ToString();
			textBoxEnd.Text					= (m_CharacterArray[0].p_Endurance + 1).ToString();
			textBoxIntel.Text				= (m_CharacterArray[0].p_Intelligence + 1).ToString();
			// Maximum hit and magic points are not read from the XML by this form. They show
			// whatever the Character object returns, and they are shown without the +1 offset used
			// for the four stats.
			textBoxMaxHitPoints.Text		= m_CharacterArray[0].p_MaxHitPoints.ToString();
			textBoxMaxMagicPoints.Text		= m_CharacterArray[0].p_MaxMagicPoints.ToString();
			labelDescription.Text			= m_CharacterDescription[0].ToString();

			// So no one can resize a dialog box that should not be resized.
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;

			Rectangle characterRect;
			// One pixel format, taken from GlobalBitmaps, is used for all eight cuts so the
			// portraits match each other.
			System.Drawing.Imaging.PixelFormat forFormat = GlobalBitmaps.g_pf;
			// Each portrait is a 66x66 cut from the shared portrait sheet at the companion's
			// stored location. Bitmap.Clone throws if the rectangle falls outside the sheet.
			characterRect = new Rectangle(m_CharacterArray[0].p_CharacterPortraitLocationX, 
				m_CharacterArray[0].p_CharacterPortraitLocationY, 
				66, 66);
			// Clone returns a new Bitmap, so each picture box holds its own image and the shared
			// sheet is left unchanged.
			this.pictureBoxLysander.Image = GlobalBitmaps.CHARACTER_PORTRAITS.Clone(characterRect, forFormat);

			// Slots 1 to 7 repeat the same cut, and each result must go to the picture box of that
			// slot's companion. Urso is slot 1, so his box receives the cut for
			// m_CharacterArray[1].
			characterRect = new Rectangle(m_CharacterArray[1].p_CharacterPortraitLocationX, 
				m_CharacterArray[1].p_CharacterPortraitLocationY, 
				66, 66);
			this.pictureBoxUrso.Image = GlobalBitmaps.CHARACTER_PORTRAITS.Clone(characterRect, forFormat);

			characterRect = new Rectangle(m_CharacterArray[2].p_CharacterPortraitLocationX, 
				m_CharacterArray[2].p_CharacterPortraitLocationY, 
				66, 66);
			this.pictureBoxAlit.Image = GlobalBitmaps.CHARACTER_PORTRAITS.Clone(characterRect, forFormat);

			characterRect = new Rectangle(m_CharacterArray[3].p_CharacterPortraitLocationX, 
				m_CharacterArray[3].p_CharacterPortraitLocationY, 
				66, 66);
			this.pictureBoxZeke.Image = GlobalBitmaps.CHARACTER_PORTRAITS.Clone(characterRect, forFormat);

			characterRect = new Rectangle(m_CharacterArray[4].p_CharacterPortraitLocationX, 
				m_CharacterArray[4].p_CharacterPortraitLocationY, 
				66, 66);
			this.pictureBoxSaskia.Image = GlobalBitmaps.CHARACTER_PORTRAITS.Clone(characterRect, forFormat);

			characterRect = new Rectangle(m_CharacterArray[5].p_CharacterPortraitLocationX, 
				m_CharacterArray[5].p_CharacterPortraitLocationY, 
				66, 66);
			this.pictureBoxMadoc.Image = GlobalBitmaps.CHARACTER_PORTRAITS.Clone(characterRect, forFormat);

			characterRect = new Rectangle(m_CharacterArray[6].p_CharacterPortraitLocationX, 
				m_CharacterArray[6].p_CharacterPortraitLocationY, 
				66, 66);
			this.pictureBoxHazma.Image = GlobalBitmaps.CHARACTER_PORTRAITS.Clone(characterRect, forFormat);

			characterRect = new Rectangle(m_CharacterArray[7].p_CharacterPortraitLocationX, 
				m_CharacterArray[7].p_CharacterPortraitLocationY, 
				66, 66);
			this.pictureBoxGareth.Image = GlobalBitmaps.CHARACTER_PORTRAITS.Clone(characterRect, forFormat);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only for an explicit Dispose call, so the managed components are
			// released only then, while the base class runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PartyCharacterSelection));
			this.pictureBoxLysander = new System.Windows.Forms.PictureBox();
			this.pictureBoxSaskia = new System.Windows.Forms.PictureBox();
			this.pictureBoxUrso = new System.Windows.Forms.PictureBox();
			this.pictureBoxMadoc = new System.Windows.Forms.PictureBox();
			this.pictureBoxZeke = new System.Windows.Forms.PictureBox();
			this.pictureBoxAlit = new System.Windows.Forms.PictureBox();
			this.pictureBoxHazma = new System.Windows.Forms.PictureBox();
			this.pictureBoxGareth = new System.Windows.Forms.PictureBox();
			this.checkBoxLysander = new System.Windows.Forms.CheckBox();
			this.checkBoxAlit = new System.Windows.Forms.CheckBox();
			this.checkBoxMadoc = new System.Windows.Forms.CheckBox();
			this.checkBoxUrso = new System.Windows.Forms.CheckBox();
			this.checkBoxSaskia = new System.Windows.Forms.CheckBox();
			this.checkBoxZeke = new System.Windows.Forms.CheckBox();
			this.checkBoxGareth = new System.Windows.Forms.CheckBox();
			this.checkBoxHazma = new System.Windows.Forms.CheckBox();
			this.labelLysander = new System.Windows.Forms.Label();
			this.labelUrso = new System.Windows.Forms.Label();
			this.labelAlit = new System.Windows.Forms.Label();
			this.labelHazma = new System.Windows.Forms.Label();
			this.labelZeke = new System.Windows.Forms.Label();
			this.labelSaskia = new System.Windows.Forms.Label();
			this.labelGareth = new System.Windows.Forms.Label();
			this.labelMadoc = new System.Windows.Forms.Label();
			this.buttonFinish = new System.Windows.Forms.Button();
			this.textBoxNameTitle = new System.Windows.Forms.TextBox();
			this.textBoxMagicPoints = new System.Windows.Forms.TextBox();
			this.textBoxHitPoints = new System.Windows.Forms.TextBox();
			this.textBoxEnd = new System.Windows.Forms.TextBox();
			this.textBoxIntel = new System.Windows.Forms.TextBox();
			this.textBoxDex = new System.Windows.Forms.TextBox();
			this.textBoxStr = new System.Windows.Forms.TextBox();
			this.textBoxEndTitle = new System.Windows.Forms.TextBox();
			this.textBoxIntelTitle = new System.Windows.Forms.TextBox();
			this.textBoxDexTitle = new System.Windows.Forms.TextBox();
			this.textBoxStrTitle = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBoxCharacterName = new System.Windows.Forms.TextBox();
			this.textBoxMaxMagicPoints = new System.Windows.Forms.TextBox();
			this.textBoxMaxHitPoints = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBoxLysander
			// 
			this.pictureBoxLysander.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxLysander.Location = new System.Drawing.Point(8, 8);
			this.pictureBoxLysander.Name = "pictureBoxLysander";
			this.pictureBoxLysander.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxLysander.TabIndex = 19;
			this.pictureBoxLysander.TabStop = false;
			this.pictureBoxLysander.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxLysander.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxLysander_MouseDown);
			// 
			// pictureBoxSaskia
			// 
			this.pictureBoxSaskia.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxSaskia.Location = new System.Drawing.Point(8, 104);
			this.pictureBoxSaskia.Name = "pictureBoxSaskia";
			this.pictureBoxSaskia.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxSaskia.TabIndex = 20;
			this.pictureBoxSaskia.TabStop = false;
			this.pictureBoxSaskia.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxSaskia.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSaskia_MouseDown);
			// 
			// pictureBoxUrso
			// 
			this.pictureBoxUrso.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxUrso.Location = new System.Drawing.Point(120, 8);
			this.pictureBoxUrso.Name = "pictureBoxUrso";
			this.pictureBoxUrso.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxUrso.TabIndex = 21;
			this.pictureBoxUrso.TabStop = false;
			this.pictureBoxUrso.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxUrso.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxUrso_MouseDown);
			// 
			// pictureBoxMadoc
			// 
			this.pictureBoxMadoc.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxMadoc.Location = new System.Drawing.Point(120, 104);
			this.pictureBoxMadoc.Name = "pictureBoxMadoc";
			this.pictureBoxMadoc.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxMadoc.TabIndex = 22;
			this.pictureBoxMadoc.TabStop = false;
			this.pictureBoxMadoc.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxMadoc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMadoc_MouseDown);
			// 
			// pictureBoxZeke
			// 
			this.pictureBoxZeke.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxZeke.Location = new System.Drawing.Point(344, 8);
			this.pictureBoxZeke.Name = "pictureBoxZeke";
			this.pictureBoxZeke.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxZeke.TabIndex = 23;
			this.pictureBoxZeke.TabStop = false;
			this.pictureBoxZeke.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxZeke.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxZeke_MouseDown);
			// 
			// pictureBoxAlit
			// 
			this.pictureBoxAlit.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxAlit.Location = new System.Drawing.Point(232, 8);
			this.pictureBoxAlit.Name = "pictureBoxAlit";
			this.pictureBoxAlit.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxAlit.TabIndex = 24;
			this.pictureBoxAlit.TabStop = false;
			this.pictureBoxAlit.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxAlit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxAlit_MouseDown);
			// 
			// pictureBoxHazma
			// 
			this.pictureBoxHazma.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxHazma.Location = new System.Drawing.Point(232, 104);
			this.pictureBoxHazma.Name = "pictureBoxHazma";
			this.pictureBoxHazma.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxHazma.TabIndex = 25;
			this.pictureBoxHazma.TabStop = false;
			this.pictureBoxHazma.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxHazma.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxHazma_MouseDown);
			// 
			// pictureBoxGareth
			// 
			this.pictureBoxGareth.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxGareth.Location = new System.Drawing.Point(344, 104);
			this.pictureBoxGareth.Name = "pictureBoxGareth";
			this.pictureBoxGareth.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxGareth.TabIndex = 26;
			this.pictureBoxGareth.TabStop = false;
			this.pictureBoxGareth.Click += new System.EventHandler(this.pictureBox_Click);
			this.pictureBoxGareth.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxGareth_MouseDown);
			// 
			// checkBoxLysander
			// 
			this.checkBoxLysander.Location = new System.Drawing.Point(8, 80);
			this.checkBoxLysander.Name = "checkBoxLysander";
			this.checkBoxLysander.Size = new System.Drawing.Size(16, 16);
			this.checkBoxLysander.TabIndex = 27;
			this.checkBoxLysander.Click += new System.EventHandler(this.pictureBox_Click);
			this.checkBoxLysander.CheckedChanged += new System.EventHandler(this.checkBoxLysander_CheckedChanged);
			// 
			// checkBoxAlit
			// 
			this.checkBoxAlit.Location = new System.Drawing.Point(232, 80);
			this.checkBoxAlit.Name = "checkBoxAlit";
			this.checkBoxAlit.Size = new System.Drawing.Size(16, 16);
			this.checkBoxAlit.TabIndex = 28;
			this.checkBoxAlit.Click += new System.EventHandler(this.pictureBox_Click);
			this.checkBoxAlit.CheckedChanged += new System.EventHandler(this.checkBoxGina_CheckedChanged);
			// 
			// checkBoxMadoc
			// 
			this.checkBoxMadoc.Location = new System.Drawing.Point(120, 176);
			this.checkBoxMadoc.Name = "checkBoxMadoc";
			this.checkBoxMadoc.Size = new System.Drawing.Size(16, 16);
			this.checkBoxMadoc.TabIndex = 29;
			this.checkBoxMadoc.Click += new System.EventHandler(this.pictureBox_Click);
			this.checkBoxMadoc.CheckedChanged += new System.EventHandler(this.checkBoxMadoc_CheckedChanged);
			// 
			// checkBoxUrso
			// 
			this.checkBoxUrso.Location = new System.Drawing.Point(120, 80);
			this.checkBoxUrso.Name = "checkBoxUrso";
			this.checkBoxUrso.Size = new System.Drawing.Size(16, 16);
			this.checkBoxUrso.TabIndex = 30;
			this.checkBoxUrso.Click += new System.EventHandler(this.pictureBox_Click);
			this.checkBoxUrso.CheckedChanged += new System.EventHandler(this.checkBoxBear_CheckedChanged);
			// 
			// checkBoxSaskia
			// 
			this.checkBoxSaskia.Location = new System.Drawing.Point(8, 176);
			this.checkBoxSaskia.Name = "checkBoxSaskia";
			this.checkBoxSaskia.Size = new System.Drawing.Size(16, 16);
			this.checkBoxSaskia.TabIndex = 31;
			this.checkBoxSaskia.Click += new System.EventHandler(this.pictureBox_Click);
			this.checkBoxSaskia.CheckedChanged += new System.EventHandler(this.checkBoxSaskia_CheckedChanged);
			// 
			// checkBoxZeke
			// 
			this.checkBoxZeke.Location = new System.Drawing.Point(344, 80);
			this.checkBoxZeke.Name = "checkBoxZeke";
			this.checkBoxZeke.Size = new System.Drawing.Size(16, 16);
			this.checkBoxZeke.TabIndex = 32;
			this.checkBoxZeke.Click += new System.EventHandler(this.pictureBox_Click);
			this.checkBoxZeke.CheckedChanged += new System.EventHandler(this.checkBoxZeke_CheckedChanged);
			// 
			// checkBoxGareth
			// 
			this.checkBoxGareth.Location = new System.Drawing.Point(344, 176);
			this.checkBoxGareth.Name = "checkBoxGareth";
			this.checkBoxGareth.Size = new System.Drawing.Size(16, 16);
			this.checkBoxGareth.TabIndex = 33;
			this.checkBoxGareth.Click += new System.EventHandler(this.pictureBox_Click);
			this.checkBoxGareth.CheckedChanged += new System.EventHandler(this.checkBoxGareth_CheckedChanged);
			// 
			// checkBoxHazma
			// 
			this.checkBoxHazma.Location = new System.Drawing.Point(232, 178);
			this.checkBoxHazma.Name = "checkBoxHazma";
			this.checkBoxHazma.Size = new System.Drawing.Size(16, 16);
			this.checkBoxHazma.TabIndex = 34;
			this.checkBoxHazma.Click += new System.EventHandler(this.pictureBox_Click);
			this.checkBoxHazma.CheckedChanged += new System.EventHandler(this.checkBoxHazma_CheckedChanged);
			// 
			// labelLysander
			// 
			this.labelLysander.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelLysander.Location = new System.Drawing.Point(24, 80);
			this.labelLysander.Name = "labelLysander";
			this.labelLysander.Size = new System.Drawing.Size(64, 16);
			this.labelLysander.TabIndex = 35;
			this.labelLysander.Text = "Lysander";
			this.labelLysander.Click += new System.EventHandler(this.pictureBox_Click);
			this.labelLysander.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxLysander_MouseDown);
			// 
			// labelUrso
			// 
			this.labelUrso.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelUrso.Location = new System.Drawing.Point(136, 80);
			this.labelUrso.Name = "labelUrso";
			this.labelUrso.Size = new System.Drawing.Size(64, 16);
			this.labelUrso.TabIndex = 36;
			this.labelUrso.Text = "Urso";
			this.labelUrso.Click += new System.EventHandler(this.pictureBox_Click);
			this.labelUrso.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxUrso_MouseDown);
			// 
			// labelAlit
			// 
			this.labelAlit.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelAlit.Location = new System.Drawing.Point(248, 80);
			this.labelAlit.Name = "labelAlit";
			this.labelAlit.Size = new System.Drawing.Size(64, 16);
			this.labelAlit.TabIndex = 37;
			this.labelAlit.Text = "Alit";
			this.labelAlit.Click += new System.EventHandler(this.pictureBox_Click);
			this.labelAlit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxAlit_MouseDown);
			// 
			// labelHazma
			// 
			this.labelHazma.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelHazma.Location = new System.Drawing.Point(248, 176);
			this.labelHazma.Name = "labelHazma";
			this.labelHazma.Size = new System.Drawing.Size(64, 16);
			this.labelHazma.TabIndex = 38;
			this.labelHazma.Text = "Hazma";
			this.labelHazma.Click += new System.EventHandler(this.pictureBox_Click);
			this.labelHazma.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxHazma_MouseDown);
			// 
			// labelZeke
			// 
			this.labelZeke.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelZeke.Location = new System.Drawing.Point(360, 80);
			this.labelZeke.Name = "labelZeke";
			this.labelZeke.Size = new System.Drawing.Size(64, 16);
			this.labelZeke.TabIndex = 39;
			this.labelZeke.Text = "Zeke";
			this.labelZeke.Click += new System.EventHandler(this.pictureBox_Click);
			this.labelZeke.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxZeke_MouseDown);
			// 
			// labelSaskia
			// 
			this.labelSaskia.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSaskia.Location = new System.Drawing.Point(24, 176);
			this.labelSaskia.Name = "labelSaskia";
			this.labelSaskia.Size = new System.Drawing.Size(64, 16);
			this.labelSaskia.TabIndex = 40;
			this.labelSaskia.Text = "Saskia";
			this.labelSaskia.Click += new System.EventHandler(this.pictureBox_Click);
			this.labelSaskia.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSaskia_MouseDown);
			// 
			// labelGareth
			// 
			this.labelGareth.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelGareth.Location = new System.Drawing.Point(360, 176);
			this.labelGareth.Name = "labelGareth";
			this.labelGareth.Size = new System.Drawing.Size(64, 16);
			this.labelGareth.TabIndex = 41;
			this.labelGareth.Text = "Gareth";
			this.labelGareth.Click += new System.EventHandler(this.pictureBox_Click);
			this.labelGareth.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxGareth_MouseDown);
			// 
			// labelMadoc
			// 
			this.labelMadoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMadoc.Location = new System.Drawing.Point(136, 176);
			this.labelMadoc.Name = "labelMadoc";
			this.labelMadoc.Size = new System.Drawing.Size(64, 16);
			this.labelMadoc.TabIndex = 42;
			this.labelMadoc.Text = "Madoc";
			this.labelMadoc.Click += new System.EventHandler(this.pictureBox_Click);
			this.labelMadoc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMadoc_MouseDown);
			// 
			// buttonFinish
			// 
			this.buttonFinish.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonFinish.BackgroundImage")));
			this.buttonFinish.Location = new System.Drawing.Point(344, 344);
			this.buttonFinish.Name = "buttonFinish";
			this.buttonFinish.Size = new System.Drawing.Size(80, 24);
			this.buttonFinish.TabIndex = 43;
			this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
			// 
			// textBoxNameTitle
			// 
			this.textBoxNameTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxNameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxNameTitle.Location = new System.Drawing.Point(24, 216);
			this.textBoxNameTitle.Name = "textBoxNameTitle";
			this.textBoxNameTitle.ReadOnly = true;
			this.textBoxNameTitle.Size = new System.Drawing.Size(48, 16);
			this.textBoxNameTitle.TabIndex = 44;
			this.textBoxNameTitle.TabStop = false;
			this.textBoxNameTitle.Text = "Name:";
			// 
			// textBoxMagicPoints
			// 
			this.textBoxMagicPoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxMagicPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxMagicPoints.Location = new System.Drawing.Point(24, 320);
			this.textBoxMagicPoints.Name = "textBoxMagicPoints";
			this.textBoxMagicPoints.ReadOnly = true;
			this.textBoxMagicPoints.Size = new System.Drawing.Size(88, 16);
			this.textBoxMagicPoints.TabIndex = 78;
			this.textBoxMagicPoints.TabStop = false;
			this.textBoxMagicPoints.Text = "Magic Points:";
			// 
			// textBoxHitPoints
			// 
			this.textBoxHitPoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxHitPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxHitPoints.Location = new System.Drawing.Point(16, 104);
			this.textBoxHitPoints.Name = "textBoxHitPoints";
			this.textBoxHitPoints.ReadOnly = true;
			this.textBoxHitPoints.Size = new System.Drawing.Size(88, 16);
			this.textBoxHitPoints.TabIndex = 77;
			this.textBoxHitPoints.TabStop = false;
			this.textBoxHitPoints.Text = "Hit Points:";
			// 
			// textBoxEnd
			// 
			this.textBoxEnd.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxEnd.Location = new System.Drawing.Point(128, 288);
			this.textBoxEnd.Name = "textBoxEnd";
			this.textBoxEnd.ReadOnly = true;
			this.textBoxEnd.Size = new System.Drawing.Size(24, 16);
			this.textBoxEnd.TabIndex = 76;
			this.textBoxEnd.TabStop = false;
			this.textBoxEnd.Text = "End";
			// 
			// textBoxIntel
			// 
			this.textBoxIntel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxIntel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxIntel.Location = new System.Drawing.Point(128, 272);
			this.textBoxIntel.Name = "textBoxIntel";
			this.textBoxIntel.ReadOnly = true;
			this.textBoxIntel.Size = new System.Drawing.Size(24, 16);
			this.textBoxIntel.TabIndex = 75;
			this.textBoxIntel.TabStop = false;
			this.textBoxIntel.Text = "Intel";
			// 
			// textBoxDex
			// 
			this.textBoxDex.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxDex.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxDex.Location = new System.Drawing.Point(128, 256);
			this.textBoxDex.Name = "textBoxDex";
			this.textBoxDex.ReadOnly = true;
			this.textBoxDex.Size = new System.Drawing.Size(24, 16);
			this.textBoxDex.TabIndex = 74;
			this.textBoxDex.TabStop = false;
			this.textBoxDex.Text = "Dex";
			// 
			// textBoxStr
			// 
			this.textBoxStr.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxStr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxStr.Location = new System.Drawing.Point(128, 240);
			this.textBoxStr.Name = "textBoxStr";
			this.textBoxStr.ReadOnly = true;
			this.textBoxStr.Size = new System.Drawing.Size(24, 16);
			this.textBoxStr.TabIndex = 73;
			this.textBoxStr.TabStop = false;
			this.textBoxStr.Text = "Str";
			// 
			// textBoxEndTitle
			// 
			this.textBoxEndTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxEndTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxEndTitle.Location = new System.Drawing.Point(24, 288);
			this.textBoxEndTitle.Name = "textBoxEndTitle";
			this.textBoxEndTitle.ReadOnly = true;
			this.textBoxEndTitle.Size = new System.Drawing.Size(88, 16);
			this.textBoxEndTitle.TabIndex = 72;
			this.textBoxEndTitle.TabStop = false;
			this.textBoxEndTitle.Text = "Endurance:";
			// 
			// textBoxIntelTitle
			// 
			this.textBoxIntelTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxIntelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxIntelTitle.Location = new System.Drawing.Point(24, 272);
			this.textBoxIntelTitle.Name = "textBoxIntelTitle";
			this.textBoxIntelTitle.ReadOnly = true;
			this.textBoxIntelTitle.Size = new System.Drawing.Size(88, 16);
			this.textBoxIntelTitle.TabIndex = 71;
			this.textBoxIntelTitle.TabStop = false;
			this.textBoxIntelTitle.Text = "Intelligence:";
			// 
			// textBoxDexTitle
			// 
			this.textBoxDexTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxDexTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxDexTitle.Location = new System.Drawing.Point(24, 256);
			this.textBoxDexTitle.Name = "textBoxDexTitle";
			this.textBoxDexTitle.ReadOnly = true;
			this.textBoxDexTitle.Size = new System.Drawing.Size(88, 16);
			this.textBoxDexTitle.TabIndex = 70;
			this.textBoxDexTitle.TabStop = false;
			this.textBoxDexTitle.Text = "Dexterity:";
			// 
			// textBoxStrTitle
			// 
			this.textBoxStrTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxStrTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxStrTitle.Location = new System.Drawing.Point(24, 240);
			this.textBoxStrTitle.Name = "textBoxStrTitle";
			this.textBoxStrTitle.ReadOnly = true;
			this.textBoxStrTitle.Size = new System.Drawing.Size(88, 16);
			this.textBoxStrTitle.TabIndex = 69;
			this.textBoxStrTitle.TabStop = false;
			this.textBoxStrTitle.Text = "Strength:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBoxCharacterName);
			this.groupBox1.Controls.Add(this.textBoxMaxMagicPoints);
			this.groupBox1.Controls.Add(this.textBoxMaxHitPoints);
			this.groupBox1.Controls.Add(this.textBoxHitPoints);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(8, 200);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(168, 144);
			this.groupBox1.TabIndex = 79;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Character Details";
			// 
			// textBoxCharacterName
			// 
			this.textBoxCharacterName.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxCharacterName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxCharacterName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxCharacterName.Location = new System.Drawing.Point(72, 16);
			this.textBoxCharacterName.Name = "textBoxCharacterName";
			this.textBoxCharacterName.ReadOnly = true;
			this.textBoxCharacterName.Size = new System.Drawing.Size(88, 16);
			this.textBoxCharacterName.TabIndex = 82;
			this.textBoxCharacterName.TabStop = false;
			this.textBoxCharacterName.Text = "Name";
			// 
			// textBoxMaxMagicPoints
			// 
			this.textBoxMaxMagicPoints.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxMaxMagicPoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxMaxMagicPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxMaxMagicPoints.ForeColor = System.Drawing.Color.Blue;
			this.textBoxMaxMagicPoints.Location = new System.Drawing.Point(120, 120);
			this.textBoxMaxMagicPoints.Name = "textBoxMaxMagicPoints";
			this.textBoxMaxMagicPoints.ReadOnly = true;
			this.textBoxMaxMagicPoints.Size = new System.Drawing.Size(24, 16);
			this.textBoxMaxMagicPoints.TabIndex = 81;
			this.textBoxMaxMagicPoints.TabStop = false;
			this.textBoxMaxMagicPoints.Text = "MP";
			// 
			// textBoxMaxHitPoints
			// 
			this.textBoxMaxHitPoints.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxMaxHitPoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxMaxHitPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.textBoxMaxHitPoints.ForeColor = System.Drawing.Color.Red;
			this.textBoxMaxHitPoints.Location = new System.Drawing.Point(120, 104);
			this.textBoxMaxHitPoints.Name = "textBoxMaxHitPoints";
			this.textBoxMaxHitPoints.ReadOnly = true;
			this.textBoxMaxHitPoints.Size = new System.Drawing.Size(24, 16);
			this.textBoxMaxHitPoints.TabIndex = 80;
			this.textBoxMaxHitPoints.TabStop = false;
			this.textBoxMaxHitPoints.Text = "HP";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.labelDescription);
			
			this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			
			this.groupBox2.Location = new System.Drawing.Point(176, 200);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(248, 144);
			this.groupBox2.TabIndex = 80;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Description";
			// 
			// labelDescription
			// 
			this.labelDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDescription.Location = new System.Drawing.Point(8, 24);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(232, 112);
			this.labelDescription.TabIndex = 0;
			this.labelDescription.Text = "label1";
			// 
			// PartyCharacterSelection
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(442, 373);
			this.Controls.Add(this.buttonFinish);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.textBoxMagicPoints);
			this.Controls.Add(this.textBoxEnd);
			this.Controls.Add(this.textBoxIntel);
			this.Controls.Add(this.textBoxDex);
			this.Controls.Add(this.textBoxStr);
			this.Controls.Add(this.textBoxEndTitle);
			this.Controls.Add(this.textBoxIntelTitle);
			this.Controls.Add(this.textBoxDexTitle);
			this.Controls.Add(this.textBoxStrTitle);
			this.Controls.Add(this.textBoxNameTitle);
			this.Controls.Add(this.labelMadoc);
			this.Controls.Add(this.labelGareth);
			this.Controls.Add(this.labelSaskia);
			this.Controls.Add(this.labelZeke);
			this.Controls.Add(this.labelHazma);
			this.Controls.Add(this.labelAlit);
			this.Controls.Add(this.labelUrso);
			this.Controls.Add(this.labelLysander);
			this.Controls.Add(this.checkBoxHazma);
			this.Controls.Add(this.checkBoxGareth);
			this.Controls.Add(this.checkBoxZeke);
			this.Controls.Add(this.checkBoxSaskia);
			this.Controls.Add(this.checkBoxUrso);
			this.Controls.Add(this.checkBoxMadoc);
			this.Controls.Add(this.checkBoxAlit);
			this.Controls.Add(this.pictureBoxLysander);
			this.Controls.Add(this.checkBoxLysander);
			this.Controls.Add(this.pictureBoxGareth);
			this.Controls.Add(this.pictureBoxHazma);
			this.Controls.Add(this.pictureBoxAlit);
			this.Controls.Add(this.pictureBoxZeke);
			this.Controls.Add(this.pictureBoxMadoc);
			this.Controls.Add(this.pictureBoxUrso);
			this.Controls.Add(this.pictureBoxSaskia);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			
			this.MaximumSize = new Size(450, 400);
			this.MinimumSize = new Size(450, 400);
			this.Name = "PartyCharacterSelection";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Party Selection";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#region Event Handlers
		/// <summary>
		/// Each checkbox handler forwards to the shared counter logic. The handler names need not
		/// match the box they serve.
		/// </summary>
		private void checkBoxLysander_CheckedChanged(object sender, System.EventArgs e)
		{
			MaintainCheckBoxStates(sender);
		}

		/// <summary>
		/// Serves checkBoxUrso, as wired in InitializeComponent.
		/// </summary>
		private void checkBoxBear_CheckedChanged(object sender, System.EventArgs e)
		{
			MaintainCheckBoxStates(sender);
		}

		/// <summary>
		/// Serves checkBoxAlit, as wired in InitializeComponent.
		/// </summary>
		private void checkBoxGina_CheckedChanged(object sender, System.EventArgs e)
		{
			MaintainCheckBoxStates(sender);
		}

		private void checkBoxZeke_CheckedChanged(object sender, System.EventArgs e)
		{
			MaintainCheckBoxStates(sender);
		}

		private void checkBoxSaskia_CheckedChanged(object sender, System.EventArgs e)
		{
			MaintainCheckBoxStates(sender);
		}

		private void checkBoxMadoc_CheckedChanged(object sender, System.EventArgs e)
		{
			MaintainCheckBoxStates(sender);
		}

		private void checkBoxHazma_CheckedChanged(object sender, System.EventArgs e)
		{
			MaintainCheckBoxStates(sender);
		}

		private void checkBoxGareth_CheckedChanged(object sender, System.EventArgs e)
		{
			MaintainCheckBoxStates(sender);
		}
		/// <summary>
		/// Counts by events rather than by scanning the boxes: the sender's state after the change
		/// decides whether the count goes up or down. For example, checking Lysander, Urso and Alit
		/// moves the count to 1, 2 and 3, and at 3 the other five boxes are disabled. Unchecking
		/// Urso then drops it to 2 and enables all eight again.
		/// </summary>
		private void MaintainCheckBoxStates(object sender)
		{
			Console.WriteLine("I am here.");

			// At the third check, every unchecked box is disabled so a fourth cannot be picked.
			// Unchecking any box re-enables all eight, because the count is then below three.
			if (((CheckBox)sender).CheckState == CheckState.Checked)
			{
				m_NumberOfChecks = m_NumberOfChecks + 1;
				// The test is for exactly three, so the disabling runs only on the step that
				// reaches three. After that, the MouseDown handlers and the disabled boxes stop a
				// fourth check, so the count does not pass three through these paths.
				if (m_NumberOfChecks == 3)
				{
					// A box that is already checked stays enabled, so any of the three picks can
					// still be removed.
					if (!checkBoxUrso.Checked) 
						checkBoxUrso.Enabled = false;
					if (!checkBoxSaskia.Checked)  
						checkBoxSaskia.Enabled = false;
					if (!checkBoxLysander.Checked) 
						checkBoxLysander.Enabled = false;
					if (!checkBoxAlit.Checked)
						checkBoxAlit.Enabled = false;
					if (!checkBoxZeke.Checked) 
						checkBoxZeke.Enabled = false;
					if (!checkBoxMadoc.Checked) 
						checkBoxMadoc.Enabled = false;
					if (!checkBoxHazma.Checked) 
						checkBoxHazma.Enabled = false;
					if (!checkBoxGareth.Checked) 
						checkBoxGareth.Enabled = false;

				}
			}
			else
			{
				// Any uncheck re-enables all eight, even when the count goes from two to one and
				// nothing was disabled. Setting Enabled to true on a box that is already enabled
				// changes nothing.
				m_NumberOfChecks += -1;
				
				checkBoxUrso.Enabled = true;
				checkBoxSaskia.Enabled = true;
				checkBoxLysander.Enabled = true;
				checkBoxAlit.Enabled = true;
				checkBoxZeke.Enabled = true;
				checkBoxMadoc.Enabled = true;
				checkBoxHazma.Enabled = true;
				checkBoxGareth.Enabled = true;
			}
		}

		/// <summary>
		/// Shared by every portrait, checkbox and label, so clicking any of them shows that
		/// companion's details. For a checkbox, this is in addition to its CheckedChanged handler.
		/// </summary>
		private void pictureBox_Click(object sender, System.EventArgs e)
		{
			// Stays 0 when the sender is none of the three control types or its name matches no
			// companion.
			int index = 0;

			// The three branches differ only in the cast. Each tests the eight names in slot
			// order, and the first match wins. No companion name contains another, so the order of
			// the tests does not change which slot is found.
			if (sender is System.Windows.Forms.PictureBox) 
			{
				// Control names carry a prefix ("pictureBox", "checkBox", "label"), so a character
				// name is never found at position 0 and "> 0" is a match. If no name matches,
				// index stays 0 and Lysander's details are shown.
				if (((PictureBox)sender).Name.IndexOf("Lysander") > 0)
				{
					index = 0;
				}
				else if (((PictureBox)sender).Name.IndexOf("Urso") > 0)
				{
					index = 1;
				}
				else if (((PictureBox)sender).Name.IndexOf("Alit") > 0)
				{
					index = 2;
				}
				else if (((PictureBox)sender).Name.IndexOf("Zeke") > 0)
				{
					index = 3;
				}
				else if (((PictureBox)sender).Name.IndexOf("Saskia") > 0)
				{
					index = 4;
				}
				else if (((PictureBox)sender).Name.IndexOf("Madoc") > 0)
				{
					index = 5;
				}
				else if (((PictureBox)sender).Name.IndexOf("Hazma") > 0)
				{
					index = 6;
				}
				else if (((PictureBox)sender).Name.IndexOf("Gareth") > 0)
				{
					index = 7;
				}
			}
			else if (sender is System.Windows.Forms.CheckBox)
			{
				// A click on the checkbox itself both toggles it, through its CheckedChanged
				// handler, and shows its details here.
				if (((CheckBox)sender).Name.IndexOf("Lysander") > 0)
				{
					index = 0;
				}
				else if (((CheckBox)sender).Name.IndexOf("Urso") > 0)
				{
					index = 1;
				}
				else if (((CheckBox)sender).Name.IndexOf("Alit") > 0)
				{
					index = 2;
				}
				else if (((CheckBox)sender).Name.IndexOf("Zeke") > 0)
				{
					index = 3;
				}
				else if (((CheckBox)sender).Name.IndexOf("Saskia") > 0)
				{
					index = 4;
				}
				else if (((CheckBox)sender).Name.IndexOf("Madoc") > 0)
				{
					index = 5;
				}
				else if (((CheckBox)sender).Name.IndexOf("Hazma") > 0)
				{
					index = 6;
				}
				else if (((CheckBox)sender).Name.IndexOf("Gareth") > 0)
				{
					index = 7;
				}
			}
			else if (sender is System.Windows.Forms.Label)
			{
				// A label has both this Click handler and its portrait's MouseDown handler.
				// Clicking a name therefore toggles the checkbox and shows the details, just as a
				// portrait does.
				if (((Label)sender).Name.IndexOf("Lysander") > 0)
				{
					index = 0;
				}
				else if (((Label)sender).Name.IndexOf("Urso") > 0)
				{
					index = 1;
				}
				else if (((Label)sender).Name.IndexOf("Alit") > 0)
				{
					index = 2;
				}
				else if (((Label)sender).Name.IndexOf("Zeke") > 0)
				{
					index = 3;
				}
				else if (((Label)sender).Name.IndexOf("Saskia") > 0)
				{
					index = 4;
				}
				else if (((Label)sender).Name.IndexOf("Madoc") > 0)
				{
					index = 5;
				}
				else if (((Label)sender).Name.IndexOf("Hazma") > 0)
				{
					index = 6;
				}
				else if (((Label)sender).Name.IndexOf("Gareth") > 0)
				{
					index = 7;
				}
			}

			// Every detail field is overwritten from the same slot, so the panel never shows
			// values from two companions at once.
			textBoxCharacterName.Text		= m_CharacterArray[index].p_Name;
			textBoxStr.Text					= (m_CharacterArray[index].p_Strength + 1).ToString();
			textBoxDex.Text					= (m_CharacterArray[index].p_Dexterity + 1).ToString();
			textBoxEnd.Text					= (m_CharacterArray[index].p_Endurance + 1).ToString();
			textBoxIntel.Text				= (m_CharacterArray[index].p_Intelligence +1 ).ToString();
			textBoxMaxHitPoints.Text		= m_CharacterArray[index].p_MaxHitPoints.ToString();
			textBoxMaxMagicPoints.Text		= m_CharacterArray[index].p_MaxMagicPoints.ToString();
			labelDescription.Text			= m_CharacterDescription[index].ToString();
		}
		/// <summary>
		/// LoadAllCompanionsFromXML()
		/// </summary>
		private void LoadAllCompanionsFromXML()
		{
			XmlDocument companionDocument = new XmlDocument();
			// With no resolver, external resources referenced by the document are not fetched.
			companionDocument.XmlResolver = null;
			// GetType returns the runtime type, so the resource is looked up in the assembly that
			// defines that type.
			Assembly thisExecutable = Assembly.GetAssembly(this.GetType());
			// The resource name must match the embedded file's full name exactly. Otherwise the
			// stream is null and Load fails.
			using(Stream inStream = thisExecutable.GetManifestResourceStream("SolraTec.Data.Companions.xml"))
				companionDocument.Load(inStream);
			
			// GetElementsByTagName matches the exact, case-sensitive element name at any depth and
			// returns matches in document order. Only the order of the Companion elements decides
			// their slots, not how they are nested.
			XmlNodeList	companionNodeArray = companionDocument.GetElementsByTagName("Companion");
			// Each Companion element fills the slot at its own position. A ninth element would
			// overrun the eight-slot arrays. Fewer than eight leaves null slots that the
			// constructor then reads.
			for(int i=0; i < companionNodeArray.Count; i++)
			{
				// A fresh Character is built for each slot on every load, and these same objects
				// are the ones buttonFinish_Click later adds to the global party.
				m_CharacterArray[i] = new Character();
				// Child order is fixed: 0 name, 1 description, 2 strength, 3 dexterity, 4
				// intelligence, 5 endurance, 6 and 7 portrait X and Y. An extra child node placed
				// before these shifts every index. int.Parse throws on non-numeric text.
				m_CharacterArray[i].p_Name						= companionNodeArray[i].ChildNodes[0].InnerText;
				// The description goes into the parallel string array rather than into the
				// Character.
				m_CharacterDescription[i]						= companionNodeArray[i].ChildNodes[1].InnerText;
				// InnerText joins the text of all descendants of the child node. int.Parse accepts
				// surrounding whitespace and a leading sign, so " 4 " reads as 4 and is shown as
				// 5.
				m_CharacterArray[i].p_Strength					= int.Parse(companionNodeArray[i].ChildNodes[2].InnerText);
				m_CharacterArray[i].p_Dexterity					= int.Parse(companionNodeArray[i].ChildNodes[3].InnerText);
				m_CharacterArray[i].p_Intelligence				= int.Parse(companionNodeArray[i].ChildNodes[4].InnerText);
				m_CharacterArray[i].p_Endurance					= int.Parse(companionNodeArray[i].ChildNodes[5].InnerText);
				m_CharacterArray[i].p_CharacterPortraitLocationX = int.Parse(companionNodeArray[i].ChildNodes[6].InnerText);
				m_CharacterArray[i].p_CharacterPortraitLocationY = int.Parse(companionNodeArray[i].ChildNodes[7].InnerText);
			}
		}

		/// <summary>
		/// The selection must be exactly three. Any other count shows a message and keeps the
		/// dialog open.
		/// </summary>
		private void buttonFinish_Click(object sender, System.EventArgs e)
		{
			// Uses the running count kept by MaintainCheckBoxStates rather than counting the
			// checked boxes again.
			if (m_NumberOfChecks != 3)
			{
				PopUp noSelectionForm = new PopUp("You must select three characters!", "Character Selection", false);
				// The popup's result is not checked. The method returns once the popup closes, so
				// the dialog stays open with the current picks unchanged.
				noSelectionForm.ShowDialog();
				return;
			}

			// Set before any later step so that the close caused by setting DialogResult does not
			// trigger the exit prompt.
			bFinishButtonClicked = true;
			// Companions are appended in slot order, not in the order they were clicked.
			if (checkBoxLysander.Checked)
				((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Add(m_CharacterArray[0]);
			// Each box is tested on its own. With the count in step, exactly three companions are
			// appended, and they take list positions 1, 2 and 3 in slot order.
			if (checkBoxUrso.Checked)
				((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Add(m_CharacterArray[1]);
			if (checkBoxAlit.Checked) 
				((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Add(m_CharacterArray[2]);
			if (checkBoxZeke.Checked) 
				((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Add(m_CharacterArray[3]);
			if (checkBoxSaskia.Checked)  
				((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Add(m_CharacterArray[4]);
			if (checkBoxMadoc.Checked)
				((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Add(m_CharacterArray[5]);
			if (checkBoxHazma.Checked) 
				((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Add(m_CharacterArray[6]);
			// The identifiers set next are the list positions 0 to 3, so the member already in
			// slot 0 gets 0 and the three picks get 1 to 3.
			if (checkBoxGareth.Checked)
				((PartyOfCharacters)Globals.g_CharacterParty[0]).CharacterParty.Add(m_CharacterArray[7]);

			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[0]).m_Identifier = 0;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[1]).m_Identifier = 1;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[2]).m_Identifier = 2;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[3]).m_Identifier = 3;

			// Party slot 0 is not chosen here, so the party must already hold one member before
			// this runs. The three picks land in slots 1 to 3, and slots 0 to 3 are then all
			// addressed directly.
			for (int i = 1; i < 4; i++)
			{
				// The names compared here come from the first child of each XML Companion element,
				// so they must match the case labels exactly, including case. The member in slot 0
				// never passes through this switch.
				switch (((Character)((PartyOfCharacters)
					Globals.g_CharacterParty[0]).CharacterParty[i]).p_Name )
				{
					// The animation start X is 50 times the companion's slot number, and Y is
					// always 0. For example, Zeke in slot 3 starts at 150.
					case "Lysander":
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.X = 0;
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.Y = 0;
						break;
					case "Urso":
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.X = 50;
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.Y = 0;
						break;
					case "Alit":
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.X = 100;
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.Y = 0;
						break;
					case "Zeke":
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.X = 150;
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.Y = 0;
						break;
					case "Saskia":
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.X = 200;
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.Y = 0;
						break;
					case "Madoc":
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.X = 250;
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.Y = 0;
						break;
					case "Hazma":
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.X = 300;
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.Y = 0;
						break;
					case "Gareth":
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.X = 350;
						((Character)((PartyOfCharacters)
							Globals.g_CharacterParty[0]).CharacterParty[i]).m_AnimationStartPoint.Y = 0;
						break;
					// A name not listed here is logged, and the start point is left as it was.
					default:
						// Only a fixed message is logged, and the loop then continues with the
						// next party slot.
						InitializeGame.Log("***ERROR: cannot find character's animation...");
						break;
				}
			}

			// Start every party member with full hit points and magic points.
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[0]).p_CurrentHitPoints = 
				((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[0]).p_MaxHitPoints;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[1]).p_CurrentHitPoints = 
				((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[1]).p_MaxHitPoints;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[2]).p_CurrentHitPoints = 
				((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[2]).p_MaxHitPoints;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[3]).p_CurrentHitPoints =
				((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[3]).p_MaxHitPoints;

			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[0]).p_CurrentMagicPoints = 
				((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[0]).p_MaxMagicPoints;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[1]).p_CurrentMagicPoints = 
				((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[1]).p_MaxMagicPoints;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[2]).p_CurrentMagicPoints = 
				((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[2]).p_MaxMagicPoints;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[3]).p_CurrentMagicPoints = 
				((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[3]).p_MaxMagicPoints;


			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[0]).p_FightingPosX = 
				Globals.Player0CombatPos.X;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[0]).p_FightingPosY  = 
				Globals.Player0CombatPos.Y;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[1]).p_FightingPosX = 
				Globals.Player1CombatPos.X;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[1]).p_FightingPosY = 
				Globals.Player1CombatPos.Y;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[2]).p_FightingPosX = 
				Globals.Player2CombatPos.X;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[2]).p_FightingPosY = 
				Globals.Player2CombatPos.Y;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[3]).p_FightingPosX = 
				Globals.Player3CombatPos.X;
			((Character)((PartyOfCharacters)
				Globals.g_CharacterParty[0]).CharacterParty[3]).p_FightingPosY = 
				Globals.Player3CombatPos.Y;

			// Runs only after all four members have their positions set.
			Globals.LoadSoundEffectsForParty();
			// your done and your party is now full, so let's go home...
			this.DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// Any close that did not come through Finish asks the user first. "No" cancels the close.
		/// Any other answer ends the whole process with exit code 0, so control never returns to
		/// the code that showed this dialog.
		/// </summary>
		private void PartyCharacterSelection_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Okay, now warn the user that clicking the 'X' means cancel, 
			//	which means we'll terminate this game.
			if (!this.bFinishButtonClicked)
			{
				// Unlike the popup in buttonFinish_Click, this one is created with true as its
				// third argument, and its answer is read below.
				PopUp finalSelectionForm = 
					new PopUp("You must select three characters and click the FINISH button!" +
					"  Clicking Yes will exit the game!","Character Selection",true);
				// ShowDialog blocks until the popup closes, so the close of this form waits on the
				// answer.
				DialogResult userChoice  = finalSelectionForm.ShowDialog();
				
				if (userChoice == DialogResult.No)
				{
					// Cancelling keeps this form open with its checkboxes and count as they were,
					// so the user can go on picking.
					e.Cancel = true;
					// Returning here is what skips the Environment.Exit call below.
					return;
				}

				// Environment.Exit stops the process immediately and does not return to the
				// caller.
				Environment.Exit(0x0);
			}
		}
		
		/// <summary>
		/// Picture boxes and labels toggle the matching checkbox. A disabled box means three are
		/// already picked, so the toggle is skipped. Setting Checked raises CheckedChanged, which
		/// keeps the count in step.
		/// </summary>
		private void pictureBoxLysander_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// MouseDown has no button check, so any mouse button toggles the box. When the box is
			// disabled, the portrait's Click handler still shows the details even though nothing
			// is toggled.
			if(!checkBoxLysander.Enabled)
				return;
			if(checkBoxLysander.Checked == false)
				checkBoxLysander.Checked = true;
			else
				checkBoxLysander.Checked = false;
		}

		/// <summary>
		/// Same toggle for Urso, shared by his portrait and his label. Checked is set in code, so
		/// only CheckedChanged runs and the checkbox's own Click handler does not.
		/// </summary>
		private void pictureBoxUrso_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!checkBoxUrso.Enabled)
				return;
			if(checkBoxUrso.Checked == false)
				checkBoxUrso.Checked = true;
			else
				checkBoxUrso.Checked = false;
		}

		private void pictureBoxAlit_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!checkBoxAlit.Enabled)
				return;
			if(checkBoxAlit.Checked == false)
				checkBoxAlit.Checked = true;
			else
				checkBoxAlit.Checked = false;
		}

		private void pictureBoxZeke_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!checkBoxZeke.Enabled)
				return;
			if(checkBoxZeke.Checked == false)
				checkBoxZeke.Checked = true;
			else
				checkBoxZeke.Checked = false;
		}

		private void pictureBoxSaskia_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!checkBoxSaskia.Enabled)
				return;
			if(checkBoxSaskia.Checked == false)
				checkBoxSaskia.Checked = true;
			else
				checkBoxSaskia.Checked = false;
		}

		private void pictureBoxMadoc_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!checkBoxMadoc.Enabled)
				return;
			if(checkBoxMadoc.Checked == false)
				checkBoxMadoc.Checked = true;
			else
				checkBoxMadoc.Checked = false;
		}

		private void pictureBoxHazma_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!checkBoxHazma.Enabled)
				return;
			if(checkBoxHazma.Checked == false)
				checkBoxHazma.Checked = true;
			else
				checkBoxHazma.Checked = false;
		}

		/// <summary>
		/// Same toggle for Gareth. It reads the box's current state each time, so a press on the
		/// portrait and a press on the label each flip it once.
		/// </summary>
		private void pictureBoxGareth_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!checkBoxGareth.Enabled)
				return;
			if(checkBoxGareth.Checked == false)
				checkBoxGareth.Checked = true;
			else
				checkBoxGareth.Checked = false;
		}

		#endregion
		
	}
}
