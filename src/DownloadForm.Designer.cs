namespace ServiceManagerApp
{
    partial class DownloadForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnReleaseNote;
        private System.Windows.Forms.Label lblRemTime;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.ProgressBar probarDownload;
        private System.Windows.Forms.Label lblVersionT;
        private System.Windows.Forms.Label lblSpeed;
        private System.Windows.Forms.Label lblRecvSize;
        private System.Windows.Forms.Label lblPassTime;
        private System.Windows.Forms.Label lblProgramT;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblProgram;
        private System.Windows.Forms.Label lblFileNameT;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblRemTimeT;
        private System.Windows.Forms.Label lblFileSize;
        private System.Windows.Forms.Label lblRecvSizeT;
        private System.Windows.Forms.Label lblSpeedT;
        private System.Windows.Forms.Label lblPassTimeT;
        private System.Windows.Forms.Label lblFileSizeT;
        private System.Windows.Forms.Timer timerCloseCheck;

        /// <summary>
        /// 사용중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnReleaseNote = new System.Windows.Forms.Button();
            this.lblRemTime = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblPercent = new System.Windows.Forms.Label();
            this.probarDownload = new System.Windows.Forms.ProgressBar();
            this.lblVersionT = new System.Windows.Forms.Label();
            this.lblSpeed = new System.Windows.Forms.Label();
            this.lblRecvSize = new System.Windows.Forms.Label();
            this.lblPassTime = new System.Windows.Forms.Label();
            this.lblProgramT = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblProgram = new System.Windows.Forms.Label();
            this.lblFileNameT = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblRemTimeT = new System.Windows.Forms.Label();
            this.lblFileSize = new System.Windows.Forms.Label();
            this.lblRecvSizeT = new System.Windows.Forms.Label();
            this.lblSpeedT = new System.Windows.Forms.Label();
            this.lblPassTimeT = new System.Windows.Forms.Label();
            this.lblFileSizeT = new System.Windows.Forms.Label();
            this.timerCloseCheck = new System.Windows.Forms.Timer(this.components);
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnReleaseNote
            // 
            this.btnReleaseNote.Enabled = false;
            this.btnReleaseNote.Location = new System.Drawing.Point(329, 61);
            this.btnReleaseNote.Name = "btnReleaseNote";
            this.btnReleaseNote.Size = new System.Drawing.Size(355, 20);
            this.btnReleaseNote.TabIndex = 12;
            this.btnReleaseNote.Text = "없음";
            this.btnReleaseNote.UseVisualStyleBackColor = true;
            this.btnReleaseNote.Click += new System.EventHandler(this.btnReleaseNote_Click);
            // 
            // lblRemTime
            // 
            this.lblRemTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRemTime.Location = new System.Drawing.Point(535, 39);
            this.lblRemTime.Name = "lblRemTime";
            this.lblRemTime.Size = new System.Drawing.Size(149, 20);
            this.lblRemTime.TabIndex = 11;
            this.lblRemTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblPercent);
            this.groupBox2.Controls.Add(this.probarDownload);
            this.groupBox2.Location = new System.Drawing.Point(6, 187);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(690, 51);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            // 
            // lblPercent
            // 
            this.lblPercent.Location = new System.Drawing.Point(10, 31);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(674, 17);
            this.lblPercent.TabIndex = 9;
            this.lblPercent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // probarDownload
            // 
            this.probarDownload.Location = new System.Drawing.Point(10, 16);
            this.probarDownload.Maximum = 1000;
            this.probarDownload.Name = "probarDownload";
            this.probarDownload.Size = new System.Drawing.Size(674, 12);
            this.probarDownload.TabIndex = 0;
            // 
            // lblVersionT
            // 
            this.lblVersionT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblVersionT.Location = new System.Drawing.Point(10, 37);
            this.lblVersionT.Name = "lblVersionT";
            this.lblVersionT.Size = new System.Drawing.Size(150, 20);
            this.lblVersionT.TabIndex = 8;
            this.lblVersionT.Text = "Version";
            this.lblVersionT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSpeed
            // 
            this.lblSpeed.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSpeed.Location = new System.Drawing.Point(166, 61);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(149, 20);
            this.lblSpeed.TabIndex = 9;
            this.lblSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRecvSize
            // 
            this.lblRecvSize.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRecvSize.Location = new System.Drawing.Point(535, 17);
            this.lblRecvSize.Name = "lblRecvSize";
            this.lblRecvSize.Size = new System.Drawing.Size(149, 20);
            this.lblRecvSize.TabIndex = 10;
            this.lblRecvSize.Text = "0";
            this.lblRecvSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPassTime
            // 
            this.lblPassTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPassTime.Location = new System.Drawing.Point(166, 39);
            this.lblPassTime.Name = "lblPassTime";
            this.lblPassTime.Size = new System.Drawing.Size(149, 20);
            this.lblPassTime.TabIndex = 8;
            this.lblPassTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblProgramT
            // 
            this.lblProgramT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblProgramT.Location = new System.Drawing.Point(10, 15);
            this.lblProgramT.Name = "lblProgramT";
            this.lblProgramT.Size = new System.Drawing.Size(150, 20);
            this.lblProgramT.TabIndex = 7;
            this.lblProgramT.Text = "Program 명";
            this.lblProgramT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblFileName);
            this.groupBox3.Controls.Add(this.lblVersion);
            this.groupBox3.Controls.Add(this.lblProgram);
            this.groupBox3.Controls.Add(this.lblFileNameT);
            this.groupBox3.Controls.Add(this.lblVersionT);
            this.groupBox3.Controls.Add(this.lblProgramT);
            this.groupBox3.Location = new System.Drawing.Point(6, 15);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(690, 88);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            // 
            // lblFileName
            // 
            this.lblFileName.AutoEllipsis = true;
            this.lblFileName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFileName.Location = new System.Drawing.Point(166, 59);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(518, 20);
            this.lblFileName.TabIndex = 12;
            this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblVersion
            // 
            this.lblVersion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblVersion.Location = new System.Drawing.Point(166, 37);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(518, 20);
            this.lblVersion.TabIndex = 11;
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblProgram
            // 
            this.lblProgram.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblProgram.Location = new System.Drawing.Point(166, 15);
            this.lblProgram.Name = "lblProgram";
            this.lblProgram.Size = new System.Drawing.Size(518, 20);
            this.lblProgram.TabIndex = 10;
            this.lblProgram.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFileNameT
            // 
            this.lblFileNameT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFileNameT.Location = new System.Drawing.Point(10, 59);
            this.lblFileNameT.Name = "lblFileNameT";
            this.lblFileNameT.Size = new System.Drawing.Size(150, 20);
            this.lblFileNameT.TabIndex = 9;
            this.lblFileNameT.Text = "파일이름";
            this.lblFileNameT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnReleaseNote);
            this.groupBox1.Controls.Add(this.lblRemTime);
            this.groupBox1.Controls.Add(this.lblSpeed);
            this.groupBox1.Controls.Add(this.lblRecvSize);
            this.groupBox1.Controls.Add(this.lblPassTime);
            this.groupBox1.Controls.Add(this.lblRemTimeT);
            this.groupBox1.Controls.Add(this.lblFileSize);
            this.groupBox1.Controls.Add(this.lblRecvSizeT);
            this.groupBox1.Controls.Add(this.lblSpeedT);
            this.groupBox1.Controls.Add(this.lblPassTimeT);
            this.groupBox1.Controls.Add(this.lblFileSizeT);
            this.groupBox1.Location = new System.Drawing.Point(6, 100);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(690, 90);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            // 
            // lblRemTimeT
            // 
            this.lblRemTimeT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRemTimeT.Location = new System.Drawing.Point(329, 39);
            this.lblRemTimeT.Name = "lblRemTimeT";
            this.lblRemTimeT.Size = new System.Drawing.Size(200, 20);
            this.lblRemTimeT.TabIndex = 7;
            this.lblRemTimeT.Text = "남은시간";
            this.lblRemTimeT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFileSize
            // 
            this.lblFileSize.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFileSize.Location = new System.Drawing.Point(166, 17);
            this.lblFileSize.Name = "lblFileSize";
            this.lblFileSize.Size = new System.Drawing.Size(149, 20);
            this.lblFileSize.TabIndex = 7;
            this.lblFileSize.Text = "0";
            this.lblFileSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblRecvSizeT
            // 
            this.lblRecvSizeT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRecvSizeT.Location = new System.Drawing.Point(329, 17);
            this.lblRecvSizeT.Name = "lblRecvSizeT";
            this.lblRecvSizeT.Size = new System.Drawing.Size(200, 20);
            this.lblRecvSizeT.TabIndex = 6;
            this.lblRecvSizeT.Text = "받은크기";
            this.lblRecvSizeT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSpeedT
            // 
            this.lblSpeedT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSpeedT.Location = new System.Drawing.Point(10, 61);
            this.lblSpeedT.Name = "lblSpeedT";
            this.lblSpeedT.Size = new System.Drawing.Size(150, 20);
            this.lblSpeedT.TabIndex = 5;
            this.lblSpeedT.Text = "전송속도";
            this.lblSpeedT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPassTimeT
            // 
            this.lblPassTimeT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPassTimeT.Location = new System.Drawing.Point(10, 39);
            this.lblPassTimeT.Name = "lblPassTimeT";
            this.lblPassTimeT.Size = new System.Drawing.Size(150, 20);
            this.lblPassTimeT.TabIndex = 4;
            this.lblPassTimeT.Text = "경과시간";
            this.lblPassTimeT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFileSizeT
            // 
            this.lblFileSizeT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFileSizeT.Location = new System.Drawing.Point(10, 17);
            this.lblFileSizeT.Name = "lblFileSizeT";
            this.lblFileSizeT.Size = new System.Drawing.Size(150, 20);
            this.lblFileSizeT.TabIndex = 3;
            this.lblFileSizeT.Text = "파일크기";
            this.lblFileSizeT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timerCloseCheck
            // 
            this.timerCloseCheck.Tick += new System.EventHandler(this.timerCloseCheck_Tick);
            // 
            // DownloadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(703, 252);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Name = "DownloadForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DownloadForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDownload_FormClosing);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
