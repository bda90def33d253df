/*
 * Edits a list of account entries (ID, description, web service link) kept in an XML file beside
 * the executable. Load reads that file, or builds an empty three-column table, binds the first
 * table to the grid and starts in browse mode. SetControlStatus switches between a read-only
 * browse mode and an edit mode. Save drops rows with an empty ID and writes the table with its
 * schema, while Cancel rolls back to the last accepted state. While editing, cell validation
 * refuses an ID or Service value that another row already holds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;

namespace MultiAccountSetting
{
    public partial class SettingForm : Form
    {
        /// <summary>
        /// Stays empty until Load sets it, so SaveData depends on Load having run first.
        /// </summary>
        private string fileName = "";
        public SettingForm()
        {
            InitializeComponent();
        }

        private void SettingForm_Load(object sender, EventArgs e)
        {
            SetControlStatus("Browse");
            DataSet ds = new DataSet();
            this.fileName = Path.Combine(Application.StartupPath, "MultiAccountSetting.xml");
            if (File.Exists(fileName))
            {
                // The header lines below expect the first table read from the file to have columns
                // named ID, Desc and Service.
                ds.ReadXml(fileName);
            }
            else
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("ID", typeof(string));
                dt.Columns.Add("Desc", typeof(string));
                dt.Columns.Add("Service", typeof(string));
                ds.Tables.Add(dt);
            }
            // Marks the loaded rows as unchanged, so a later RejectChanges in Cancel reverts to
            // this content instead of discarding every row.
            ds.AcceptChanges();
            this.dataGridView1.DataSource = ds.Tables[0];
            this.dataGridView1.Columns["ID"].HeaderText = "帐套ID";
            this.dataGridView1.Columns["Desc"].HeaderText = "描述";
            this.dataGridView1.Columns["Service"].HeaderText = "Web服务链接";
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        private void barSave_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void SaveData()
        {
            // Commits any cell still being edited into the DataTable before the rows are scanned
            // and written.
            this.Validate();
            DataTable dt = this.dataGridView1.DataSource as DataTable;
            DataRow dr = null;
            if (dt != null)
            {
                // Runs backwards because Delete on a newly added row removes it from Rows. For
                // example, with rows 0 to 2 where row 2 was just added with no ID, deleting it
                // leaves indices 0 and 1 unchanged for the rest of the loop.
                for (int index = dt.Rows.Count - 1; index >= 0; index--)
                {
                    dr = dt.Rows[index];
                    // Rows the user already deleted are skipped, because reading a field of a
                    // deleted row throws.
                    if (dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Detached)
                        continue;
                    // Convert.ToString turns DBNull into an empty string, so a null ID also counts
                    // as empty.
                    string bh = Convert.ToString(dr["ID"]);
                    if (string.IsNullOrEmpty(bh))
                    {
                        dr.Delete();
                    }
                }
            }
            // Rows marked deleted are left out of the written file. The AcceptChanges that follows
            // makes the saved content the new baseline for Cancel.
            dt.DataSet.WriteXml(this.fileName, XmlWriteMode.WriteSchema);
            SetControlStatus("Browse");
            dt.AcceptChanges();
        }

        private void dataGridView1_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Only a No answer stops the deletion. Yes lets the grid remove the row, which marks
            // it deleted in the bound table.
            if (MessageBox.Show("是否确认删除该行数据？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        private void barExit_Click(object sender, EventArgs e)
        {
            // A grid that is not read-only means edit mode, where unsaved changes may exist. The
            // form closes whichever answer is given.
            if (!this.dataGridView1.ReadOnly)
            {
                if (MessageBox.Show("是否保存当前配置？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SaveData();
                    this.Close();
                }
                else
                {
                    this.Close();
                }      
            }
            else
            {
                this.Close();
            }
        }

        private void barEdit_Click(object sender, EventArgs e)
        {
            SetControlStatus("Edit");
        }

        private void barCancel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("请确认是否取消？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Commits the current cell edit first so that RejectChanges reverts it along with
                // everything else, restoring deleted rows and dropping added ones.
                this.Validate();
                DataTable dt = this.dataGridView1.DataSource as DataTable;
                dt.RejectChanges();
                if (this.dataGridView1.CurrentCell != null)
                {
                    // The row count can shrink once added rows are rejected, so the index is
                    // clamped to the last row. For example, a current row of 5 with 3 rows left
                    // gives 2, and an empty grid gives -1, which sets no cell.
                    int nCurrRowIndex = Math.Min(this.dataGridView1.CurrentCell.RowIndex, this.dataGridView1.Rows.Count - 1);
                    if (nCurrRowIndex >= 0)
                    {
                        this.dataGridView1.CurrentCell = this.dataGridView1.Rows[nCurrRowIndex].Cells["ID"];
                    }
                }
                SetControlStatus("Browse");
            }
        }

        /// <summary>
        /// Accepts "Browse" or "Edit". Any other value leaves the controls as they are.
        /// </summary>
        private void SetControlStatus(string status)
        {
            switch (status)
            {
                case "Browse":
                    this.dataGridView1.ReadOnly = true;
                    this.barSave.Enabled = false;
                    this.barCancel.Enabled = false;
                    this.barEdit.Enabled = true;
                    this.dataGridView1.AllowUserToDeleteRows = false;
                    this.dataGridView1.AllowUserToAddRows = false;
                    break;
                case "Edit":
                    this.dataGridView1.ReadOnly = false;
                    this.barEdit.Enabled = false;
                    this.barSave.Enabled = true;
                    this.barCancel.Enabled = true;
                    this.dataGridView1.AllowUserToDeleteRows = true;
                    this.dataGridView1.AllowUserToAddRows = true;
                    break;
                default:
                    break;
            }
        }

        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (this.dataGridView1 == null)
            {
                return;
            }
            // Checks only in edit mode. An empty value is never checked, so several empty IDs can
            // exist until Save removes them.
            if (this.dataGridView1.ReadOnly)
            {
                return;
            }
            string val = Convert.ToString(e.FormattedValue);
            if (this.dataGridView1.Columns[e.ColumnIndex].Name == "ID")
            {
                if (!string.IsNullOrEmpty(val))
                {
                    foreach (DataGridViewRow r in this.dataGridView1.Rows)
                    {
                        string pk = Convert.ToString(r.Cells["ID"].Value);
                        // The comparison is case-sensitive. The row holding the current cell is
                        // skipped, so keeping a cell's own value passes, and a message appears for
                        // each other matching row.
                        if (val.Equals(pk))
                        {
                            if (this.dataGridView1.Rows.IndexOf(r) != this.dataGridView1.CurrentCell.RowIndex)
                            {
                                MessageBox.Show("已经存在相同的帐套ID,请检查",this.Text);
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
            // The same uniqueness rule applied to the web service link.
            if (this.dataGridView1.Columns[e.ColumnIndex].Name == "Service")
            {
                if (!string.IsNullOrEmpty(val))
                {
                    foreach (DataGridViewRow r in this.dataGridView1.Rows)
                    {
                        string pk = Convert.ToString(r.Cells["Service"].Value);
                        if (val.Equals(pk))
                        {
                            if (this.dataGridView1.Rows.IndexOf(r) != this.dataGridView1.CurrentCell.RowIndex)
                            {
                                MessageBox.Show("已经存在相同的Web服务链接,请检查", this.Text);
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }

        private void dataGridView1_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
        }  
    }
}
