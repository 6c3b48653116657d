/*
 * Downloads each name in _fileList from _remoteUrl into _savePath on a worker thread started when
 * the form loads, passing every UI change back through Invoke with the private delegates. The
 * current bar counts the bytes of one file and the total bar counts finished files. Cancel only
 * sets _bCancel, which the read loop checks between chunks; UpdateCancel then stops the thread,
 * empties the save directory and closes the form. The caller must set the internal fields and both
 * handlers before showing the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace UpdateModule
{
	/// <summary>
	/// Window update form,for download file.
	/// </summary>
	internal class FrmUpdate : System.Windows.Forms.Form
	{
		internal string _savePath;
		internal string _remoteUrl;
		internal ArrayList _fileList;
		/// <summary>
		/// Size in bytes of each ReadBytes request.
		/// </summary>
		internal int _bufferSize=1024000;
		internal EventHandler UpdateOnError;
		internal EventHandler UpdateSuccessComplete;


		private System.Windows.Forms.Label lbProgress;
		private System.Windows.Forms.ProgressBar pgbCurrentProgress;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar pgbTotalProgress;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnConfirm;
		private System.Threading.Thread _threadDownloadFile;
		
		private delegate void UpdateProgressInvoke(string text,int progressValue);
		private delegate void UpdateProgressMaximumInvoke(int max);
		private delegate void UpdateTotalProgressInvoke();
		private delegate void UpdateErrorInvoke();
		private delegate void UpdateCompleteInvoke();
		private delegate void UpdateCancelInvoke();

		private bool _bComplete=false;
		private bool _bCancel=false;

		public FrmUpdate()
		{
			InitializeComponent();
		}

		private void FrmUpdate_Load(object sender, System.EventArgs e)
		{
			// The total bar ends full after every file succeeds, because each successful Download
			// adds one.
			pgbTotalProgress.Maximum=_fileList.Count;
			_threadDownloadFile=new System.Threading.Thread(new System.Threading.ThreadStart(this.DownloadFile));
			_threadDownloadFile.Start();
		}
		/// <summary>
		/// Update current progress. 更新当前进度
		/// </summary>
		/// <param name="text">Update text. 显示的提示语。</param>
		/// <param name="progressValue">Update value. 进度的数据。</param>
		private void UpdateProgress(string text,int progressValue)
		{
			// Adds instead of setting, so the value is the running byte count of this file,
			// against the Maximum that UpdateProgressMaximum sets from ContentLength.
			pgbCurrentProgress.Value+=progressValue;
			lbProgress.Text=text;
		}

		private void UpdateProgressMaximum(int max)
		{
			pgbCurrentProgress.Maximum=max;
			pgbCurrentProgress.Value=0;//初始化显示下载进度
		}

		private void UpdateTotalProgress()
		{
			pgbTotalProgress.Value+=1;
		}

		private void UpdateError()
		{
			UpdateOnError(null,null);
			// With cancel disabled, FrmUpdate_FormClosing lets this Close go through instead of
			// turning it into a cancel request.
			btnCancel.Enabled=false;//下载已停止，关闭窗体而不是取消
			this.Close();
		}
		private void UpdateComplete()
		{
			lbProgress.Text="下载完成，请点击确定执行相关操作。";
			btnConfirm.Enabled=true;
			// Disabling cancel lets the confirm button's Close go through; _bComplete is already
			// true, so closing raises UpdateSuccessComplete.
			btnCancel.Enabled=false;
		}

		private void UpdateCancel()
		{
			// Runs on the UI thread while the worker is blocked in its Invoke call. Every
			// subdirectory and file under _savePath is then deleted, not only the files this form
			// wrote.
			_threadDownloadFile.Abort();
			System.Threading.Thread.Sleep(200);
			//Delete directory and files in update directory.
			System.IO.DirectoryInfo updateDirectoryInfo=new System.IO.DirectoryInfo(_savePath);	//Get infomation about update directory.
			System.IO.DirectoryInfo [] dirInfoArray=updateDirectoryInfo.GetDirectories();		//Get directory list in update directory.
			foreach(System.IO.DirectoryInfo dirInfo in dirInfoArray)
			{
				dirInfo.Delete(true);
			}
			System.IO.FileInfo [] fileInfoArray=updateDirectoryInfo.GetFiles();					//Get file list in update directory.
			foreach(System.IO.FileInfo fileInfo in fileInfoArray)
			{
				fileInfo.Delete();
			}
			this.Close();
		}

		private void DownloadFile()
		{
			foreach(string fileName in _fileList)
			{
				
				// The first failure stops the loop, and files already saved stay on disk.
				if (!Download(fileName))
				{					
					UpdateErrorInvoke updateEI=new UpdateErrorInvoke(this.UpdateError);
					this.Invoke(updateEI);
					return;
				}
				UpdateTotalProgressInvoke utpi=new UpdateTotalProgressInvoke(this.UpdateTotalProgress);
				this.Invoke(utpi);
			}
			// Set before the form can be closed, so FrmUpdate_FormClosing sees it.
			_bComplete=true;
			UpdateCompleteInvoke uci=new UpdateCompleteInvoke(this.UpdateComplete);
			this.Invoke(uci);
		}

		private bool Download(string fileName)
		{
			// Plain concatenation, which relies on UpdateClass.IsVaild having added a trailing
			// backslash to _savePath.
			string remoteFile=_remoteUrl+fileName;
			string saveFile=_savePath+fileName;
			System.Net.WebResponse rep=null;
			try
			{
				if (_savePath!="")
				{
					int fileSize;
					System.Net.WebRequest req=System.Net.WebRequest.Create(remoteFile);
					rep=req.GetResponse();

					// This response only supplies the length. The data comes from a second request
					// made through WebClient.OpenRead.
					fileSize=(int)rep.ContentLength;
					UpdateProgressMaximumInvoke upmi=new UpdateProgressMaximumInvoke(this.UpdateProgressMaximum);
					this.Invoke(upmi,new object[]{fileSize});
					System.Net.WebClient wc=new System.Net.WebClient();
					System.IO.BinaryReader br=new System.IO.BinaryReader(wc.OpenRead(remoteFile));
					byte[] fileBuffer=new byte[_bufferSize];
					// Whole kilobytes for the label, e.g. 2,500,000 / 1024 = 2441.
					int totalSize=fileSize/1024;
					int currentSize=0;
					int everySize=0;
					System.IO.FileStream fs;
					try
					{
						fs=new System.IO.FileStream(saveFile,System.IO.FileMode.Create);
					}
					catch
					{
						MessageBox.Show("下载文件："+fileName+"发生错误。\n本机没有找到提供的存储路径。","错误信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
						br.Close();
						rep.Close();
						req.Abort();
						return false;
					}
					UpdateProgressInvoke upi=new UpdateProgressInvoke(this.UpdateProgress);
					while (!_bCancel)
					{
						Application.DoEvents();
						// Returns at most the requested length and fewer bytes near the end of the
						// stream. Because fileBuffer is reassigned, the next request asks for this
						// chunk's length.
						fileBuffer=br.ReadBytes(fileBuffer.Length);
						if (fileBuffer.Length==0)
						{
							// An empty read before ContentLength bytes arrive means the stream
							// ended early. This IOException reaches the outer catch, which reports
							// the error and returns false.
							throw new System.IO.EndOfStreamException("服务器返回的数据不完整。");
						}
						fs.Write(fileBuffer,0,fileBuffer.Length);
						fs.Flush();
						currentSize+=fileBuffer.Length;
						fileSize-=fileBuffer.Length;
						everySize=currentSize/1024;
						this.Invoke(upi,new object[]{"正在下载文件："+fileName+"("+everySize.ToString()+"/"+totalSize.ToString()+"KB)",fileBuffer.Length});
						// For example, 2,500,000 bytes with the default buffer arrive as 1,024,000
						// + 1,024,000 + 452,000, and fileSize reaches 0.
						if (fileSize<=0)
						{
							break;
						}
					}
					fs.Close();
					br.Close();
					rep.Close();
					req.Abort();
					// Returns only if UpdateCancel does not end this thread first.
					if (_bCancel)
					{
						UpdateCancelInvoke uci=new UpdateCancelInvoke(this.UpdateCancel);
						this.Invoke(uci);
					}
					return true;
				}
				else{return false;}
			}
			catch(Exception e) when (e is System.Net.WebException || e is System.IO.IOException)
			{
				// Only web and IO exceptions are handled here; any other exception leaves the
				// method.
				if (rep!=null) rep.Close();
				MessageBox.Show("下载文件："+fileName+"发生错误。\n"+e.Message,"错误信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}



		#region Form Code
		private System.ComponentModel.IContainer components = null;//声明组件
		private void InitializeComponent()
		{
			this.lbProgress = new System.Windows.Forms.Label();
			this.pgbCurrentProgress = new System.Windows.Forms.ProgressBar();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.pgbTotalProgress = new System.Windows.Forms.ProgressBar();
			this.label2 = new System.Windows.Forms.Label();
			this.btnConfirm = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbProgress
			// 
			this.lbProgress.AutoSize = true;
			this.lbProgress.BackColor = System.Drawing.Color.Transparent;
			this.lbProgress.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lbProgress.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbProgress.Location = new System.Drawing.Point(8, 16);
			this.lbProgress.Name = "lbProgress";
			this.lbProgress.Size = new System.Drawing.Size(149, 12);
			this.lbProgress.TabIndex = 5;
			this.lbProgress.Text = "请稍后，正在连接服务器…";
			// 
			// pgbCurrentProgress
			// 
			this.pgbCurrentProgress.Location = new System.Drawing.Point(79, 38);
			this.pgbCurrentProgress.Name = "pgbCurrentProgress";
			this.pgbCurrentProgress.Size = new System.Drawing.Size(215, 17);
			this.pgbCurrentProgress.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(220, 90);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 22);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 42);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 6;
			this.label1.Text = "当前进度：";
			// 
			// pgbTotalProgress
			// 
			this.pgbTotalProgress.Location = new System.Drawing.Point(79, 64);
			this.pgbTotalProgress.Name = "pgbTotalProgress";
			this.pgbTotalProgress.Size = new System.Drawing.Size(215, 17);
			this.pgbTotalProgress.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 68);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 12);
			this.label2.TabIndex = 8;
			this.label2.Text = "总体进度：";
			// 
			// btnConfirm
			// 
			this.btnConfirm.Enabled = false;
			this.btnConfirm.Location = new System.Drawing.Point(130, 90);
			this.btnConfirm.Name = "btnConfirm";
			this.btnConfirm.Size = new System.Drawing.Size(75, 22);
			this.btnConfirm.TabIndex = 9;
			this.btnConfirm.Text = "确定";
			this.btnConfirm.UseVisualStyleBackColor = true;
			this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
			// 
			// FrmUpdate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(305, 120);
			this.Controls.Add(this.lbProgress);
			this.Controls.Add(this.btnConfirm);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pgbTotalProgress);
			this.Controls.Add(this.pgbCurrentProgress);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmUpdate";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "自动更新程序";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmUpdate_FormClosing);
			this.Load += new System.EventHandler(this.FrmUpdate_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

 
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The download stops only at the loop's next check, between chunks.
			_bCancel=true;
			btnCancel.Enabled=false;
		}

		private void btnConfirm_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FrmUpdate_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// While the download runs, closing becomes a cancel request and the form stays open
			// until UpdateCancel closes it.
			if (btnCancel.Enabled)
			{
				_bCancel=true;
				btnCancel.Enabled=false;
				e.Cancel=true;
			}
			if (_bComplete)
			{
				UpdateSuccessComplete(null,null);
			}
		}




	}
}
