/*
 * Static helpers for Windows Forms code: an initial-letter string for Chinese text, filling a
 * ComboBox from a DataTable column, binding DataGridView columns by their tooltip text, a
 * timestamp string, and exporting a grid or table as tab-separated text with an .xls extension.
 * The text helpers build results by concatenating one character or cell at a time. The three
 * export overloads share one pattern: open a file under the Excel folder of the startup directory,
 * write a header line and one line per row in gb2312, close, and report any exception in a message
 * box.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Text;
namespace valvovo
{
    /// <summary>
    /// Declared abstract with only static members, so it is used through the type name and never
    /// instantiated.
    /// </summary>
    public abstract class UserHind
    {
        /// <summary>
        /// 产生中文简拼
        /// </summary>
        /// <param name="strText">要处理的字符串</param>
        /// <returns>处理后的字符串组</returns>
        public static string GetChineseSpell(string strText)
        {
            // Runs getSpell on each character and concatenates the results; an empty string gives
            // an empty result and null throws on Length.
            int len = strText.Length;
            string myStr = "";
            for (int i = 0; i < len; i++)
            {
                myStr += getSpell(strText.Substring(i, 1));
            }
            return myStr;
        }
        /// <summary>
        /// 获取单个汉字的简拼
        /// </summary>
        /// <param name="cnChar">要处理的单个文字</param>
        /// <returns>汉字简拼</returns>
        public static string getSpell(string cnChar)
        {
            // Encodes with the code page Encoding.Default maps to, so results depend on it;
            // single-byte results such as ASCII letters and digits come back unchanged.
            byte[] arrCN = Encoding.Default.GetBytes(cnChar);
            if (arrCN.Length > 1)
            {
                int area = arrCN[0];
                int pos = arrCN[1];
                // The first two bytes form a code with the first byte high; bytes 180 and 5 give
                // 180*256+5 = 46085.
                int code = (area << 8) + pos;
                int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                // Finds the range from areacode[i] up to the next entry that holds the code and
                // returns byte 65 + i as a letter; 46085 lies in [45761, 46318) at index 2, giving
                // "C". The last range ends at 55290. A repeated boundary, such as 48119 at indices
                // 8 and 9, makes an empty range, so the later index answers for those codes.
                for (int i = 0; i < areacode.Length; i++)
                {
                    int max = 55290;
                    if (i != areacode.Length - 1) max = areacode[i + 1];
                    if (areacode[i] <= code && code < max)
                    {
                        return Encoding.Default.GetString(new byte[] { (byte)(65 + i) });
                    }
                }
                // Codes below the first entry or at 55290 and above get "*".
                return "*";
            }
            else return cnChar;
        }
        /// <summary>
        /// 数据绑定到ComBox
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="cbx">ComBox 数据源</param>
        /// <param name=" zd">指定需要要赋值的数据集</param>
        public static void ComBoxBD(DataTable dt, ComboBox cbx,string  zd)
        {
            // Appends one trimmed value per row from column zd; existing items stay, so calling it
            // twice lists each value twice.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                cbx.Items.Add(dt.Rows[i][zd.Trim()].ToString().Trim());
             }
        }
        /// <summary>
        /// DataGridview 列和数据绑定
        /// </summary>
        public static void DataDgvBD(DataGridView  dgv)
        {
            // Each column binds to the data field named in its trimmed ToolTipText; a column with
            // no tooltip text gets an empty DataPropertyName.
            for (int i = 0; i < dgv.ColumnCount; i++)
            {
                dgv.Columns[i].DataPropertyName = dgv.Columns[i].ToolTipText.Trim();
            }
            //已设数据源时重新设置，使列绑定对已有的行生效(Mono不随DataPropertyName的改变重新取值)
            if (dgv.DataSource != null)
            {
                object source = dgv.DataSource;
                dgv.DataSource = null;
                dgv.DataSource = source;
            }
        }
        /// <summary>
        /// 格式化日期为字符串
        /// </summary>
        public static string  DataFomatStr()
        {
            // Sixteen digits from the local time ending in hundredths of a second (ff), so two
            // calls within the same hundredth return the same string.
            return System.DateTime.Now.ToString("yyyyMMddHHmmssff");
        }
        public static void ExportDataGridViewToExcel(System.Collections.ArrayList Head, System.Windows.Forms.DataGridView dataGridview1, System.Collections.ArrayList Foot)
        {
            // Opened before the try, so a missing Excel folder under the startup path throws to
            // the caller instead of reaching the message box; FileMode.Create replaces an earlier
            // export of a grid with the same Name.
            System.IO.FileStream objFileStream = new System.IO.FileStream(System.Windows.Forms.Application.StartupPath + "\\Excel\\" + dataGridview1.Name + ".xls", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            System.IO.StreamWriter objStreamWriter = new System.IO.StreamWriter(objFileStream, System.Text.Encoding.GetEncoding("gb2312"));
            //写标题
            string strLine = "";
            try
            {
                string strLine2 = "";
                for (int i = 0; i < Head.Count; i++)
                {
                    if (i > 0)
                    {
                        strLine2 = strLine2 + "\t";
                    }
                    strLine2 = strLine2 + Head[i].ToString().Trim();//Excel列名

                }
                // Layout: an empty line, the Head items tab-joined, the grid header texts, one
                // line per grid row, an empty line, then the Foot items.
                objStreamWriter.WriteLine();
                objStreamWriter.WriteLine(strLine2);
                for (int i = 0; i < dataGridview1.ColumnCount; i++)
                {
                    if (i > 0)
                    {
                        strLine = strLine + "\t";
                    }
                    strLine = strLine + dataGridview1.Columns[i].HeaderText;//Excel列名

                }
                objStreamWriter.WriteLine(strLine);
                strLine = "";
                for (int k = 0; k < dataGridview1.Rows.Count; k++)
                {
                    strLine = "";

                    for (int j = 0; j < dataGridview1.Columns.Count; j++)
                    {
                        if (j > 0)
                            strLine = strLine + "\t";

                        // Convert.ToString turns a null cell into an empty string, so every line
                        // keeps the same number of tabs; the new-row placeholder, counted in
                        // Rows.Count when adding rows is allowed, exports as a line of tabs.
                        strLine = strLine + Convert.ToString(dataGridview1.Rows[k].Cells[j].Value); //Excel表格内容
                    }
                    objStreamWriter.WriteLine(strLine);//写数据
                }
                string strLine3 = "";
                for (int i2 = 0; i2 < Foot.Count; i2++)
                {
                    if (i2 > 0)
                    {
                        strLine3 = strLine3 + "\t";
                    }
                    strLine3 = strLine3 + Foot[i2].ToString().Trim();

                }
                objStreamWriter.WriteLine();
                objStreamWriter.WriteLine(strLine3);
                // Closing here flushes the writer; the finally block closes again, which streams
                // allow.
                objStreamWriter.Close();
                objFileStream.Close();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show("导出失败" + e.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question);
                return;

            }
            finally
            {
                objStreamWriter.Close();
                objFileStream.Close();
            }

        }


        public static void ExportDataGridViewToExcel(System.Windows.Forms.DataGridView dataGridview1)
        {
            string strFileName = System.Windows.Forms.Application.StartupPath + "\\Excel\\" + dataGridview1.Name + ".xls";//指定Excel文件保存路径

            System.IO.FileStream objFileStream = new System.IO.FileStream(strFileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            System.IO.StreamWriter objStreamWriter = new System.IO.StreamWriter(objFileStream, System.Text.Encoding.GetEncoding("gb2312"));

            //写标题
            string strLine = "";
            try
            {
                for (int i = 0; i < dataGridview1.ColumnCount; i++)
                {
                    if (i > 0)
                    {
                        strLine = strLine + "\t";
                    }
                    strLine = strLine + dataGridview1.Columns[i].HeaderText;//Excel列名

                }
                objStreamWriter.WriteLine(strLine);
                strLine = "";

                for (int k = 0; k < dataGridview1.Rows.Count; k++)
                {
                    strLine = "";

                    for (int j = 0; j < dataGridview1.Columns.Count; j++)
                    {
                        if (j > 0)
                            strLine = strLine + "\t";

                        strLine = strLine + Convert.ToString(dataGridview1.Rows[k].Cells[j].Value); //Excel表格内容
                    }
                    objStreamWriter.WriteLine(strLine);//写数据
                }

                objStreamWriter.Close();
                objFileStream.Close();

                // Opens the finished file with the program the system associates with .xls, after
                // the streams are closed so the data is flushed and the file released. Any
                // failure, in writing or here, shows the same message.
                System.Diagnostics.Process.Start(strFileName);

            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show("未安装Excel无法显示" + e.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question);
                return;
            }
            finally
            {
                objStreamWriter.Close();
                objFileStream.Close();
            }

        }



        public static void ExportDataGridViewToExcel(DataTable dtExcel,string Name)
        {
            // The name has a space before the extension, so Name "stock" gives "stock .xls".
            string strFileName = System.Windows.Forms.Application.StartupPath + "\\Excel\\" + Name + " .xls";//指定Excel文件保存路径

            System.IO.FileStream objFileStream = new System.IO.FileStream(strFileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            System.IO.StreamWriter objStreamWriter = new System.IO.StreamWriter(objFileStream, System.Text.Encoding.GetEncoding("gb2312"));

            //写标题
            string strLine = "";
            try
            {
                for (int i = 0; i < dtExcel.Columns.Count; i++)
                {
                    if (i > 0)
                    {
                        strLine = strLine + "\t";
                    }
                    // Caption equals ColumnName unless a caption was set.
                    strLine = strLine + dtExcel.Columns[i].Caption;//Excel列名

                }
                objStreamWriter.WriteLine(strLine);
                strLine = "";

                for (int k = 0; k < dtExcel.Rows.Count; k++)
                {
                    strLine = "";

                    for (int j = 0; j < dtExcel.Columns.Count; j++)
                    {
                        if (j > 0)
                            strLine = strLine + "\t";

                        // A DBNull field prints as an empty string.
                        strLine = strLine + dtExcel.Rows[k][j].ToString(); //Excel表格内容
                    }
                    objStreamWriter.WriteLine(strLine);//写数据
                }

                objStreamWriter.Close();
                objFileStream.Close();

                System.Diagnostics.Process.Start(strFileName);

            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show("未安装Excel无法显示" + e.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Question);
                return;
            }
            finally
            {
                objStreamWriter.Close();
                objFileStream.Close();
            }

        }
    }
}
