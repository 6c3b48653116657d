/*
 * Lets the user look up members by exact card number, name or phone, pick one, or add, edit and
 * delete members from the grid's right-click menu. Searches pass a filter built from the text box
 * to the Member object's GetList and bind the first table to a read-only grid that selects one
 * full row at a time. Editing runs the same search again afterwards so the grid shows the saved
 * data. Picking a row sets SelectionConfirmed and closes the form, leaving the choice as
 * MemberGrid.CurrentRow on the public grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using valvovo.Inventory;

namespace valvovo
{
    public class FindMem : ImeForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private Button button2;
        public DataGridView MemberGrid;
        private Label label2;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 增加会员ToolStripMenuItem;
        private ToolStripMenuItem 修改会员ToolStripMenuItem;
        private ToolStripMenuItem 删除会员ToolStripMenuItem;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;

        /// <summary>
        /// One Member instance serves the search, the edit refresh and the delete.
        /// </summary>
        private Member bll_hy = new Member();
        /// <summary>
        /// 是否已确认选择会员
        /// </summary>
        public bool SelectionConfirmed = false;
        public FindMem()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the columns added here makes Cells[0] the hidden id column, which edit and
        /// delete read.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindMem));
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.MemberGrid = new DataGridView();
            this.label2 = new Label();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.增加会员ToolStripMenuItem = new ToolStripMenuItem();
            this.修改会员ToolStripMenuItem = new ToolStripMenuItem();
            this.删除会员ToolStripMenuItem = new ToolStripMenuItem();
            this.Column9 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.MemberGrid)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 266);
            this.label1.Name = "label1";
            this.label1.Size = new Size(173, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "输入卡号/会员姓名/联系电话：";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(191, 261);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(118, 21);
            this.textBox1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new Point(375, 261);
            this.button1.Name = "button1";
            this.button1.Size = new Size(68, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "查找";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(466, 261);
            this.button2.Name = "button2";
            this.button2.Size = new Size(68, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "选择";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // MemberGrid
            // 
            this.MemberGrid.AllowUserToAddRows = false;
            this.MemberGrid.AllowUserToResizeRows = false;
            alternatingStyle.Font = new Font("新宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.MemberGrid.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.MemberGrid.BackgroundColor = SystemColors.Window;
            this.MemberGrid.ColumnHeadersHeight = 20;
            this.MemberGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.Column9,
            this.Column3,
            this.Column1,
            this.Column2,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8});
            this.MemberGrid.ContextMenuStrip = this.contextMenuStrip1;
            this.MemberGrid.Dock = DockStyle.Top;
            this.MemberGrid.Location = new Point(0, 0);
            this.MemberGrid.MultiSelect = false;
            this.MemberGrid.Name = "MemberGrid";
            this.MemberGrid.ReadOnly = true;
            this.MemberGrid.RowHeadersVisible = false;
            rowsStyle.BackColor = SystemColors.Window;
            rowsStyle.Font = new Font("新宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowsStyle.SelectionBackColor = Color.LightSkyBlue;
            rowsStyle.SelectionForeColor = Color.Black;
            this.MemberGrid.RowsDefaultCellStyle = rowsStyle;
            this.MemberGrid.RowTemplate.DefaultCellStyle.Font = new Font("新宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.MemberGrid.RowTemplate.Height = 19;
            this.MemberGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MemberGrid.Size = new Size(586, 243);
            this.MemberGrid.TabIndex = 13;
            this.MemberGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.MemberGrid_CellDoubleClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(21, 298);
            this.label2.Name = "label2";
            this.label2.Size = new Size(257, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "提示：点击鼠标反键可以添加修改删除会员资料";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.增加会员ToolStripMenuItem,
            this.修改会员ToolStripMenuItem,
            this.删除会员ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(153, 92);
            // 
            // 增加会员ToolStripMenuItem
            // 
            this.增加会员ToolStripMenuItem.Name = "增加会员ToolStripMenuItem";
            this.增加会员ToolStripMenuItem.Size = new Size(152, 22);
            this.增加会员ToolStripMenuItem.Text = "增加会员";
            this.增加会员ToolStripMenuItem.Click += new EventHandler(this.增加会员ToolStripMenuItem_Click);
            // 
            // 修改会员ToolStripMenuItem
            // 
            this.修改会员ToolStripMenuItem.Name = "修改会员ToolStripMenuItem";
            this.修改会员ToolStripMenuItem.Size = new Size(152, 22);
            this.修改会员ToolStripMenuItem.Text = "修改会员";
            this.修改会员ToolStripMenuItem.Click += new EventHandler(this.修改会员ToolStripMenuItem_Click);
            // 
            // 删除会员ToolStripMenuItem
            // 
            this.删除会员ToolStripMenuItem.Name = "删除会员ToolStripMenuItem";
            this.删除会员ToolStripMenuItem.Size = new Size(152, 22);
            this.删除会员ToolStripMenuItem.Text = "删除会员";
            this.删除会员ToolStripMenuItem.Click += new EventHandler(this.删除会员ToolStripMenuItem_Click);
            // 
            // Column9
            // 
            this.Column9.HeaderText = "id";
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.ToolTipText = "id";
            this.Column9.Visible = false;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "会员卡号";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.ToolTipText = "card_id";
            // 
            // Column1
            // 
            this.Column1.HeaderText = "会员姓名";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.ToolTipText = "membername";
            this.Column1.Width = 85;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "联系电话";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.ToolTipText = "lxdh";
            // 
            // Column4
            // 
            this.Column4.HeaderText = "会员类别";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.ToolTipText = "memberlb";
            // 
            // Column5
            // 
            this.Column5.HeaderText = "会员备注";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.ToolTipText = "bz";
            // 
            // Column6
            // 
            this.Column6.HeaderText = "会员积分";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.ToolTipText = "sumfen";
            // 
            // Column7
            // 
            this.Column7.HeaderText = "会员余额";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.ToolTipText = "ye";
            // 
            // Column8
            // 
            this.Column8.HeaderText = "会员生日";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.ToolTipText = "birth";
            // 
            // FindMem
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(586, 328);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.MemberGrid);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FindMem";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "查找会员";
            ((System.ComponentModel.ISupportInitialize)(this.MemberGrid)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void button1_Click(object sender, EventArgs e)
        {
           // A member matches only if the text equals the name, the phone or the card number
           // exactly, so a partial name finds nothing.
           string key = textBox1.Text.Replace("'", "''");
           string strWhere = " membername='" + key + "' or lxdh='" + key + "'  or card_id='" + key + "' ";
           DataTable myt = bll_hy.GetList(strWhere).Tables[0];
            if (myt.Rows.Count == 0)
            {
                // The data source is left alone here, so the rows from the previous search stay
                // visible.
                MessageBox.Show("未查找到该会员信息");
            }
            else
            {
                MemberGrid.AutoGenerateColumns = false;
                MemberGrid.DataSource = myt;
                UserHind.DataDgvBD(MemberGrid);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Without a current row the form stays open and SelectionConfirmed stays false.
            if (MemberGrid.CurrentRow == null) return; 
            SelectionConfirmed = true;
            this.Close();
        }

        private void MemberGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (MemberGrid.CurrentRow == null) return; 
            SelectionConfirmed = true;
            this.Close();
        }

        private void 增加会员ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MemberEditForm pform = new MemberEditForm();
            // The grid is not reloaded after adding, so the new member appears only after the next
            // search.
            pform.ShowDialog();   
            pform.Dispose();
        }

        private void 修改会员ToolStripMenuItem_Click(object sender, EventArgs e)
        {
             if (MemberGrid.CurrentRow == null)
            {
                MessageBox.Show("请选择要修改的会员信息");
                return;
            }
            // Cells[0] belongs to the hidden Column9, so the id is passed to the edit form as an
            // int.
            MemberEditForm pform = new MemberEditForm(Convert.ToInt32(MemberGrid.CurrentRow.Cells[0].Value));
             pform.ShowDialog();
             pform.Dispose();

             // The text box is read again, so if it changed since the last search, the grid shows
             // results for the new text.
             string key = textBox1.Text.Replace("'", "''");
             string strWhere = " membername='" + key + "' or lxdh='" + key + "'  or card_id='" + key + "' ";
             DataTable myt = bll_hy.GetList(strWhere).Tables[0];
             if (myt.Rows.Count == 0)
             {
                 MessageBox.Show("未查找到该会员信息");
             }
             else
             {
                 MemberGrid.AutoGenerateColumns = false;
                 MemberGrid.DataSource = myt;
                 UserHind.DataDgvBD(MemberGrid);
             }
        }

        private void 删除会员ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MemberGrid.CurrentRow == null)
            {
                MessageBox.Show("请选择要删除的会员信息");
                return;
            }
            // The id is read before the confirmation dialog, while CurrentRow still points at the
            // row the user chose.
            string memID = MemberGrid.CurrentRow.Cells[0].Value.ToString().Trim();
             DialogResult dr = MessageBox.Show("确定要删除该会员的资料吗", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    bll_hy.Delete(memID);
                    // Only the local row is removed and the database is not queried again, so the
                    // other rows stay as they were.
                    MemberGrid.Rows.Remove(MemberGrid.CurrentRow);
                    MessageBox.Show("删除成功！");
                }
        }
    }
}
