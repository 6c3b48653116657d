/*
 * Tests the stock-count data classes against a new database file for each test. The constructor
 * makes a unique temp folder, points the data-directory token and the static OleDb connection
 * string at it, and Dispose deletes the folder. Tests write rows through the classes and read them
 * back through their list queries. Lines flattens the first result table into pipe-joined strings,
 * so a whole result set compares in one assert. The last test checks that refused SQL throws out
 * of DbHelperOleDb and leaves no handle on the file.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using valvovo;
using valvovo.Inventory;
using Xunit;

/// <summary>The stock-count database: its three data classes through DbHelperOleDb and the OleDb stand-in, on a new file.</summary>
public class StockCountTests : IDisposable
{
    /// <summary>
    /// Two count times on one day, First the earlier, so two counts of one product can be told
    /// apart by time, as DeleteBytime needs.
    /// </summary>
    static readonly DateTime First = new DateTime(2024, 4, 1, 9, 30, 0), Second = new DateTime(2024, 4, 1, 15, 0, 0);
    /// <summary>
    /// A new folder per test instance, so no test sees another's rows.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "valvovo-pd-" + Guid.NewGuid().ToString("N"));
    readonly string file;

    public StockCountTests()
    {
        Directory.CreateDirectory(folder);
        file = Path.Combine(folder, "pd.mdb");
        // the form valvovo.exe.config gives, with the data directory moved to the test's folder
        AppDomain.CurrentDomain.SetData("DataDirectory", folder);
        // The connection string is static and shared, so each test's constructor sets it again
        // before any data class reads it.
        StaticIni.ConnStringOledb = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\pd.mdb";
    }

    public void Dispose()
    {
        // The recursive delete also removes the database file.
        Directory.Delete(folder, true);
    }

    static string[] Lines(DataSet ds, params string[] columns)
    {
        // Convert.ToString turns DBNull into "" and prints numbers without padding, so a row with
        // spbm A1 and pdsl 9 becomes "A1|9".
        return ds.Tables[0].Rows.Cast<DataRow>().Select(r => string.Join("|", columns.Select(c => Convert.ToString(r[c])))).ToArray();
    }

    static InventoryCheckLine Line(string voucher, string code, int counted, DateTime time)
    {
        // Only voucher, code, count and time vary; every line has stock 10, which the sums and
        // differences below are worked from.
        return new InventoryCheckLine { VoucherNumber = voucher, ProductCode = code, Brand = "品牌甲", StockQuantity = 10,
            CountedQuantity = counted, CountTime = time, WarehouseName = "总仓", UnitCost = 12.5m };
    }

    [Fact]
    public void CheckLinesSumCountsAgainstStock()
    {
        // A1 is counted twice, 4 then 5, and B1 once.
        Line("PD1", "A1", 4, First).Add();
        Line("PD1", "A1", 5, Second).Add();
        Line("PD1", "B1", 10, First).Add();
        InventoryCheckLine lines = new InventoryCheckLine();

        // Grouped per product: A1 has pdsl 4+5=9 against kcsl 10, so py is -1; B1 has 10 against
        // 10, so py is 0. The sort makes the comparison independent of query order.
        Assert.Equal(new[] { "A1|品牌甲|10|9|-1", "B1|品牌甲|10|10|0" },
            Lines(lines.GetList("ckmc='总仓'"), "spbm", "pp", "kcsl", "pdsl", "py").OrderBy(s => s));
        // The sum runs over detail lines, not products, so kcsl is 10×3=30 and pdsl is 4+5+10=19.
        Assert.Equal(new[] { "30|19" }, Lines(lines.GetListSum(""), "kcsl", "pdsl"));
        // Per line, yy is pdsl minus kcsl: 5-10=-5, 4-10=-6, 10-10=0.
        Assert.Equal(new[] { "A1|5|-5", "A1|4|-6", "B1|10|0" }.OrderBy(s => s),
            Lines(lines.GetListMx("pddh='PD1'"), "spbm", "pdsl", "yy").OrderBy(s => s));

        // Only A1's First line goes; its Second line and B1 stay.
        lines.DeleteBytime("A1", First);
        Assert.Equal(new[] { "A1|5", "B1|10" }, Lines(lines.GetListMx(""), "spbm", "pdsl").OrderBy(s => s));
    }

    [Fact]
    public void CheckLineLoadsCountsMoreChangesAndDeletes()
    {
        Line("PD2", "C1", 3, First).Add();
        InventoryCheckLine line = new InventoryCheckLine("PD2", "C1");
        Assert.Equal(new object[] { "品牌甲", 10, 3, First, 12.5m, "总仓" },
            new object[] { line.Brand, line.StockQuantity, line.CountedQuantity, line.CountTime, line.UnitCost, line.WarehouseName });

        // Both arguments are 2, so this shows the count rising from 3 to 5 and the difference
        // reading 2, not which argument feeds which.
        line.Updatepdsl(2, 2, "C1");
        // Reloaded, so the assert checks what was stored rather than the object's fields.
        line = new InventoryCheckLine("PD2", "C1");
        Assert.Equal(new[] { 5, 2 }, new[] { line.CountedQuantity, line.DifferenceQuantity });
        line.Color = "红";
        line.Update();
        Assert.Equal("红", new InventoryCheckLine("PD2", "C1").Color);

        Line("PD2", "C2", 1, First).Add();
        // Deletes by warehouse and code, so C2 in the same warehouse stays.
        line.Delete("总仓", "C1");
        Assert.Equal(new[] { "C2" }, Lines(line.GetListMx(""), "spbm"));
        line.DeleteAll();
        Assert.Empty(Lines(line.GetListMx(""), "spbm"));
    }

    [Fact]
    public void LocalProductsListNewestFirst()
    {
        spxxOledb product = new spxxOledb { ProductCode = "L1", Brand = "品牌乙", Year = "2024", ProductName = "裙子", RetailPrice = 259m };
        // Add returns the number of rows written.
        Assert.Equal(1, product.Add());
        new spxxOledb { ProductCode = "L2", Brand = "品牌丙", RetailPrice = 99m }.Add();
        // L2 was added after L1 and is listed first.
        Assert.Equal(new[] { "L2|品牌丙|99", "L1|品牌乙|259" }, Lines(product.GetList(""), "spbm", "pp", "lsj"));

        product.ProductCode = "L3";
        // Update takes the old code, so the row keeps its other fields under the new code L3.
        Assert.Equal(1, product.Update("L1"));
        Assert.Equal(new[] { "L3|2024|裙子" }, Lines(product.GetList("spbm='L3'"), "spbm", "year", "spms"));
        product.Delete("L3");
        Assert.Equal(new[] { "L2" }, Lines(product.GetList(""), "spbm"));
    }

    [Fact]
    public void ProductsNotCountedYetAreMarkedCounted()
    {
        new wpdspOledb { ProductCode = "W1", Brand = "品牌甲", StockQuantity = 6, WarehouseName = "总仓", ProductName = "外套" }.Add();
        new wpdspOledb { ProductCode = "W2", Brand = "品牌乙", StockQuantity = 2, WarehouseName = "总仓" }.Add();
        wpdspOledb read = new wpdspOledb("W1");
        Assert.Equal(new object[] { "品牌甲", 6, "总仓", "外套", false },
            new object[] { read.Brand, read.StockQuantity, read.WarehouseName, read.ProductName, read.IsCounted });

        // Only W1 is marked; W2 is checked next and stays unmarked.
        read.updatepd(true, "W1");
        Assert.True(new wpdspOledb("W1").IsCounted);
        Assert.False(new wpdspOledb("W2").IsCounted);
        read.StockQuantity = 7;
        // Writes to the row of read's own code, W1.
        read.Update();
        Assert.Equal(7, new wpdspOledb("W1").StockQuantity);

        read.Delete("W1");
        Assert.Equal(new[] { "W2" }, Lines(read.GetList(""), "spbm"));
        read.DeleteAll();
        Assert.Empty(Lines(read.GetList(""), "spbm"));
    }

    [Fact]
    public void RefusedSqlReachesTheCallerAndLeavesNoOpenConnection()
    {
        // ThrowsAny, because the exception type comes from the provider.
        Assert.ThrowsAny<Exception>(() => DbHelperOleDb.Query("select nosuchcolumn from pdbmx"));
        Assert.ThrowsAny<Exception>(() => DbHelperOleDb.ExecuteSql("delete from nosuchtable"));
        // Every entry in /proc/self/fd links to a file this process holds open. None pointing at
        // the database shows the connections closed even though both calls failed.
        Assert.DoesNotContain(new DirectoryInfo("/proc/self/fd").GetFileSystemInfos(), fd => Target(fd) == file);
        // The file still works after the failures: deleting from the empty table affects 0 rows.
        Assert.Equal(0, DbHelperOleDb.ExecuteSql("delete from pdbmx"));
    }

    static string Target(FileSystemInfo fd)
    {
        try
        {
            // A descriptor that closes during the listing, or can't be read, gives null and so
            // matches no file.
            return Mono.Unix.UnixPath.ReadLink(fd.FullName);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
