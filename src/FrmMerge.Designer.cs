namespace PdfMerging
{
    partial class FrmMerge
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnSavePath;
        private System.Windows.Forms.Button btnMerge;
        private System.Windows.Forms.Label lblSvePath;
        private System.Windows.Forms.TextBox txtSavePath;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ComboBox cmbPageSize;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Usage", "CC0091:Use static method", Justification = "<挂起>" )]
        [System.Diagnostics.CodeAnalysis.SuppressMessage( "Style", "IDE0062:局部函数可设为静态", Justification = "<挂起>" )]
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnSavePath = new System.Windows.Forms.Button();
            this.btnMerge = new System.Windows.Forms.Button();
            this.lblSvePath = new System.Windows.Forms.Label();
            this.txtSavePath = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.cmbPageSize = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(152, 150);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(500, 23);
            this.progressBar1.TabIndex = 6;
            // 
            // btnSavePath
            // 
            this.btnSavePath.Location = new System.Drawing.Point(658, 50);
            this.btnSavePath.Name = "btnSavePath";
            this.btnSavePath.Size = new System.Drawing.Size(75, 34);
            this.btnSavePath.TabIndex = 12;
            this.btnSavePath.Text = "浏览";
            this.btnSavePath.UseVisualStyleBackColor = true;
            this.btnSavePath.Click += new System.EventHandler( this.btnSavePath_Click );
            // 
            // btnMerge
            // 
            this.btnMerge.Location = new System.Drawing.Point(552, 207);
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.Size = new System.Drawing.Size(100, 34);
            this.btnMerge.TabIndex = 8;
            this.btnMerge.Text = "合并文件";
            this.btnMerge.UseVisualStyleBackColor = true;
            this.btnMerge.Click += new System.EventHandler( this.btnMerge_Click );
            // 
            // lblSvePath
            // 
            this.lblSvePath.AutoSize = true;
            this.lblSvePath.Location = new System.Drawing.Point(55, 57);
            this.lblSvePath.Name = "lblSvePath";
            this.lblSvePath.Size = new System.Drawing.Size(93, 20);
            this.lblSvePath.TabIndex = 10;
            this.lblSvePath.Text = "保存位置：";
            // 
            // txtSavePath
            // 
            this.txtSavePath.BackColor = System.Drawing.SystemColors.Window;
            this.txtSavePath.Location = new System.Drawing.Point(152, 54);
            this.txtSavePath.Name = "txtSavePath";
            this.txtSavePath.Size = new System.Drawing.Size(500, 26);
            this.txtSavePath.TabIndex = 11;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(658, 207);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 34);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(55, 104);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(93, 20);
            this.lblMessage.TabIndex = 13;
            this.lblMessage.Text = "处理信息：";
            // 
            // cmbPageSize
            // 
            this.cmbPageSize.FormattingEnabled = true;
            this.cmbPageSize.Location = new System.Drawing.Point(152, 101);
            this.cmbPageSize.Name = "cmbPageSize";
            this.cmbPageSize.Size = new System.Drawing.Size(179, 28);
            this.cmbPageSize.TabIndex = 14;
            // 
            // FrmMerge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 20F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 793, 264 );
            this.Controls.Add( this.cmbPageSize );
            this.Controls.Add( this.lblMessage );
            this.Controls.Add( this.btnSavePath );
            this.Controls.Add( this.txtSavePath );
            this.Controls.Add( this.lblSvePath );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnMerge );
            this.Controls.Add( this.progressBar1 );
            this.Font = new System.Drawing.Font( "Meiryo UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 134 )) );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding( 4, 5, 4, 5 );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMerge";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "合并处理";
            this.Load += new System.EventHandler( this.FrmMerge_Load );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion
    }
}
