namespace MultiAccountSetting
{
    partial class SettingForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.barEdit = new System.Windows.Forms.ToolStripButton();
            this.barSave = new System.Windows.Forms.ToolStripButton();
            this.barCancel = new System.Windows.Forms.ToolStripButton();
            this.barExit = new System.Windows.Forms.ToolStripButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.barEdit,
            this.barSave,
            this.barCancel,
            this.barExit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(650, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // barEdit
            // 
            this.barEdit.Image = ((System.Drawing.Image)(resources.GetObject("barEdit.Image")));
            this.barEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.barEdit.Name = "barEdit";
            this.barEdit.Size = new System.Drawing.Size(67, 22);
            this.barEdit.Text = "编辑(&E)";
            this.barEdit.Click += new System.EventHandler(this.barEdit_Click);
            // 
            // barSave
            // 
            this.barSave.Image = ((System.Drawing.Image)(resources.GetObject("barSave.Image")));
            this.barSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.barSave.Name = "barSave";
            this.barSave.Size = new System.Drawing.Size(67, 22);
            this.barSave.Text = "保存(&S)";
            this.barSave.Click += new System.EventHandler(this.barSave_Click);
            // 
            // barCancel
            // 
            this.barCancel.Image = ((System.Drawing.Image)(resources.GetObject("barCancel.Image")));
            this.barCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.barCancel.Name = "barCancel";
            this.barCancel.Size = new System.Drawing.Size(67, 22);
            this.barCancel.Text = "取消(&C)";
            this.barCancel.Click += new System.EventHandler(this.barCancel_Click);
            // 
            // barExit
            // 
            this.barExit.Image = ((System.Drawing.Image)(resources.GetObject("barExit.Image")));
            this.barExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.barExit.Name = "barExit";
            this.barExit.Size = new System.Drawing.Size(67, 22);
            this.barExit.Text = "退出(&X)";
            this.barExit.Click += new System.EventHandler(this.barExit_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 25);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(650, 468);
            this.dataGridView1.TabIndex = 4;
            this.dataGridView1.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridView1_UserDeletingRow);
            this.dataGridView1.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValidated);
            this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            // 
            // SettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(650, 493);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "SettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "多帐套配置";
            this.Load += new System.EventHandler(this.SettingForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton barEdit;
        private System.Windows.Forms.ToolStripButton barSave;
        private System.Windows.Forms.ToolStripButton barCancel;
        private System.Windows.Forms.ToolStripButton barExit;
        private System.Windows.Forms.DataGridView dataGridView1;
    }
}
