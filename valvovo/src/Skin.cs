using System.Windows.Forms;
using Sunisoft.IrisSkin;

namespace valvovo
{
	/// <summary>
	/// 处理界面风格信息的类
	/// </summary>
	class Skin
	{	//界面风格类的实例
		/// <summary>
		/// One shared engine serves every call, so ShowFace swaps the file on the same instance.
		/// </summary>
		public static SkinEngine skin =new SkinEngine();
		/// <summary>
		/// 将皮肤文件装入进程使用中
		/// </summary>
		/// <param name="sskFileName">皮肤文件名称，
		/// 一般是*.SSK</param>
		public static void ShowFace (string sskFileName)
		{	//指定皮肤文件
			skin.SkinFile = sskFileName;
			//将皮肤文件装入进程使用中
			skin.Active   = true;
		}
		/// <summary>
		/// 移去皮肤文件，恢复WIndows标准风格
		/// </summary>
		public static void RemoveSkin()
		{
			// skin is public and can be reassigned, so null is checked.
			if (skin==null)
			{}
			else
			{
				skin.Active   = false;
			}
		}
		/// <summary>
		/// 手工选择皮肤文件
		/// </summary>
		public static void ChangeSkin()
		{	//新建一个窗口
			OpenFileDialog dlg=new OpenFileDialog();
			//设置打开的窗口
			dlg.Title = "切换皮肤--请选择皮肤文件";
			dlg.FileName="";
			//设置打开的窗口类型
			dlg.Filter="皮肤文件(*.SSK)|*.ssk";
			// Cancel keeps the current skin.
			if (dlg.ShowDialog()==DialogResult.OK)
				//将皮肤文件装入
				ShowFace (dlg.FileName);
		}
	}
}
