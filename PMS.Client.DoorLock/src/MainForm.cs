/*
 * Main window of the door-lock interface. A timer firing every 500 ms moves every queued message
 * from the shared MessageManager into a read-only log box. A button opens TestForm modally for
 * card read/write tests.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PMS.Client.DoorLock.Manager;

namespace PMS.Client.DoorLock
{
    public class MainForm : Form
    {
        private IContainer components;

        private TextBox messageTxt;

        private Button testBtn;

        private Timer messageTimer;

        public MainForm( )
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 显示消息
        /// </summary>
        private void messageTimer_Tick( object sender , EventArgs e )
        {
            MessageManager messageManager = MessageManager.GetInstance();
            // The queue is drained fully on each tick, so messages do not wait for later ticks.
            while ( messageManager.HasMoreMessage() )
            {
                messageTxt.AppendText(messageManager.GetMessage());
            }
        }

        /// <summary>
        /// 读写卡测试
        /// </summary>
        private void testBtn_Click( object sender , EventArgs e )
        {
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so the using
            // block releases it after ShowDialog returns.
            using ( TestForm testForm = new TestForm() )
            {
                testForm.ShowDialog(this);
            }
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( this.components != null ) )
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.messageTxt = new System.Windows.Forms.TextBox();
            this.testBtn = new System.Windows.Forms.Button();
            this.messageTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // messageTxt
            // 
            this.messageTxt.Location = new System.Drawing.Point(12 , 51);
            this.messageTxt.Multiline = true;
            this.messageTxt.Name = "messageTxt";
            this.messageTxt.ReadOnly = true;
            this.messageTxt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.messageTxt.Size = new System.Drawing.Size(560 , 350);
            this.messageTxt.TabIndex = 1;
            // 
            // testBtn
            // 
            this.testBtn.Location = new System.Drawing.Point(12 , 12);
            this.testBtn.Name = "testBtn";
            this.testBtn.Size = new System.Drawing.Size(80 , 33);
            this.testBtn.TabIndex = 0;
            this.testBtn.Text = "读写卡测试";
            this.testBtn.UseVisualStyleBackColor = true;
            this.testBtn.Click += new System.EventHandler(this.testBtn_Click);
            // 
            // messageTimer
            // 
            this.messageTimer.Enabled = true;
            this.messageTimer.Interval = 500;
            this.messageTimer.Tick += new System.EventHandler(this.messageTimer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F , 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584 , 413);
            this.Controls.Add(this.messageTxt);
            this.Controls.Add(this.testBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "门锁接口";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
