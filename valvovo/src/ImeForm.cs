/*
 * A form base class whose constructor turns on the input method, half-width.
 */
using System.Windows.Forms;

namespace valvovo
{
    /// <summary>
    /// 打开时输入法为开启、半角状态的窗体基类
    /// </summary>
    public class ImeForm : Form
    {
        public ImeForm()
        {
            this.ImeMode = ImeMode.OnHalf;
        }
    }
}
