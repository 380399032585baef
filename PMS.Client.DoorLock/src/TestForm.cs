/*
 * Provides a manual test dialog that calls DoorLockManager directly, outside the socket path. Its
 * buttons open and close the serial-port session, issue a card from the typed fields and picker
 * values, read a card number into a text box, and erase a card. Each handler shows an information
 * box when the call returns true and an error box when it returns false. Any exception is
 * swallowed behind a separate error box. InitializeComponent builds the controls and wires each
 * Click handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PMS.Client.DoorLock.Manager;

namespace PMS.Client.DoorLock
{
    public class TestForm : Form
    {
        private IContainer components;

        private TextBox guestNameTxt;

        private Label label2;

        private Label label3;

        private TextBox roomNoTxt;

        private Button issueCardBtn;

        private Label label7;

        private DateTimePicker checkInDateDtp;

        private DateTimePicker checkInTimeDtp;

        private Label label8;

        private DateTimePicker checkOutDateDtp;

        private Label label9;

        private DateTimePicker checkOutTimeDtp;

        private Label label10;

        private GroupBox groupBox1;

        private Label label4;

        private TextBox roomBuildingCodeTxt;

        private TextBox roomFloorCodeTxt;

        private Label label1;

        private TextBox registerIdTxt;

        private Label label5;

        private TextBox cardNoTxt;

        private Label label6;

        private GroupBox groupBox2;

        private Button eraseCardBtn;

        private Button readCardBtn;

        private Button openPortBtn;

        private Button closePortBtn;

        public TestForm( )
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns true for any input, so issueCardBtn_Click passes whatever is typed, including
        /// empty strings after Trim.
        /// </summary>
        private bool ValidateData( )
        {
            return true;
        }

        /// <summary>
        /// 发卡
        /// </summary>
        private void issueCardBtn_Click( object sender , EventArgs e )
        {
            // Text fields are trimmed, but the picker values go to IssueCard as full DateTime
            // values. Unlike SocketServer.IssueCard, no DelayMinute offset is applied here. Date
            // and time travel as separate pickers, so the date picker's time of day and the time
            // picker's date both reach the call unchanged.
            if ( this.ValidateData() )
            {
                var registerId = registerIdTxt.Text.Trim();
                var roomBuildingCode = roomBuildingCodeTxt.Text.Trim();
                var roomFloorCode = roomFloorCodeTxt.Text.Trim();
                var roomNo = roomNoTxt.Text.Trim();
                var guestName = guestNameTxt.Text.Trim();
                var checkInDate = checkInDateDtp.Value;
                var checkInTime = checkInTimeDtp.Value;
                var checkOutDate = checkOutDateDtp.Value;
                var checkOutTime = checkOutTimeDtp.Value;
                try
                {
                    long cardNo;
                    var isSuccess = DoorLockManager.GetInstance().IssueCard(registerId , roomBuildingCode , roomFloorCode , roomNo , guestName , checkInDate , checkInTime , checkOutDate , checkOutTime , out cardNo);
                    if ( isSuccess )
                    {
                        MessageBox.Show("发卡成功,卡号为" + cardNo.ToString() , "消息" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("发卡失败,请检查发卡器." , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Hand);
                    }
                }
                catch ( Exception )
                {
                    // The exception object is neither shown nor logged, so its detail is lost.
                    MessageBox.Show("发卡发生异常,请检查发卡器." , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Hand);

                }


            }
        }

        /// <summary>
        /// 读卡
        /// </summary>
        private void readCardBtn_Click( object sender , EventArgs e )
        {
            try
            {

                long cardNo;
                // cardNoTxt is updated only on success. After a failure or an exception it keeps
                // its previous text.
                var isSuccess = DoorLockManager.GetInstance().ReadCard(out cardNo);
                if ( isSuccess )
                {
                    MessageBox.Show("读卡成功" , "信息" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                    cardNoTxt.Text = cardNo.ToString();
                }
                else
                {
                    MessageBox.Show("读卡失败,请检查发卡器." , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Hand);
                }
            }
            catch ( Exception )
            {
                MessageBox.Show("读卡发生异常,请检查发卡器." , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 销卡
        /// </summary>
        private void eraseCardBtn_Click( object sender , EventArgs e )
        {
            try
            {

                // Erasing acts on whatever card the device currently holds. No card number from
                // cardNoTxt is passed.
                var isSuccess = DoorLockManager.GetInstance().EraseCard();
                if ( isSuccess )
                {
                    MessageBox.Show("销卡成功" , "信息" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("销卡失败,请检查发卡器." , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Hand);
                }
            }
            catch ( Exception )
            {
                MessageBox.Show("注销卡发生异常,请检查发卡器." , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Hand);
            }
        }


        private void openPortBtn_Click( object sender , EventArgs e )
        {
            try
            {
                // The card buttons never call Init themselves. Whether they work without it
                // depends on DoorLockManager.
                var isSuccess=DoorLockManager.GetInstance().Init();
                if ( isSuccess )
                {
                    MessageBox.Show("打开串口成功" , "信息" , MessageBoxButtons.OK , MessageBoxIcon.Information);

                }
                else
                {
                    MessageBox.Show("打开串口失败,请检查发卡器." , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Hand);
                }
            }
            catch ( Exception )
            {
                MessageBox.Show("打开串口发生异常,请检查发卡器." , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Hand);
            }
        }

        private void closePortBtn_Click( object sender , EventArgs e )
        {
            try
            {
                // EndSession pairs with Init above. Its boolean result decides which message box
                // appears.
                var isSuccess = DoorLockManager.GetInstance().EndSession();
                if ( isSuccess )
                {
                    MessageBox.Show("关闭串口成功" , "信息" , MessageBoxButtons.OK , MessageBoxIcon.Information);

                }
                else
                {
                    MessageBox.Show("关闭串口失败,请检查发卡器." , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Hand);
                }
            }
            catch ( Exception )
            {
                MessageBox.Show("关闭串口发生异常,请检查发卡器." , "错误" , MessageBoxButtons.OK , MessageBoxIcon.Hand);
            }
        }







        /// <summary>
        /// When disposing, the components container is disposed first. base.Dispose then releases
        /// the form and its child controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( this.components != null ) )
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are configured and resumed at the end, so sizes
        /// and positions are applied in one pass. groupBox1 holds the issue fields and button,
        /// groupBox2 holds the card-number box with the read and erase buttons, and the two port
        /// buttons sit on the form itself. TabIndex values do not follow the visual order
        /// (registerIdTxt is 25, guestNameTxt is 3), so the Tab key jumps around the form. The
        /// dialog has a fixed border, no maximize or minimize box, and opens centred on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            this.guestNameTxt = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.roomNoTxt = new System.Windows.Forms.TextBox();
            this.issueCardBtn = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.checkInDateDtp = new System.Windows.Forms.DateTimePicker();
            this.checkInTimeDtp = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.checkOutDateDtp = new System.Windows.Forms.DateTimePicker();
            this.label9 = new System.Windows.Forms.Label();
            this.checkOutTimeDtp = new System.Windows.Forms.DateTimePicker();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.registerIdTxt = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.roomBuildingCodeTxt = new System.Windows.Forms.TextBox();
            this.roomFloorCodeTxt = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cardNoTxt = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.eraseCardBtn = new System.Windows.Forms.Button();
            this.readCardBtn = new System.Windows.Forms.Button();
            this.openPortBtn = new System.Windows.Forms.Button();
            this.closePortBtn = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // guestNameTxt
            // 
            this.guestNameTxt.Location = new System.Drawing.Point(323 , 86);
            this.guestNameTxt.Name = "guestNameTxt";
            this.guestNameTxt.Size = new System.Drawing.Size(100 , 21);
            this.guestNameTxt.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(264 , 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53 , 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "客人姓名";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(67 , 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41 , 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "房间号";
            // 
            // roomNoTxt
            // 
            this.roomNoTxt.Location = new System.Drawing.Point(114 , 92);
            this.roomNoTxt.Name = "roomNoTxt";
            this.roomNoTxt.Size = new System.Drawing.Size(100 , 21);
            this.roomNoTxt.TabIndex = 5;
            // 
            // issueCardBtn
            // 
            this.issueCardBtn.Location = new System.Drawing.Point(323 , 184);
            this.issueCardBtn.Name = "issueCardBtn";
            this.issueCardBtn.Size = new System.Drawing.Size(80 , 33);
            this.issueCardBtn.TabIndex = 12;
            this.issueCardBtn.Text = "发  卡";
            this.issueCardBtn.UseVisualStyleBackColor = true;
            this.issueCardBtn.Click += new System.EventHandler(this.issueCardBtn_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(55 , 123);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53 , 12);
            this.label7.TabIndex = 13;
            this.label7.Text = "入住日期";
            // 
            // checkInDateDtp
            // 
            this.checkInDateDtp.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.checkInDateDtp.Location = new System.Drawing.Point(114 , 119);
            this.checkInDateDtp.Name = "checkInDateDtp";
            this.checkInDateDtp.Size = new System.Drawing.Size(100 , 21);
            this.checkInDateDtp.TabIndex = 14;
            // 
            // checkInTimeDtp
            // 
            this.checkInTimeDtp.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.checkInTimeDtp.Location = new System.Drawing.Point(323 , 114);
            this.checkInTimeDtp.Name = "checkInTimeDtp";
            this.checkInTimeDtp.ShowUpDown = true;
            this.checkInTimeDtp.Size = new System.Drawing.Size(100 , 21);
            this.checkInTimeDtp.TabIndex = 16;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(264 , 123);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53 , 12);
            this.label8.TabIndex = 15;
            this.label8.Text = "入住时间";
            // 
            // checkOutDateDtp
            // 
            this.checkOutDateDtp.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.checkOutDateDtp.Location = new System.Drawing.Point(114 , 146);
            this.checkOutDateDtp.Name = "checkOutDateDtp";
            this.checkOutDateDtp.Size = new System.Drawing.Size(100 , 21);
            this.checkOutDateDtp.TabIndex = 18;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(55 , 155);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53 , 12);
            this.label9.TabIndex = 17;
            this.label9.Text = "退房日期";
            // 
            // checkOutTimeDtp
            // 
            this.checkOutTimeDtp.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.checkOutTimeDtp.Location = new System.Drawing.Point(323 , 146);
            this.checkOutTimeDtp.Name = "checkOutTimeDtp";
            this.checkOutTimeDtp.ShowUpDown = true;
            this.checkOutTimeDtp.Size = new System.Drawing.Size(100 , 21);
            this.checkOutTimeDtp.TabIndex = 20;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(264 , 150);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53 , 12);
            this.label10.TabIndex = 19;
            this.label10.Text = "退房时间";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.registerIdTxt);
            this.groupBox1.Controls.Add(this.issueCardBtn);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.roomBuildingCodeTxt);
            this.groupBox1.Controls.Add(this.roomFloorCodeTxt);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.checkOutTimeDtp);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.checkOutDateDtp);
            this.groupBox1.Controls.Add(this.guestNameTxt);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.checkInTimeDtp);
            this.groupBox1.Controls.Add(this.roomNoTxt);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.checkInDateDtp);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Location = new System.Drawing.Point(23 , 63);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(456 , 241);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "发卡";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(55 , 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53 , 12);
            this.label5.TabIndex = 26;
            this.label5.Text = "登记单号";
            // 
            // registerIdTxt
            // 
            this.registerIdTxt.Location = new System.Drawing.Point(114 , 28);
            this.registerIdTxt.Name = "registerIdTxt";
            this.registerIdTxt.Size = new System.Drawing.Size(100 , 21);
            this.registerIdTxt.TabIndex = 25;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(264 , 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53 , 12);
            this.label4.TabIndex = 24;
            this.label4.Text = "楼层编号";
            // 
            // roomBuildingCodeTxt
            // 
            this.roomBuildingCodeTxt.Location = new System.Drawing.Point(114 , 61);
            this.roomBuildingCodeTxt.Name = "roomBuildingCodeTxt";
            this.roomBuildingCodeTxt.Size = new System.Drawing.Size(100 , 21);
            this.roomBuildingCodeTxt.TabIndex = 23;
            // 
            // roomFloorCodeTxt
            // 
            this.roomFloorCodeTxt.Location = new System.Drawing.Point(323 , 55);
            this.roomFloorCodeTxt.Name = "roomFloorCodeTxt";
            this.roomFloorCodeTxt.Size = new System.Drawing.Size(100 , 21);
            this.roomFloorCodeTxt.TabIndex = 22;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(67 , 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41 , 12);
            this.label1.TabIndex = 21;
            this.label1.Text = "楼编号";
            // 
            // cardNoTxt
            // 
            this.cardNoTxt.Location = new System.Drawing.Point(114 , 31);
            this.cardNoTxt.Name = "cardNoTxt";
            this.cardNoTxt.Size = new System.Drawing.Size(100 , 21);
            this.cardNoTxt.TabIndex = 25;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(79 , 34);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29 , 12);
            this.label6.TabIndex = 26;
            this.label6.Text = "卡号";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.eraseCardBtn);
            this.groupBox2.Controls.Add(this.readCardBtn);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cardNoTxt);
            this.groupBox2.Location = new System.Drawing.Point(23 , 310);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(456 , 81);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "读卡";
            // 
            // eraseCardBtn
            // 
            this.eraseCardBtn.Location = new System.Drawing.Point(352 , 21);
            this.eraseCardBtn.Name = "eraseCardBtn";
            this.eraseCardBtn.Size = new System.Drawing.Size(80 , 33);
            this.eraseCardBtn.TabIndex = 28;
            this.eraseCardBtn.Text = "销  卡";
            this.eraseCardBtn.UseVisualStyleBackColor = true;
            this.eraseCardBtn.Click += new System.EventHandler(this.eraseCardBtn_Click);
            // 
            // readCardBtn
            // 
            this.readCardBtn.Location = new System.Drawing.Point(266 , 21);
            this.readCardBtn.Name = "readCardBtn";
            this.readCardBtn.Size = new System.Drawing.Size(80 , 33);
            this.readCardBtn.TabIndex = 27;
            this.readCardBtn.Text = "读  卡";
            this.readCardBtn.UseVisualStyleBackColor = true;
            this.readCardBtn.Click += new System.EventHandler(this.readCardBtn_Click);
            // 
            // openPortBtn
            // 
            this.openPortBtn.Location = new System.Drawing.Point(121 , 12);
            this.openPortBtn.Name = "openPortBtn";
            this.openPortBtn.Size = new System.Drawing.Size(80 , 33);
            this.openPortBtn.TabIndex = 28;
            this.openPortBtn.Text = "打开串口";
            this.openPortBtn.UseVisualStyleBackColor = true;
            this.openPortBtn.Click += new System.EventHandler(this.openPortBtn_Click);
            // 
            // closePortBtn
            // 
            this.closePortBtn.Location = new System.Drawing.Point(233 , 12);
            this.closePortBtn.Name = "closePortBtn";
            this.closePortBtn.Size = new System.Drawing.Size(80 , 33);
            this.closePortBtn.TabIndex = 29;
            this.closePortBtn.Text = "关闭串口";
            this.closePortBtn.UseVisualStyleBackColor = true;
            this.closePortBtn.Click += new System.EventHandler(this.closePortBtn_Click);
            // 
            // TestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F , 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500 , 413);
            this.Controls.Add(this.closePortBtn);
            this.Controls.Add(this.openPortBtn);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "读写卡测试";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
