/*
 * xUnit tests that drive SettingForm through its toolbar buttons and grid cells, checking the
 * grid's state and the XML file it saves. Each test starts and ends with no file, because the
 * constructor and Dispose both delete it. Open must run before any helper that touches grid or
 * bar, and it builds a fresh form that reads the file at that moment. Answer runs an action while
 * a timer replies to any modal box, and it appends the box's text to asked so that tests can
 * assert which prompts appeared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MultiAccountSetting.Tests
{
    public class SettingFormTests : IDisposable
    {
        private static readonly string fileName = Path.Combine(Application.StartupPath, "MultiAccountSetting.xml");
        /// <summary>
        /// Every form that Open creates is kept here, so Dispose can free each one even after a
        /// later Open has replaced form.
        /// </summary>
        private readonly List<Form> forms = new List<Form>();
        private readonly List<string> asked = new List<string>();
        private SettingForm form;
        private DataGridView grid;
        private ToolStrip bar;

        public SettingFormTests()
        {
            // File.Delete does not throw when the file is absent, so a first run also gets a clean
            // start.
            File.Delete(fileName);
        }

        public void Dispose()
        {
            forms.ForEach(f => f.Dispose());
            File.Delete(fileName);
        }

        private void WriteTwoAccounts()
        {
            // The first test shows the form lists A01 and A02 from this schemaless XML.
            File.WriteAllText(fileName, "<NewDataSet>"
                + "<Table1><ID>A01</ID><Desc>总部</Desc><Service>http://localhost/svc1</Service></Table1>"
                + "<Table1><ID>A02</ID><Desc>分部</Desc><Service>http://localhost/svc2</Service></Table1>"
                + "</NewDataSet>");
        }

        private void Open()
        {
            // A new form is how tests see what a save persisted, because only loading the file can
            // show it.
            form = new SettingForm();
            forms.Add(form);
            form.Show();
            grid = form.Controls.OfType<DataGridView>().Single();
            bar = form.Controls.OfType<ToolStrip>().Single();
        }

        // 运行 action，并以 answer 回答其间弹出的消息框，记下消息框的正文
        private void Answer(DialogResult answer, Action action)
        {
            // The timer ticks on the UI thread, and a modal box's message loop keeps pumping, so
            // the tick fires while action is blocked inside the box.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The first modal form is treated as the box; ticks with none open do nothing,
                    // and the timer is disposed once action returns.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box != null)
                    {
                        // Mono 的消息框把正文存于 msgbox_text
                        asked.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        // Setting DialogResult closes the modal box, which then returns answer to
                        // the code that showed it.
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
        }

        private void Click(string button, DialogResult answer = DialogResult.No)
        {
            // The default answer is No, so an unexpected prompt is refused but still recorded in
            // asked.
            Answer(answer, () => bar.Items[button].PerformClick());
        }

        private void Type(int row, string column, string text)
        {
            // Edits go through the editing control and are only committed by EndEdit or by moving
            // to another cell; the form's duplicate checks run at that commit.
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
        }

        // 像用户一样在第一个帐套ID为空的行里逐格录入（Mono 在新行录入后会多出空行）
        private void AddAccount(params string[] values)
        {
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["ID"].Value) == "").Cells[0];
            for (int i = 0; i < values.Length; i++)
            {
                // Values fill columns by index, so they go in the grid's column order: ID, Desc,
                // then Service.
                Type(grid.CurrentCell.RowIndex, grid.Columns[i].Name, values[i]);
            }
            grid.EndEdit();
        }

        private string[] Column(string column)
        {
            // The placeholder add-row is skipped, so an empty grid gives an empty array.
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        private void AssertMode(bool edit)
        {
            // Every flag is either edit or its negation, so browse mode and edit mode are exact
            // opposites.
            Assert.Equal(!edit, grid.ReadOnly);
            Assert.Equal(edit, grid.AllowUserToAddRows);
            Assert.Equal(edit, grid.AllowUserToDeleteRows);
            Assert.Equal(edit, bar.Items["barSave"].Enabled);
            Assert.Equal(edit, bar.Items["barCancel"].Enabled);
            Assert.Equal(!edit, bar.Items["barEdit"].Enabled);
        }

        [Fact]
        public void StartsInBrowseModeAndListsSavedAccounts()
        {
            Open();
            Assert.Equal(new[] { "帐套ID", "描述", "Web服务链接" }, new[] { "ID", "Desc", "Service" }.Select(c => grid.Columns[c].HeaderText));
            Assert.Equal("多帐套配置", form.Text);
            AssertMode(false);
            Assert.Empty(Column("ID"));

            // The file is written only after the first form has opened, so only the second form
            // can load it.
            WriteTwoAccounts();
            Open();
            Assert.Equal(new[] { "A01", "A02" }, Column("ID"));
        }

        [Fact]
        public void EditAndSaveWritesAccountsAndDropsRowsWithoutId()
        {
            Open();
            Click("barEdit");
            AssertMode(true);
            AddAccount("A01", "总部", "http://localhost/svc1");
            AddAccount("A02", "分部", "http://localhost/svc2");
            Click("barSave");
            AssertMode(false);
            // Saving raised no prompt.
            Assert.Empty(asked);
            Assert.Contains("<xs:schema", File.ReadAllText(fileName));

            Open();
            // Saved row order is not asserted, so both columns are compared after sorting.
            Assert.Equal(new[] { "A01", "A02" }, Column("ID").OrderBy(id => id));
            Assert.Equal(new[] { "分部", "总部" }, Column("Desc").OrderBy(d => d));
            string[] ids = Column("ID");

            Click("barEdit");
            // Row 0 loses its ID; after saving and reopening, that row is gone rather than stored
            // with an empty ID.
            Type(0, "ID", "");
            grid.EndEdit();
            Click("barSave");
            Open();
            Assert.Equal(ids.Skip(1), Column("ID"));
        }

        [Fact]
        public void CancelAsksAndDiscardsChangesOnlyOnYes()
        {
            WriteTwoAccounts();
            Open();
            Click("barEdit");
            Type(0, "Desc", "总公司");
            grid.EndEdit();
            // Answering No keeps edit mode and the typed text.
            Click("barCancel", DialogResult.No);
            Assert.Equal(new[] { "请确认是否取消？" }, asked);
            AssertMode(true);
            Assert.Equal("总公司", Column("Desc")[0]);

            Click("barCancel", DialogResult.Yes);
            AssertMode(false);
            // Answering Yes restores both values from the file.
            Assert.Equal(new[] { "总部", "分部" }, Column("Desc"));
        }

        [Fact]
        public void ExitAsksToSaveOnlyInEditMode()
        {
            WriteTwoAccounts();
            Open();
            // In browse mode, exit closes the form without asking.
            Click("barExit");
            Assert.True(form.IsDisposed);
            Assert.Empty(asked);

            Open();
            Click("barEdit");
            Type(0, "Desc", "总公司");
            grid.EndEdit();
            // No closes without saving, so the reopened form shows the old text.
            Click("barExit", DialogResult.No);
            Assert.True(form.IsDisposed);
            Open();
            Assert.Equal("总部", Column("Desc")[0]);

            Click("barEdit");
            Type(0, "Desc", "总公司");
            grid.EndEdit();
            // Yes saves before closing; asked now holds the prompt from each of the two edited
            // exits.
            Click("barExit", DialogResult.Yes);
            Assert.True(form.IsDisposed);
            Assert.Equal(new[] { "是否保存当前配置？", "是否保存当前配置？" }, asked);
            Open();
            Assert.Equal("总公司", Column("Desc")[0]);
        }

        [Fact]
        public void DeletingRowAsksAndKeepsItOnNo()
        {
            WriteTwoAccounts();
            Open();
            Click("barEdit");
            // Mono 的 DataGridView 按 Delete 键时不引发 UserDeletingRow，这里像 .NET 的表格那样引发它
            MethodInfo deleting = typeof(DataGridView).GetMethod("OnUserDeletingRow", BindingFlags.NonPublic | BindingFlags.Instance);
            DataGridViewRowCancelEventArgs no = new DataGridViewRowCancelEventArgs(grid.Rows[0]);
            Answer(DialogResult.No, () => deleting.Invoke(grid, new object[] { no }));
            Assert.True(no.Cancel);
            Assert.Equal(new[] { "是否确认删除该行数据？" }, asked);

            DataGridViewRowCancelEventArgs yes = new DataGridViewRowCancelEventArgs(grid.Rows[0]);
            Answer(DialogResult.Yes, () => deleting.Invoke(grid, new object[] { yes }));
            Assert.False(yes.Cancel);
        }

        [Fact]
        public void DuplicateIdOrServiceIsRefused()
        {
            WriteTwoAccounts();
            Open();
            Click("barEdit");
            // Each entry holds a column, a value row 1 already uses, a free value and the expected
            // warning.
            foreach (var cell in new[] { new[] { "ID", "A02", "A03", "已经存在相同的帐套ID,请检查" }, new[] { "Service", "http://localhost/svc2", "http://localhost/svc3", "已经存在相同的Web服务链接,请检查" } })
            {
                asked.Clear();
                Type(0, cell[0], cell[1]);
                // OK closes the warning; the cell stays in edit mode, so the duplicate value is
                // not committed.
                Answer(DialogResult.OK, () => grid.EndEdit());
                Assert.Equal(new[] { cell[3] }, asked);
                Assert.True(grid.IsCurrentCellInEditMode);

                // The still-open editor takes a free value, which commits.
                grid.EditingControl.Text = cell[2];
                Answer(DialogResult.OK, () => grid.EndEdit());
                Assert.Equal(cell[2], Column(cell[0])[0]);
            }
        }
    }
}
