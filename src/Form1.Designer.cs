#pragma warning disable 1591

namespace WmsGmfReader {
    /// <summary>
    /// Form1 class
    /// </summary>
	partial class Form1 {
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem gmfToolStripMenuItem;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ToolStripMenuItem gpxToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem gpxMitSchemaToolStripMenuItem;
		private System.Windows.Forms.TabPage tabTrackFull;
		private System.Windows.Forms.DataGrid dgTrack;
		private System.Windows.Forms.DataGridView dgvTrack;
		private System.Windows.Forms.TabPage tabTrack;
		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabPage tabTrackLength;
        private System.Windows.Forms.DataGridView dgvTrackLength;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gmfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gpxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gpxMitSchemaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabTrack = new System.Windows.Forms.TabPage();
            this.dgvTrack = new System.Windows.Forms.DataGridView();
            this.tabTrackFull = new System.Windows.Forms.TabPage();
            this.dgTrack = new System.Windows.Forms.DataGrid();
            this.tabTrackLength = new System.Windows.Forms.TabPage();
            this.dgvTrackLength = new System.Windows.Forms.DataGridView();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabTrack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrack)).BeginInit();
            this.tabTrackFull.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTrack)).BeginInit();
            this.tabTrackLength.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrackLength)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1117, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gmfToolStripMenuItem,
            this.gpxToolStripMenuItem,
            this.gpxMitSchemaToolStripMenuItem});
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.openToolStripMenuItem.Text = "Open";
            // 
            // gmfToolStripMenuItem
            // 
            this.gmfToolStripMenuItem.Name = "gmfToolStripMenuItem";
            this.gmfToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.gmfToolStripMenuItem.Text = "gmf";
            this.gmfToolStripMenuItem.Click += new System.EventHandler(this.gmfToolStripMenuItem_Click);
            // 
            // gpxToolStripMenuItem
            // 
            this.gpxToolStripMenuItem.Name = "gpxToolStripMenuItem";
            this.gpxToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.gpxToolStripMenuItem.Text = "gpx";
            this.gpxToolStripMenuItem.Click += new System.EventHandler(this.gpxToolStripMenuItem_Click);
            // 
            // gpxMitSchemaToolStripMenuItem
            // 
            this.gpxMitSchemaToolStripMenuItem.Name = "gpxMitSchemaToolStripMenuItem";
            this.gpxMitSchemaToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.gpxMitSchemaToolStripMenuItem.Text = "GpxMitSchema";
            this.gpxMitSchemaToolStripMenuItem.Click += new System.EventHandler(this.gpxMitSchemaToolStripMenuItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabTrack);
            this.tabControl1.Controls.Add(this.tabTrackFull);
            this.tabControl1.Controls.Add(this.tabTrackLength);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 24);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1117, 439);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1109, 413);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Info";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(3, 3);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(1103, 407);
            this.dataGridView1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.AllowDrop = true;
            this.tabPage2.AutoScroll = true;
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1109, 413);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Map";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Enter += new System.EventHandler(this.tabPage2_Enter);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1103, 407);
            this.panel1.TabIndex = 1;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1103, 407);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // tabTrack
            // 
            this.tabTrack.Controls.Add(this.dgvTrack);
            this.tabTrack.Location = new System.Drawing.Point(4, 22);
            this.tabTrack.Name = "tabTrack";
            this.tabTrack.Size = new System.Drawing.Size(1109, 413);
            this.tabTrack.TabIndex = 3;
            this.tabTrack.Text = "tabTrack";
            this.tabTrack.UseVisualStyleBackColor = true;
            // 
            // dgvTrack
            // 
            this.dgvTrack.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTrack.Location = new System.Drawing.Point(0, 0);
            this.dgvTrack.Name = "dgvTrack";
            this.dgvTrack.Size = new System.Drawing.Size(1109, 413);
            this.dgvTrack.TabIndex = 1;
            // 
            // tabTrackFull
            // 
            this.tabTrackFull.Controls.Add(this.dgTrack);
            this.tabTrackFull.Location = new System.Drawing.Point(4, 22);
            this.tabTrackFull.Name = "tabTrackFull";
            this.tabTrackFull.Size = new System.Drawing.Size(1109, 413);
            this.tabTrackFull.TabIndex = 2;
            this.tabTrackFull.Text = "TrackFull";
            this.tabTrackFull.UseVisualStyleBackColor = true;
            // 
            // dgTrack
            // 
            this.dgTrack.DataMember = "";
            this.dgTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgTrack.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgTrack.Location = new System.Drawing.Point(0, 0);
            this.dgTrack.Name = "dgTrack";
            this.dgTrack.Size = new System.Drawing.Size(1109, 413);
            this.dgTrack.TabIndex = 2;
            // 
            // tabTrackLength
            // 
            this.tabTrackLength.Controls.Add(this.dgvTrackLength);
            this.tabTrackLength.Location = new System.Drawing.Point(4, 22);
            this.tabTrackLength.Name = "tabTrackLength";
            this.tabTrackLength.Size = new System.Drawing.Size(1109, 413);
            this.tabTrackLength.TabIndex = 4;
            this.tabTrackLength.Text = "tabTrackLength";
            this.tabTrackLength.UseVisualStyleBackColor = true;
            this.tabTrackLength.Enter += new System.EventHandler(this.tabTrackLength_Enter);
            // 
            // dgvTrackLength
            // 
            this.dgvTrackLength.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrackLength.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTrackLength.Location = new System.Drawing.Point(0, 0);
            this.dgvTrackLength.Name = "dgvTrackLength";
            this.dgvTrackLength.Size = new System.Drawing.Size(1109, 413);
            this.dgvTrackLength.TabIndex = 0;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1117, 463);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "WmsGmfReader";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabTrack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrack)).EndInit();
            this.tabTrackFull.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgTrack)).EndInit();
            this.tabTrackLength.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrackLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// the components
        /// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Form1"/> class.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
		    this.MouseWheel += Form1_MouseWheel;
		}

		void Form1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
	}
}
#pragma warning restore 1591
