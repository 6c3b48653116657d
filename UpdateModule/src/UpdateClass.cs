using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
namespace UpdateModule
{
	/// <summary>
	/// Collects the update settings, checks them, and shows FrmUpdate as a modal window. It raises
	/// UpdateComplete or UpdateError while that window is open.
	/// </summary>
	public class UpdateClass
	{
		private string _savePath;			//保存更新文件所用的目录。
		private string _remoteUrl;			//远程服务器地址。
		private string _windowText;			//更新窗体名称。
		private Icon _windowIcon;			//更新窗体的图标。
		private ArrayList _fileList;		//需要更新文件的列表。
		/// <summary>
		/// Zero keeps FrmUpdate's own buffer size of 1024000.
		/// </summary>
		private int _bufferSize=0;			//[可选] 读取文件时使用的缓存大小。

		/// <summary>
		/// [必填] 保存更新文件所用的目录。
		/// </summary>
		public string SavePath
		{
			set{_savePath=value;}
			get{return _savePath;}
		}
		/// <summary>
		/// [必填] 远程服务器端地址。
		/// </summary>
		public string RemoteUrl
		{
			set{_remoteUrl=value;}
			get{return _remoteUrl;}
		}
		/// <summary>
		/// [可选] 更新窗体名称。
		/// </summary>
		public string WindowText
		{
			set{_windowText=value;}
			get{return _windowText;}
		}
		/// <summary>
		/// [可选] 更新窗体图标。
		/// </summary>
		public Icon WindowIcon
		{
			set{_windowIcon=value;}
			get{return _windowIcon;}
		}
		/// <summary>
		/// [必填] 需要更新的文件列表。
		/// </summary>
		public ArrayList FileList
		{
			set{_fileList=value;}
			get{return _fileList;}
		}
		/// <summary>
		/// [可选] 下载文件时设定的缓存大小。
		/// </summary>
		public int BufferSize
		{
			set{_bufferSize=value;}
			get{return _bufferSize;}
		}
		
		/// <summary>
		/// UpdateComplete事件回调函数类型。
		/// </summary>
		public delegate void UpdateCompleteHandler(object sender, UpdateEventArgs e);
		/// <summary>
		/// UpdateComplete事件。
		/// </summary>
		public event UpdateCompleteHandler UpdateComplete;
		/// <summary>
		/// UpdateError事件回调函数类型。
		/// </summary>
		public delegate void UpdateErrorHandler(object sender, UpdateEventArgs e);
		/// <summary>
		/// UpdateError事件。
		/// </summary>
		public event UpdateErrorHandler UpdateError;

		/// <summary>
		/// 无参构造函数。
		/// </summary>
		public UpdateClass()
		{
		}
		/// <summary>
		/// 构造函数1：提供最基本参数的构造函数。
		/// </summary>
		/// <param name="savePath">保存更新文件所用的目录。</param>
		/// <param name="remoteUrl">远程服务器地址。</param>
		/// <param name="fileList">需要更新文件的列表。</param>
		public UpdateClass(string savePath,string remoteUrl,ArrayList fileList)
		{
			_savePath=savePath;
			_remoteUrl=remoteUrl;
			_fileList=fileList;
		}
		/// <summary>
		/// 构造函数2：提供详细更新参数的构造函数。
		/// </summary>
		/// <param name="savePath">保存更新文件所用的目录。</param>
		/// <param name="remoteUrl">远程服务器地址。</param>
		/// <param name="windowText">更新窗体名称。</param>
		/// <param name="windowIcon">更新窗体图标。</param>
		/// <param name="fileList">需要更新文件的列表。</param>
		public UpdateClass(string savePath,string remoteUrl,string windowText,System.Drawing.Icon windowIcon,ArrayList fileList)
		{
			_savePath=savePath;
			_remoteUrl=remoteUrl;
			_windowText=windowText;
			_windowIcon=windowIcon;
			_fileList=fileList;
		}

		/// <summary>
		/// 启动自动更新。
		/// </summary>
		public void StartUpdate()	
		{
			//判断参数格式是否合法。
			if (IsVaild())
			{
				FrmUpdate frmUpdate=new FrmUpdate();
				//必填参数设置。
				frmUpdate._remoteUrl=this._remoteUrl;
				frmUpdate._savePath=this._savePath;
				frmUpdate._fileList=this._fileList;
	
				//可选项设置。
				if (_windowIcon!=null)	
				{
					frmUpdate.Icon=this._windowIcon;
				}
				// A null or empty title keeps the form's built-in caption.
				if (_windowText!=null && _windowText!="")	
				{
					frmUpdate.Text=this._windowText;
				}
				if (_bufferSize!=0)
				{
					frmUpdate._bufferSize=this._bufferSize;
				}

				//绑定相关事件。
				frmUpdate.UpdateOnError +=new EventHandler(this.UpdateOnError);
				frmUpdate.UpdateSuccessComplete +=new EventHandler(this.UpdateOnSuccess);

				// Blocks until the window closes. Both events fire during this call, before the
				// form is disposed.
				frmUpdate.ShowDialog();
				frmUpdate.Dispose();
			}
		}
		/// <summary>
		/// 更新失败处理。
		/// </summary>
		private void UpdateOnError(object sender,EventArgs e)
		{
			UpdateEventArgs ue=new UpdateEventArgs();
			// The arguments keep IsComplete false on error.
			if (UpdateError!=null)UpdateError(this,ue);
			
		}
		/// <summary>
		/// 更新成功处理。
		/// </summary>
		private void UpdateOnSuccess(object sender,EventArgs e)
		{
			UpdateEventArgs ue=new UpdateEventArgs();
			ue.IsComplete=true;
			if (UpdateComplete!=null)UpdateComplete(this,ue);
		}
		/// <summary>
		/// 检查参数的合法性。
		/// </summary>
		/// <returns>合法返回true，否则返回false。</returns>
		private bool IsVaild()	//检查参数的合法性。
		{
			string message="";
			// Every missing setting is gathered into one message instead of stopping at the first.
			if (_fileList==null || _fileList.Count==0)
			{
				message+="没有提供下载文件。\n";
			}
			if (_remoteUrl==null || _remoteUrl=="")
			{
				message+="没有提供下载地址。\n";
			}
			if (_savePath==null || _savePath=="")
			{
				message+="没有提供存储路径。\n";
			}
			else
			{
				//存放路径末尾没有'\'时补上。
				if (_savePath.LastIndexOf(@"\")!=_savePath.Length-1)
				{
					_savePath+=@"\";
				}
			}

			if (message!="")
			{
				MessageBox.Show(message,"错误信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			else
			{
				return true;
			}
		}
	}
	/// <summary>
	/// UpdateComplete事件参数。
	/// </summary>
	public class UpdateEventArgs : EventArgs
	{
		private bool _isComplete=false;		//用以确定客户端是否更新成功。
	
		/// <summary>
		/// [特有属性] 获取或设置是否更新成功。
		/// </summary>
		public bool IsComplete
		{
			get{return _isComplete;}
			set{_isComplete=value;}
		}
	}

}
