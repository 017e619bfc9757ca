namespace PdfMerging
{
    partial class Merging
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridView dgvFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFullPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPages;
        private System.Windows.Forms.Button btnAddFile;
        private System.Windows.Forms.Button btnMerge;

        /// <summary>
        /// 置放
        /// </summary>
        /// <param name="disposing">置放标识</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }// end Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvFiles = new System.Windows.Forms.DataGridView();
            this.colFullPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPages = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAddFile = new System.Windows.Forms.Button();
            this.btnMerge = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)( this.dgvFiles )).BeginInit();
            this.SuspendLayout();
            // 
            // dgvFiles
            // 
            this.dgvFiles.AllowUserToAddRows = false;
            this.dgvFiles.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] { this.colFullPath, this.colPages } );
            this.dgvFiles.Location = new System.Drawing.Point(12, 12);
            this.dgvFiles.Name = "dgvFiles";
            this.dgvFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFiles.Size = new System.Drawing.Size(769, 300);
            this.dgvFiles.TabIndex = 0;
            // 
            // colFullPath
            // 
            this.colFullPath.HeaderText = "文件";
            this.colFullPath.Name = "colFullPath";
            this.colFullPath.ReadOnly = true;
            this.colFullPath.Width = 500;
            // 
            // colPages
            // 
            this.colPages.HeaderText = "页码（空白为全部）";
            this.colPages.Name = "colPages";
            this.colPages.Width = 200;
            // 
            // btnAddFile
            // 
            this.btnAddFile.Location = new System.Drawing.Point(12, 325);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(100, 34);
            this.btnAddFile.TabIndex = 1;
            this.btnAddFile.Text = "添加文件";
            this.btnAddFile.UseVisualStyleBackColor = true;
            this.btnAddFile.Click += new System.EventHandler( this.btnAddFile_Click );
            // 
            // btnMerge
            // 
            this.btnMerge.Location = new System.Drawing.Point(681, 325);
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.Size = new System.Drawing.Size(100, 34);
            this.btnMerge.TabIndex = 2;
            this.btnMerge.Text = "合并";
            this.btnMerge.UseVisualStyleBackColor = true;
            this.btnMerge.Click += new System.EventHandler( this.btnMerge_Click );
            // 
            // Merging
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 20F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 793, 371 );
            this.Controls.Add( this.btnMerge );
            this.Controls.Add( this.btnAddFile );
            this.Controls.Add( this.dgvFiles );
            this.Font = new System.Drawing.Font( "Meiryo UI", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 134 )) );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding( 4, 5, 4, 5 );
            this.MaximizeBox = false;
            this.Name = "Merging";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF合并";
            ((System.ComponentModel.ISupportInitialize)( this.dgvFiles )).EndInit();
            this.ResumeLayout( false );

        }

        #endregion
    }
}
