using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace LandOfArcania
{
	/// <summary>
	/// Splash window shown while the main thread loads. It runs on its own thread, because the
	/// main thread is too busy to paint it.
	/// </summary>
	public class Loading : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelLoading;
		private Thread m_Thread;
		// m_Stop and m_Loaded are guarded by m_Lock: StopMyThread may come before the window exists.
		private readonly object m_Lock = new object();
		private bool m_Stop = false;
		private bool m_Loaded = false;

		private System.ComponentModel.Container components = null;

		public Loading()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Shows the window on a background thread of its own and returns at once.
		/// </summary>
		public new void Show()
		{
			m_Thread = new Thread(new ThreadStart(RunWindow));
			m_Thread.IsBackground = true;
			m_Thread.SetApartmentState(ApartmentState.STA);
			m_Thread.Start();
		}

		/// <summary>
		/// Closes the window and waits for its thread to end.
		/// </summary>
		public void StopMyThread()
		{
			lock(m_Lock)
			{
				m_Stop = true;
				// Before Load the window closes itself in Loading_Load.
				if(m_Loaded)
					BeginInvoke(new MethodInvoker(EndWindow));
			}
			if(m_Thread != null)
				m_Thread.Join();
		}

		/// <summary>
		/// Runs on the window's thread. ExitThread rather than Close: Mono ignores Close on a
		/// window disabled by a modal dialog of another thread.
		/// </summary>
		private void EndWindow()
		{
			Application.ExitThread();
		}

		private void RunWindow()
		{
			Application.Run(this);
		}

		private void Loading_Load(object sender, System.EventArgs e)
		{
			lock(m_Lock)
			{
				m_Loaded = true;
				if(m_Stop)
					BeginInvoke(new MethodInvoker(EndWindow));
			}
		}

		private void Loading_Closed(object sender, System.EventArgs e)
		{
			lock(m_Lock)
			{
				m_Loaded = false;
			}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Loading));
			this.labelLoading = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelLoading
			// 
			this.labelLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.labelLoading.ForeColor = System.Drawing.Color.Goldenrod;
			this.labelLoading.Location = new System.Drawing.Point(8, 8);
			this.labelLoading.Name = "labelLoading";
			this.labelLoading.Size = new System.Drawing.Size(304, 64);
			this.labelLoading.TabIndex = 0;
			this.labelLoading.Text = "Loading, please wait...";
			this.labelLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Loading
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(320, 80);
			this.Controls.Add(this.labelLoading);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Loading";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Loading";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Loading_Load);
			this.Closed += new System.EventHandler(this.Loading_Closed);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
