/*
 * Tests the static UserHind helpers and Skin. The helpers covered are Chinese initials, binding to
 * a ComboBox and to grid columns, a timestamp string, and the text export overloads. The export
 * test writes into an Excel folder under the test host's startup path, creating it only if absent
 * and removing only what it created. Each exported file is read as GB2312 and deleted, so later
 * exports to the same name start clean.
 */
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using valvovo;
using Xunit;

public class UserHindTests
{
    static readonly Encoding Gb2312 = Encoding.GetEncoding("gb2312");

    [Fact]
    public void ChineseSpellGivesInitialsAndKeepsOtherText()
    {
        // Each Chinese character becomes a capital initial, and other characters pass through
        // unchanged: "Vip会员8" gives "VipHY8".
        Assert.Equal("ZSHY", UserHind.GetChineseSpell("张三会员"));
        Assert.Equal("VipHY8", UserHind.GetChineseSpell("Vip会员8"));
        Assert.Equal("N", UserHind.getSpell("牛"));
    }

    [Fact]
    public void BindsComboBoxItemsAndGridColumns()
    {
        DataTable table = Stock();
        ComboBox combo = new ComboBox();
        UserHind.ComBoxBD(table, combo, " pp ");
        // Both the column name " pp " and the value "品牌甲 " come out trimmed.
        Assert.Equal(new[] { "品牌甲", "品牌乙" }, combo.Items.Cast<string>());

        DataGridView grid = new DataGridView();
        grid.Columns.Add(new DataGridViewTextBoxColumn { ToolTipText = " spbm " });
        grid.Columns.Add(new DataGridViewTextBoxColumn { ToolTipText = "pp" });
        // Each column's trimmed ToolTipText becomes its DataPropertyName.
        UserHind.DataDgvBD(grid);
        Assert.Equal(new[] { "spbm", "pp" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName));
    }

    [Fact]
    public void TimeStampIsSixteenDigits()
    {
        Assert.Matches("^[0-9]{16}$", UserHind.DataFomatStr());
    }

    [Fact]
    public void ExportsGridAndTableAsGb2312TextAndSaysWhenNothingOpensIt()
    {
        // The test host's folder stands for the program's, whose build holds an empty Excel folder.
        string excel = Path.Combine(Application.StartupPath, "Excel");
        // Records whether the test made the folder, so it deletes only a folder it made.
        bool made = !Directory.Exists(excel);
        Directory.CreateDirectory(excel);
        DataGridView grid = Grid();

        // The file name comes from the grid's Name.
        string file = Path.Combine(excel, "dgvStock.xls");
        var messages = Dialogs.Run(() => UserHind.ExportDataGridViewToExcel(grid));
        // A tab-separated header from the column header texts, then one line per row.
        Assert.Equal(new[] { "商品编码\t品牌", "A001\t品牌甲", "A002\t品牌乙" }, ReadAndDelete(file));
        // Assert.Single also fails if more than one message appears.
        Assert.StartsWith("未安装Excel无法显示", Assert.Single(messages));

        DataTable table = Stock();
        // pp keeps its default caption, its column name, so the header mixes a caption with a
        // column name.
        table.Columns["spbm"].Caption = "商品编码";
        // The file name is the title plus a space.
        file = Path.Combine(excel, "库存 .xls");
        messages = Dialogs.Run(() => UserHind.ExportDataGridViewToExcel(table, "库存"));
        // Unlike the ComboBox binding, the export keeps the trailing space of "品牌甲 ".
        Assert.Equal(new[] { "商品编码\tpp", "A001\t品牌甲 ", "A002\t品牌乙" }, ReadAndDelete(file));
        Assert.StartsWith("未安装Excel无法显示", Assert.Single(messages));

        // A grid that lets the user add rows ends with an empty row
        grid.AllowUserToAddRows = true;
        // This overload shows no message when nothing opens the file.
        Assert.Empty(Dialogs.Run(() => UserHind.ExportDataGridViewToExcel(new ArrayList { "盘点表 ", "示例门店" }, grid, new ArrayList { "合计", "2" })));
        // An empty line, the trimmed title items, the header, the rows, "\t" for the empty new-row
        // placeholder, an empty line, then the footer items.
        Assert.Equal(new[] { "", "盘点表\t示例门店", "商品编码\t品牌", "A001\t品牌甲", "A002\t品牌乙", "\t", "", "合计\t2" },
            ReadAndDelete(Path.Combine(excel, "dgvStock.xls")));
        if (made)
        {
            Directory.Delete(excel);
        }
    }

    [Fact]
    public void SkinSwitchesTheEngineOnAndOff()
    {
        // ShowFace records the skin file and turns the engine on; RemoveSkin turns it off.
        Skin.ShowFace("Calmness.ssk");
        Assert.True(Skin.skin.Active);
        Assert.Equal("Calmness.ssk", Skin.skin.SkinFile);
        Skin.RemoveSkin();
        Assert.False(Skin.skin.Active);
    }

    static DataTable Stock()
    {
        DataTable table = new DataTable();
        table.Columns.Add("spbm");
        table.Columns.Add("pp");
        // The trailing space lets the tests see which helpers trim.
        table.Rows.Add("A001", "品牌甲 ");
        table.Rows.Add("A002", "品牌乙");
        return table;
    }

    static DataGridView Grid()
    {
        // With no new-row placeholder, the first export has no trailing empty row.
        DataGridView grid = new DataGridView { Name = "dgvStock", AllowUserToAddRows = false };
        grid.Columns.Add("spbm", "商品编码");
        grid.Columns.Add("pp", "品牌");
        grid.Rows.Add("A001", "品牌甲");
        grid.Rows.Add("A002", "品牌乙");
        return grid;
    }

    static string[] ReadAndDelete(string file)
    {
        string[] lines = File.ReadAllLines(file, Gb2312);
        File.Delete(file);
        return lines;
    }
}
