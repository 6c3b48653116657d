/*
 * Checks the queries that join product data into stock, sales, purchase and transfer lists; the
 * sales sums per day and per warehouse; WarehouseStock's totals; and DbHelperSQL raising
 * SqlException. Each test adds rows under its own key prefix and filters on that prefix. Lines
 * joins the chosen columns of each row with "|" through Convert.ToString, so a decimal shows its
 * stored scale, as in 199.0000.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using valvovo;
using valvovo.Inventory;
using Xunit;

/// <summary>The main database's queries that join, sum and group, and DbHelperSQL's error path.</summary>
public class QueryRuleTests
{
    static readonly DateTime Day = new DateTime(2024, 3, 5, 9, 0, 0);

    public QueryRuleTests()
    {
        TestDatabase.Use();
    }

    static string[] Lines(DataSet ds, params string[] columns)
    {
        return ds.Tables[0].Rows.Cast<DataRow>()
            .Select(r => string.Join("|", columns.Select(c => Convert.ToString(r[c]))))
            .ToArray();
    }

    static void Product(string code, string brand, decimal purchasePrice)
    {
        new ProductInfo { ProductCode = code, Brand = brand, StyleNumber = "K1", Category = "上衣", Description = "外套",
            RetailPrice = 199m, PurchasePrice = purchasePrice }.Add();
    }

    [Fact]
    public void StockListJoinsProductsAndSumsQuantities()
    {
        Product("KC1", "品牌甲", 30m);
        new InventoryItem { ProductCode = "KC1", StockQuantity = 4, CostPrice = 25m, WarehouseName = "总仓" }.Add();
        new InventoryItem { ProductCode = "KC1", StockQuantity = 2, CostPrice = 25m, WarehouseName = "分店" }.Add();
        new InventoryItem { ProductCode = "KC2", StockQuantity = 3, WarehouseName = "总仓" }.Add();
        ProductInfo product = new ProductInfo();

        // kcje is quantity times the product's PurchasePrice, not CostPrice: 4 × 30 = 120 and 2 ×
        // 30 = 60. KC2 has no product row, so it is absent from this list.
        Assert.Equal(new[] { "KC1|品牌甲|4|总仓|120|199.0000", "KC1|品牌甲|2|分店|60|199.0000" },
            Lines(product.GetListKC("a.spbm like 'KC%'"), "spbm", "pp", "kcsl", "ckmc", "kcje", "lsj"));
        // The quantity total needs no product row and covers KC2 too: 4 + 2 + 3 = 9.
        Assert.Equal(9, Convert.ToInt32(product.GetListKCSL("spbm like 'KC%'").Tables[0].Rows[0]["kcslhz"]));
    }

    [Fact]
    public void SalesAddUpPerDayAndPerWarehouse()
    {
        Sale("HZ1", Day, "总仓", 100m, 1);
        Sale("HZ2", Day.AddHours(5), "分店", 50m, 2);
        Sale("HZ3", Day.AddHours(8), "总仓", 30.5m, 1);
        Sale("HZ4", Day.AddDays(1), "总仓", 20m, 1);
        Sale("HZ5", Day.AddDays(2), "总仓", 70m, 1);
        SalesOrder orders = new SalesOrder();
        // The window spans the first two days, so HZ5, added two days after Day, is left out.
        string where = "xsdh like 'HZ%' and xsrq>='2024-03-05' and xsrq<'2024-03-07'";

        // Sales are grouped by day and warehouse: 总仓 on the first day gives 100 + 30.5 = 130.5
        // over quantities 1 + 1 = 2, HZ3 falls on the same day at 17:00, and xsrq shows the date
        // only.
        Assert.Equal(new[] { "2024-03-05|分店|50|2", "2024-03-05|总仓|130.5|2", "2024-03-06|总仓|20|1" },
            Lines(orders.GetSalesSummary(where), "xsrq", "ckmc", "ssje", "xssl").OrderBy(s => s));
        // xshzAll groups by day alone: 100 + 50 + 30.5 = 180.5 and quantities 1 + 2 + 1 = 4.
        Assert.Equal(new[] { "2024-03-05|180.5|4", "2024-03-06|20|1" },
            Lines(orders.xshzAll(where), "xsrq", "ssje", "xssl").OrderBy(s => s));
    }

    static void Sale(string number, DateTime date, string warehouse, decimal amount, int quantity)
    {
        new SalesOrder { OrderNumber = number, SaleDate = date, WarehouseName = warehouse, ActualAmount = amount, SaleQuantity = quantity }.Add();
    }

    [Fact]
    public void DetailListsJoinTheirProducts()
    {
        Product("MX1", "品牌乙", 40m);
        new SalesDetail { SalesNo = "MXS1", SalesDate = Day, ProductCode = "MX1", Quantity = 1, OriginalSalesDate = Day }.Add();
        new SalesDetail { SalesNo = "MXS2", SalesDate = Day.AddDays(1), ProductCode = "MX1", Quantity = 2, OriginalSalesDate = Day }.Add();
        // Sales lines are expected newest first, with xsrq shown with its time, and pp and spms
        // come from the joined product.
        Assert.Equal(new[] { "MXS2|2024-03-06 09:00:00|品牌乙|外套", "MXS1|2024-03-05 09:00:00|品牌乙|外套" },
            Lines(new SalesDetail().GetListMx("a.spbm='MX1'"), "xsdh", "xsrq", "pp", "spms"));

        new cgdmx { cgdh = "MXC1", spbm = "MX1", sl = 3, cgrq = Day, ckmc = "总仓" }.Add();
        // jhj comes from the product, since the line set none, and kcje is 3 × 40 = 120.
        Assert.Equal(new[] { "MXC1|MX1|品牌乙|40.0000|120" }, Lines(new cgdmx().GetListTHMX("a.cgdh='MXC1'"), "cgdh", "spbm", "pp", "jhj", "kcje"));

        new TransferDetail { TransferNo = "MXD1", ProductCode = "MX1", Quantity = 5, RetailPrice = 199m }.Add();
        Assert.Equal(new[] { "5|MX1|品牌乙|外套" }, Lines(new TransferDetail().GetListMX("a.dbdh='MXD1'"), "sl", "spbm", "pp", "spms"));
    }

    [Fact]
    public void WarehouseStockSumsSalesTransfersAndPurchases()
    {
        WarehouseStock stock = new WarehouseStock();
        stock.Add("WS1", 5, "总仓");
        // Here UpdateSL adds to the stored quantity: 5 + 2 = 7.
        stock.UpdateSL("WS1", 2, "总仓");
        Assert.Equal(new[] { "WS1|7|总仓" }, Lines(stock.GetList("spbm='WS1'"), "spbm", "kcsl", "ckmc"));

        new SalesOrder { OrderNumber = "WSX1", SaleDate = Day, WarehouseName = "分店" }.Add();
        new SalesDetail { SalesNo = "WSX1", SalesDate = Day, ProductCode = "WS1", Quantity = 2, OriginalSalesDate = Day }.Add();
        new SalesDetail { SalesNo = "WSX1", SalesDate = Day, ProductCode = "WS1", Quantity = 3, OriginalSalesDate = Day }.Add();
        new SalesDetail { SalesNo = "WSX9", SalesDate = Day, ProductCode = "WS1", Quantity = 9, OriginalSalesDate = Day }.Add();
        // Only lines whose sales order is in 分店 count: 2 + 3 = 5, while WSX9 has no order and its
        // 9 is left out.
        Assert.Equal(new[] { "WS1|5" }, Lines(stock.GetListXSD("b.ckmc='分店' and a.spbm='WS1'"), "spbm", "sl"));

        new TransferOrder { TransferNo = "WSD1", TransferDate = Day, SourceWarehouse = "总仓", TargetWarehouse = "分店" }.Add();
        new TransferDetail { TransferNo = "WSD1", ProductCode = "WS1", Quantity = 4 }.Add();
        new TransferDetail { TransferNo = "WSD1", ProductCode = "WS1", Quantity = 1 }.Add();
        // Transfer lines of orders into 分店 are summed: 4 + 1 = 5.
        Assert.Equal(new[] { "WS1|5" }, Lines(stock.GetListDBD("b.drckmc='分店' and a.spbm='WS1'"), "spbm", "sl"));

        new cgdmx { cgdh = "WSC1", spbm = "WS1", sl = 6, cgrq = Day }.Add();
        new cgdmx { cgdh = "WSC2", spbm = "WS1", sl = 4, cgrq = Day }.Add();
        // Purchase lines are summed across both orders: 6 + 4 = 10.
        Assert.Equal(new[] { "WS1|10" }, Lines(stock.GetListCGD("spbm='WS1'"), "spbm", "sl"));
    }

    [Fact]
    public void RefusedSqlRaisesSqlExceptionAndTheNextCallWorks()
    {
        // The error message must name the column the server refused.
        SqlException e = Assert.Throws<SqlException>(() => DbHelperSQL.Query("select nosuchcolumn from hy"));
        Assert.Contains("nosuchcolumn", e.Message);
        Assert.Throws<SqlException>(() => DbHelperSQL.ExecuteSql("insert into nosuchtable(a) values (@a)", new SqlParameter("@a", 1)));
        new Vendor { VendorId = "E1", VendorName = "甲" }.Add();
        new Vendor { VendorId = "E2", VendorName = "乙" }.Add();
        // After two failed calls the helper still works, and ExecuteSql returns the number of rows
        // changed, 2.
        Assert.Equal(2, DbHelperSQL.ExecuteSql("update cmz set cmzmc='丙' where cmz_id like 'E%'"));
        // GetSingle returns null when the query finds no row.
        Assert.Null(DbHelperSQL.GetSingle("select cmzmc from cmz where cmz_id=@id", new SqlParameter("@id", "none")));
    }
}
