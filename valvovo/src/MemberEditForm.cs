/*
 * Adds or edits one member. The parameterless constructor opens an empty form with points and
 * balance at 0. The id constructor loads that member through the shared model, fills the fields
 * and locks the card number. Save checks the required fields and number formats, copies the fields
 * into that same model, then calls Update when editing or Add otherwise, and closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using valvovo.Inventory;

namespace valvovo
{
    /// <summary>
    /// 增加、修改会员资料
    /// </summary>
    public class MemberEditForm : ImeForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtCardId;
        private Label label2;
        private TextBox txtName;
        private Label label3;
        private TextBox txtPhone;
        private Label label4;
        private TextBox txtType;
        private Label label5;
        private TextBox txtRemark;
        private Label label6;
        private TextBox txtPoints;
        private Label label7;
        private TextBox txtBalance;
        private Label label8;
        private DateTimePicker dtpBirth;
        private Button btnSave;
        private Button btnCancel;

        /// <summary>
        /// Loaded by the edit constructor and filled again on save, so in edit mode Update works on
        /// the member GetModel loaded.
        /// </summary>
        private Member model = new Member();
        /// <summary>
        /// 是否为修改已有会员
        /// </summary>
        private bool isEdit = false;

        /// <summary>
        /// 增加会员
        /// </summary>
        public MemberEditForm()
        {
            InitializeComponent();
            this.Text = "增加会员";
            // Starting at 0 lets the number checks pass when the fields are left untouched.
            txtPoints.Text = "0";
            txtBalance.Text = "0";
        }

        /// <summary>
        /// 修改会员
        /// </summary>
        /// <param name="id">会员id</param>
        public MemberEditForm(int id)
        {
            InitializeComponent();
            this.Text = "修改会员";
            isEdit = true;
            model.GetModel(id);
            txtCardId.Text = model.card_id.Trim();
            //卡号不随修改保存
            txtCardId.ReadOnly = true;
            txtName.Text = model.membername.Trim();
            txtPhone.Text = model.PhoneNumber.Trim();
            txtType.Text = model.memberlb.Trim();
            txtRemark.Text = model.Remark.Trim();
            txtPoints.Text = model.sumfen.ToString();
            txtBalance.Text = model.Balance.ToString();
            // A birth date below the picker's minimum can't be assigned, so the picker keeps its
            // own default then.
            if (model.birth > DateTimePicker.MinimumDateTime)
            {
                dtpBirth.Value = model.birth;
            }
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
        /// Layout only; btnCancel, as CancelButton with a Cancel result, closes on Esc, and
        /// AcceptButton runs the save on Enter.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtCardId = new TextBox();
            this.label2 = new Label();
            this.txtName = new TextBox();
            this.label3 = new Label();
            this.txtPhone = new TextBox();
            this.label4 = new Label();
            this.txtType = new TextBox();
            this.label5 = new Label();
            this.txtRemark = new TextBox();
            this.label6 = new Label();
            this.txtPoints = new TextBox();
            this.label7 = new Label();
            this.txtBalance = new TextBox();
            this.label8 = new Label();
            this.dtpBirth = new DateTimePicker();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(24, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "会员卡号：";
            // 
            // txtCardId
            // 
            this.txtCardId.Location = new Point(95, 18);
            this.txtCardId.Name = "txtCardId";
            this.txtCardId.Size = new Size(170, 21);
            this.txtCardId.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(24, 52);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "会员姓名：";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(95, 48);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(170, 21);
            this.txtName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(24, 82);
            this.label3.Name = "label3";
            this.label3.Size = new Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "联系电话：";
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new Point(95, 78);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new Size(170, 21);
            this.txtPhone.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(24, 112);
            this.label4.Name = "label4";
            this.label4.Size = new Size(65, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "会员类别：";
            // 
            // txtType
            // 
            this.txtType.Location = new Point(95, 108);
            this.txtType.Name = "txtType";
            this.txtType.Size = new Size(170, 21);
            this.txtType.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(24, 142);
            this.label5.Name = "label5";
            this.label5.Size = new Size(65, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "会员备注：";
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new Point(95, 138);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new Size(170, 21);
            this.txtRemark.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(24, 172);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "会员积分：";
            // 
            // txtPoints
            // 
            this.txtPoints.Location = new Point(95, 168);
            this.txtPoints.Name = "txtPoints";
            this.txtPoints.Size = new Size(170, 21);
            this.txtPoints.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(24, 202);
            this.label7.Name = "label7";
            this.label7.Size = new Size(65, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "会员余额：";
            // 
            // txtBalance
            // 
            this.txtBalance.Location = new Point(95, 198);
            this.txtBalance.Name = "txtBalance";
            this.txtBalance.Size = new Size(170, 21);
            this.txtBalance.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(24, 232);
            this.label8.Name = "label8";
            this.label8.Size = new Size(65, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "会员生日：";
            // 
            // dtpBirth
            // 
            this.dtpBirth.Format = DateTimePickerFormat.Short;
            this.dtpBirth.Location = new Point(95, 228);
            this.dtpBirth.Name = "dtpBirth";
            this.dtpBirth.Size = new Size(170, 21);
            this.dtpBirth.TabIndex = 15;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(95, 268);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(68, 23);
            this.btnSave.TabIndex = 16;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(68, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // MemberEditForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(294, 308);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.dtpBirth);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtBalance);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtPoints);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtRemark);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCardId);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MemberEditForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (txtCardId.Text.Trim() == "" || txtName.Text.Trim() == "")
            {
                MessageBox.Show("会员卡号和会员姓名不能为空");
                return;
            }
            // int.Parse below relies on this check passing.
            if (!PageValidate.IsNumber(txtPoints.Text.Trim()))
            {
                MessageBox.Show("会员积分必须为数字");
                return;
            }
            string balance = txtBalance.Text.Trim();
            // The balance may be an integer or a decimal; decimal.Parse below relies on one of the
            // checks passing.
            if (!PageValidate.IsNumber(balance) && !PageValidate.IsDecimal(balance))
            {
                MessageBox.Show("会员余额必须为数字");
                return;
            }
            model.card_id = txtCardId.Text.Trim();
            model.membername = txtName.Text.Trim();
            model.PhoneNumber = txtPhone.Text.Trim();
            model.memberlb = txtType.Text.Trim();
            model.Remark = txtRemark.Text.Trim();
            model.sumfen = int.Parse(txtPoints.Text.Trim());
            model.Balance = decimal.Parse(balance);
            // Date drops the time of day from the picker's value.
            model.birth = dtpBirth.Value.Date;
            if (isEdit)
            {
                model.Update();
            }
            else
            {
                // JoinDate is set only for a new member; an edit keeps the loaded one.
                model.JoinDate = DateTime.Now;
                model.Add();
            }
            // OK tells the caller the save happened; setting it closes a modal form, and Close
            // also closes a form shown without ShowDialog.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
