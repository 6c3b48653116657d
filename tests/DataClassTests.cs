/*
 * Exercises each data class against the database that TestDatabase.Use prepares before every test.
 * Most tests add a row, read it back through a constructor or GetModel, change one field, call
 * Update, check the result through GetList or Exists, and then delete the row. The Rows helper
 * turns the first table of a GetList DataSet into an array so that assertions can use Single,
 * Empty and LINQ. Several tests add two rows so they can show that Delete, UpdatePwd, shengxiao or
 * a two-key Delete affect only the row named.
 */
using System;
using System.Data;
using System.Linq;
using valvovo.Inventory;
using Xunit;

/// <summary>Each data class of the main database, through the SQL Server stand-in: write, read back, change, list, delete.</summary>
public class DataClassTests
{
    /// <summary>
    /// Day carries a time of day, so the exact equality checks on read-back dates show that hours,
    /// minutes and seconds survive the round trip, not just the date.
    /// </summary>
    static readonly DateTime Day = new DateTime(2024, 3, 5, 10, 20, 30);

    /// <summary>
    /// xUnit builds a fresh instance for each test, so TestDatabase.Use runs once before every
    /// test; the tests use fixed keys such as E01 and F1 and expect them not to be present yet.
    /// </summary>
    public DataClassTests()
    {
        TestDatabase.Use();
    }

    /// <summary>
    /// Only the first table is read; an empty result gives an empty array, which the Assert.Empty
    /// checks rely on.
    /// </summary>
    static DataRow[] Rows(DataSet ds)
    {
        // Cast<DataRow> is needed because DataRowCollection is non-generic; ToArray makes the
        // result reusable by several assertions.
        return ds.Tables[0].Rows.Cast<DataRow>().ToArray();
    }

    [Fact]
    public void Clerk()
    {
        // Add returns the new row's integer id, which the rest of the test uses as the key.
        Clerk clerk = new Clerk { ClerkName = "营业员甲" };
        int id = clerk.Add();
        // A second Add is expected to return exactly one more than the first, so the ids are
        // consecutive with nothing inserted between the two calls.
        Assert.Equal(id + 1, new Clerk { ClerkName = "营业员乙" }.Add());
        Assert.Equal("营业员甲", new Clerk(id).ClerkName);
        // The initializer runs after the int constructor has loaded the row, so only ClerkName
        // differs from the stored values when Update writes them back.
        clerk = new Clerk(id) { ClerkName = "营业员丙" };
        clerk.Update();
        // GetList takes where-clause text; the raw row is checked as well, and the changed name
        // must be in column yszmc of the single row whose ysz_id is the id.
        Assert.Equal("营业员丙", Rows(clerk.GetList("ysz_id=" + id)).Single()["yszmc"]);
        Assert.True(clerk.Exists(id));
        // Delete and Exists both take the integer id; Exists turning false is the proof of
        // removal.
        clerk.Delete(id);
        Assert.False(clerk.Exists(id));
    }

    [Fact]
    public void Employee()
    {
        // Employee is keyed by the string Code rather than an id, so the return value of Add is
        // not used; 150.5m checks that a decimal with a fraction survives the round trip.
        Employee employee = new Employee { Code = "E01", Name = "王五", BirthDate = Day, Allowance = 150.5m, Phone = "139", Position = "店长" };
        employee.Add();
        Employee read = new Employee("E01");
        // Object arrays are compared element by element with boxed equality, so each value read
        // back must have the exact type expected: 150.5m as a decimal, not a double, and Day as a
        // DateTime.
        Assert.Equal(new object[] { "王五", Day, 150.5m, "店长" }, new object[] { read.Name, read.BirthDate, read.Allowance, read.Position });
        read.Phone = "137";
        read.Update();
        // GetModel fills an existing default-constructed instance in place, as an alternative to
        // the loading constructor.
        Employee model = new Employee();
        model.GetModel("E01");
        Assert.Equal("137", model.Phone);
        // The name is also checked as stored, in column ygxx_mc of the one row whose ygxx_bh is
        // E01.
        Assert.Equal("王五", Rows(model.GetList("ygxx_bh='E01'")).Single()["ygxx_mc"]);
        // Delete takes the same code; the same GetList filter then returns no rows.
        model.Delete("E01");
        Assert.Empty(Rows(model.GetList("ygxx_bh='E01'")));
    }

    [Fact]
    public void FeeSettingDeletesOnlyTheOneNamed()
    {
        // Two fee rows are added so that deleting F1 can be shown to leave F2 untouched.
        new FeeSetting { Code = "F1", Name = "房租", Amount = 3000m, EffectiveDate = Day }.Add();
        new FeeSetting { Code = "F2", Name = "水电", Amount = 200.25m, EffectiveDate = Day }.Add();
        FeeSetting fee = new FeeSetting("F2");
        // 200.25m has two decimal places, so the stored amount must keep both of them.
        Assert.Equal(new object[] { "水电", 200.25m, Day }, new object[] { fee.Name, fee.Amount, fee.EffectiveDate });
        fee.Remark = "每月";
        // Update writes the changed Remark, and GetModel then reloads the same instance from the
        // row for F2.
        fee.Update();
        fee.GetModel("F2");
        Assert.Equal("每月", fee.Remark);
        // Only F1 is deleted; the in-list filter covering both codes must then return F2 alone.
        fee.Delete("F1");
        Assert.Equal(new[] { "F2" }, Rows(fee.GetList("fdbh in ('F1','F2')")).Select(r => (string)r["fdbh"]));
    }

    [Fact]
    public void Inspector()
    {
        // InspectorId is a string field separate from the integer id that Add returns, and that
        // integer is what the constructor, Exists, GetList and Delete use.
        Inspector inspector = new Inspector { InspectorId = "Y1", InspectorName = "验收员", Code = "S1" };
        int id = inspector.Add();
        Inspector read = new Inspector(id);
        Assert.Equal(new[] { "Y1", "验收员", "S1" }, new[] { read.InspectorId, read.InspectorName, read.Code });
        read.InspectorName = "质检员";
        read.Update();
        // A new instance is loaded so that the changed name comes from the database, not from the
        // object just updated.
        Assert.Equal("质检员", new Inspector(id).InspectorName);
        Assert.True(read.Exists(id));
        // The filter id=<new id> must match exactly one row.
        Assert.Single(Rows(read.GetList("id=" + id)));
        read.Delete(id);
        Assert.False(read.Exists(id));
    }

    [Fact]
    public void InventoryItemTakesQuantityOffOneWarehouse()
    {
        // Product codes run to 20 characters; one longer than 10 is looked up whole
        new InventoryItem { ProductCode = "KU2024000001", StockQuantity = 10, CostPrice = 20m, WarehouseName = "总仓" }.Add();
        // The same product code is added for a second warehouse, so rows are told apart by the
        // pair of product code and warehouse.
        new InventoryItem { ProductCode = "KU2024000001", StockQuantity = 5, CostPrice = 20m, WarehouseName = "分店" }.Add();
        InventoryItem item = new InventoryItem();
        // UpdateSL takes a quantity off the one warehouse named: 总仓 goes from 10 to 10 − 3 = 7,
        // while 分店 stays at 5.
        item.UpdateSL("KU2024000001", "总仓", 3);
        // The where text may carry its own order by; each row is still turned into
        // warehouse:quantity and sorted in memory, so the check does not depend on row order.
        Assert.Equal(new[] { "分店:5", "总仓:7" },
            Rows(item.GetList("spbm='KU2024000001' order by ckmc")).Select(r => r["ckmc"] + ":" + r["kcsl"]).OrderBy(s => s));

        // Loading by product code alone, with two rows for that code, is expected to give the 总仓
        // row with its quantity of 7.
        InventoryItem read = new InventoryItem("KU2024000001");
        Assert.Equal(new object[] { 7, 20m, "总仓" }, new object[] { read.StockQuantity, read.CostPrice, read.WarehouseName });
        read.LatestPurchasePrice = 18.5m;
        // Update after changing LatestPurchasePrice must leave both quantities as they were: 分店 5
        // and 总仓 7.
        read.Update();
        Assert.Equal(new[] { "分店:5", "总仓:7" },
            Rows(item.GetList("spbm='KU2024000001'")).Select(r => r["ckmc"] + ":" + r["kcsl"]).OrderBy(s => s));
        Assert.True(item.Exists("KU2024000001", "分店"));
        // DeleteAll takes a warehouse name and removes that warehouse's rows; Exists for the code
        // and 分店 then turns false.
        item.DeleteAll("分店");
        Assert.False(item.Exists("KU2024000001", "分店"));
        // UpdateSpbm moves the remaining row to a new code, and the purchase price set earlier is
        // expected to follow it.
        item.UpdateSpbm("KU2024000001", "KU2024000002");
        Assert.Equal(18.5m, new InventoryItem("KU2024000002").LatestPurchasePrice);
        item.Delete("KU2024000002");
        // The like pattern covers both the old and the new code, so no row of either may remain.
        Assert.Empty(Rows(item.GetList("spbm like 'KU2024%'")));
    }

    [Fact]
    public void Member()
    {
        Member member = new Member { membername = "张三", card_id = "C001", sumfen = 5, Balance = 12.5m, memberlb = "金卡",
            PhoneNumber = "13800000000", JoinDate = Day, birth = new DateTime(1990, 1, 2), Remark = "老顾客" };
        // Add returns the new member id, which GetModel(int) loads and which must equal MemberId
        // when read back.
        int id = member.Add();
        Member read = new Member();
        read.GetModel(id);
        Assert.Equal(new object[] { id, "张三", "C001", 5, 12.5m, "金卡", "老顾客", new DateTime(1990, 1, 2) },
            new object[] { read.MemberId, read.membername, read.card_id, read.sumfen, read.Balance, read.memberlb, read.Remark, read.birth });
        read.sumfen = 8;
        read.Update();
        // sumfen is compared as a boxed int 8, so the column must come back as an integer, not a
        // decimal or a string.
        Assert.Equal(8, Rows(read.GetList("card_id='C001'")).Single()["sumfen"]);
        // Delete takes a string here even though the id is an int, hence id.ToString().
        read.Delete(id.ToString());
        Assert.Empty(Rows(read.GetList("card_id='C001'")));
    }

    [Fact]
    public void MemberPrice()
    {
        new MemberPrice { Code = "V1", Name = "银卡", DiscountRate = 0.95m, Hydj_rate = 1m, Amount = 500m, StockOffset = 0.5m }.Add();
        MemberPrice price = new MemberPrice();
        // MemberPrice is keyed by its string Code, and GetModel loads by that code into the
        // existing instance.
        price.GetModel("V1");
        Assert.Equal(new object[] { "银卡", 0.95m, 500m, 0.5m }, new object[] { price.Name, price.DiscountRate, price.Amount, price.StockOffset });
        price.DiscountRate = 0.9m;
        price.Update();
        // The new rate must be read back as the decimal 0.9 from column Hydj_dzbl of the one row
        // whose Hydj_bm is V1.
        Assert.Equal(0.9m, Rows(price.GetList("Hydj_bm='V1'")).Single()["Hydj_dzbl"]);
        price.Delete("V1");
        Assert.Empty(Rows(price.GetList("Hydj_bm='V1'")));
    }

    [Fact]
    public void ProductInfo()
    {
        ProductInfo product = new ProductInfo { ProductCode = "SP2024000001", Brand = "品牌甲", StyleNumber = "K100", Category = "上衣",
            Maker = "红", Series = "春", Gender = "女", Season = "春季", Year = "2024", Description = "衬衫", RetailPrice = 199m, PurchasePrice = 80m };
        // Add is expected to return 1 for this insert.
        Assert.Equal(1, product.Add());
        ProductInfo read = new ProductInfo("SP2024000001");
        Assert.Equal(new object[] { "品牌甲", "上衣", "2024", "衬衫", 199m, 80m },
            new object[] { read.Brand, read.Category, read.Year, read.Description, read.RetailPrice, read.PurchasePrice });
        read.ProductCode = "SP2024000002";
        // Update takes the old code, so the key itself can change: afterwards SP2024000001 no
        // longer exists and SP2024000002 does.
        read.Update("SP2024000001");
        Assert.False(read.Exists("SP2024000001"));
        Assert.True(read.Exists("SP2024000002"));
        // UpdatePurchasePrice writes one price by code, and a freshly loaded product must show
        // 75.5.
        read.UpdatePurchasePrice("SP2024000002", 75.5m);
        Assert.Equal(75.5m, new ProductInfo("SP2024000002").PurchasePrice);
        Assert.Single(Rows(read.GetList("spbm='SP2024000002'")));
        read.Delete("SP2024000002");
        Assert.False(read.Exists("SP2024000002"));
        // The like pattern covers both codes, so neither the old key nor the new one may remain.
        Assert.Empty(Rows(read.GetList("spbm like 'SP2024%'")));
    }

    [Fact]
    public void PurchaseOrder()
    {
        new PurchaseOrder { OrderNumber = "CG2024000001", SupplierId = 3, SupplierName = "供货商甲", WarehouseName = "总仓", PurchaseDate = Day,
            PayableAmount = 1000m, PaidAmount = 800m, Quantity = 12, Buyer = "采购员", Status = 1, Operator = "张三" }.Add();
        PurchaseOrder read = new PurchaseOrder("CG2024000001");
        // SupplierId, Quantity and Status are compared as boxed ints and the two amounts as
        // decimals, so each column must come back with those types.
        Assert.Equal(new object[] { 3, "供货商甲", Day, 1000m, 800m, 12, 1 },
            new object[] { read.SupplierId, read.SupplierName, read.PurchaseDate, read.PayableAmount, read.PaidAmount, read.Quantity, read.Status });
        // Raising PaidAmount from 800 to 1000 and reloading shows that Update writes the paid
        // amount.
        read.PaidAmount = 1000m;
        read.Update();
        Assert.Equal(1000m, new PurchaseOrder("CG2024000001").PaidAmount);
        Assert.Single(Rows(read.GetList("cgdh='CG2024000001'")));
        read.Delete("CG2024000001");
        Assert.Empty(Rows(read.GetList("cgdh='CG2024000001'")));
    }

    [Fact]
    public void cgxg()
    {
        // cgxg is given only a PurchaseNo; Update runs straight after Add with nothing changed,
        // and the test only checks that the row is still there.
        cgxg order = new cgxg { PurchaseNo = "CG2" };
        order.Add();
        order.Update();
        // A second order, CG3, is added so that Delete and DeleteAll can be told apart.
        new cgxg { PurchaseNo = "CG3" }.Add();
        Assert.Single(Rows(order.GetList("cgdh='CG2'")));
        order.Delete("CG2");
        // An empty filter lists every row; after deleting CG2 it must return exactly CG3, which
        // also means no other cgxg rows exist.
        Assert.Equal(new[] { "CG3" }, Rows(order.GetList("")).Select(r => (string)r["cgdh"]));
        // DeleteAll takes no argument and must leave the table empty.
        order.DeleteAll();
        Assert.Empty(Rows(order.GetList("")));
    }

    [Fact]
    public void SalesDetail()
    {
        // The test supplies Amount and ActualAmount itself, consistent with 100 × 2 × 0.85 = 170,
        // and 170 is what must be read back.
        new SalesDetail { SalesNo = "XS1", SalesDate = Day, ProductCode = "S1", RetailPrice = 100m, DiscountRate = 0.85m, Quantity = 2,
            Amount = 170m, ActualAmount = 170m, card_id = "C9", WarehouseName = "总仓", SalesClerk = "营业员" }.Add();
        SalesDetail read = new SalesDetail("XS1");
        Assert.Equal(new object[] { Day, "S1", 0.85m, 2, 170m, "C9" },
            new object[] { read.SalesDate, read.ProductCode, read.DiscountRate, read.Quantity, read.ActualAmount, read.card_id });
        read.Quantity = 3;
        // Changing Quantity from 2 to 3 and reloading into a new instance shows that Update writes
        // the quantity.
        read.Update();
        Assert.Equal(3, new SalesDetail("XS1").Quantity);
        Assert.Single(Rows(read.GetList("xsdh='XS1'")));
        read.Delete("XS1");
        Assert.Empty(Rows(read.GetList("xsdh='XS1'")));
    }

    [Fact]
    public void SalesOrder()
    {
        new SalesOrder { OrderNumber = "XD1", card_id = "C9", WarehouseName = "总仓", SaleDate = Day, SaleQuantity = 2,
            ReceivableAmount = 200m, ActualAmount = 180m, Salesperson = "营业员", Note = "现金" }.Add();
        SalesOrder read = new SalesOrder("XD1");
        Assert.Equal(new object[] { "C9", "总仓", Day, 2, 180m, "现金" },
            new object[] { read.card_id, read.WarehouseName, read.SaleDate, read.SaleQuantity, read.ActualAmount, read.Note });
        // Exists checks by order number before the row is changed and deleted.
        Assert.True(read.Exists("XD1"));
        read.flag = 1;
        read.Update();
        // flag is read back as the int 1 through a new instance.
        Assert.Equal(1, new SalesOrder("XD1").flag);
        Assert.Single(Rows(read.GetList("xsdh='XD1'")));
        read.Delete("XD1");
        Assert.False(read.Exists("XD1"));
    }

    [Fact]
    public void StockCheck()
    {
        // The test sets Difference itself to 9 − 10 = −1; it is stored and read back as given.
        new StockCheck { CheckNumber = "PD1", StockQuantity = 10, CountedQuantity = 9, Difference = -1, CheckTime = Day, WarehouseName = "总仓", OperatorName = "张三" }.Add();
        StockCheck read = new StockCheck("PD1");
        Assert.Equal(new object[] { 10, 9, -1, Day, "总仓" },
            new object[] { read.StockQuantity, read.CountedQuantity, read.Difference, read.CheckTime, read.WarehouseName });
        read.CountedQuantity = 10;
        // CheckTime accepts null, and Update must store it as null in the database.
        read.CheckTime = null;
        read.Update();
        // A fresh load ensures that the 10 and the null come from the stored row, not from the
        // instance changed above.
        read = new StockCheck("PD1");
        Assert.Equal(10, read.CountedQuantity);
        Assert.Null(read.CheckTime);
        Assert.Single(Rows(read.GetList("pddh='PD1'")));
        read.Delete("PD1");
        Assert.Empty(Rows(read.GetList("pddh='PD1'")));
    }

    [Fact]
    public void TransferDetail()
    {
        // Two lines share the transfer number DB1, so a line is identified by the pair of transfer
        // number and product code.
        new TransferDetail { TransferNo = "DB1", ProductCode = "TS2024000001", RetailPrice = 50m, Quantity = 4, Amount = 200m, Remark = "换季" }.Add();
        new TransferDetail { TransferNo = "DB1", ProductCode = "T2", RetailPrice = 60m, Quantity = 1, Amount = 60m }.Add();
        // The two-argument constructor loads the one line matching both keys.
        TransferDetail read = new TransferDetail("DB1", "TS2024000001");
        Assert.Equal(new object[] { 50m, 4, 200m, "换季" }, new object[] { read.RetailPrice, read.Quantity, read.Amount, read.Remark });
        read.Quantity = 5;
        read.Update();
        Assert.Equal(5, new TransferDetail("DB1", "TS2024000001").Quantity);
        // Delete with both keys removes only that line, leaving the T2 line under DB1.
        read.Delete("DB1", "TS2024000001");
        Assert.Equal(new[] { "T2" }, Rows(read.GetList("dbdh='DB1'")).Select(r => (string)r["spbm"]));
        // DeleteD takes just the transfer number and removes every remaining line of that
        // transfer.
        read.DeleteD("DB1");
        Assert.Empty(Rows(read.GetList("dbdh='DB1'")));
    }

    [Fact]
    public void TransferOrderTakesEffect()
    {
        // Two orders are added; DD2 sets no quantity, amount or status, and it serves as the row
        // that shengxiao must leave alone.
        new TransferOrder { TransferNo = "DB2024000001", TransferDate = Day, SourceWarehouse = "总仓", TargetWarehouse = "分店", Quantity = 4, Amount = 200m, Handler = "李四" }.Add();
        new TransferOrder { TransferNo = "DD2", TransferDate = Day, SourceWarehouse = "总仓", TargetWarehouse = "分店" }.Add();
        TransferOrder read = new TransferOrder("DB2024000001");
        // Status was not set on Add and is read back as 0.
        Assert.Equal(new object[] { Day, "总仓", "分店", 4, 200m, 0 },
            new object[] { read.TransferDate, read.SourceWarehouse, read.TargetWarehouse, read.Quantity, read.Amount, read.Status });
        read.Remark = "已发货";
        read.Update();
        // shengxiao sets the status of the named order to 1; the reload then shows both the new
        // status and the Remark written by the earlier Update.
        read.shengxiao("DB2024000001", 1);
        read = new TransferOrder("DB2024000001");
        Assert.Equal(new object[] { "已发货", 1 }, new object[] { read.Remark, read.Status });
        // The other order, DD2, keeps status 0.
        Assert.Equal(0, new TransferOrder("DD2").Status);
        read.Delete("DB2024000001");
        // Deleting one order must leave DD2 as the only match of the in-list filter.
        Assert.Equal(new[] { "DD2" }, Rows(read.GetList("dbdh in ('DB2024000001','DD2')")).Select(r => (string)r["dbdh"]));
    }

    [Fact]
    public void UsersChangeOneUsersPassword()
    {
        // Two users are added so that the password change can be shown to affect only U1.
        new Users { user_bh = "U1", user_mc = "收银员", user_pass = "111", user_djsj = Day, user_dqqx = "销售" }.Add();
        new Users { user_bh = "U2", user_mc = "店长", user_pass = "222", user_djsj = Day }.Add();
        Users read = new Users("U1");
        Assert.Equal(new object[] { "收银员", "111", Day, "销售" }, new object[] { read.user_mc, read.user_pass, read.user_djsj, read.user_dqqx });
        read.user_pass = "333";
        // UpdatePwd writes user_pass for U1 alone: U1 now reads 333, while U2 keeps 222.
        read.UpdatePwd();
        Assert.Equal("333", new Users("U1").user_pass);
        Assert.Equal("222", new Users("U2").user_pass);
        read.user_mc = "收银组长";
        // Update writes the changed user_mc, and GetModel reloads it into the same instance.
        read.Update();
        read.GetModel("U1");
        Assert.Equal("收银组长", read.user_mc);
        read.Delete("U1");
        // After deleting U1, only U2 must match the in-list filter.
        Assert.Equal(new[] { "U2" }, Rows(read.GetList("user_bh in ('U1','U2')")).Select(r => (string)r["user_bh"]));
    }

    [Fact]
    public void Vendor()
    {
        new Vendor { VendorId = "M1", VendorName = "厂商甲" }.Add();
        Vendor read = new Vendor("M1");
        Assert.Equal("厂商甲", read.VendorName);
        read.VendorName = "厂商乙";
        // The changed name is read back through a new instance, so it comes from the database.
        read.Update();
        Assert.Equal("厂商乙", new Vendor("M1").VendorName);
        Assert.True(read.Exists("M1"));
        // GetList filters on cmz_id, which must match exactly the one vendor added as M1.
        Assert.Single(Rows(read.GetList("cmz_id='M1'")));
        read.Delete("M1");
        Assert.False(read.Exists("M1"));
    }

    [Fact]
    public void cgdmx()
    {
        new cgdmx { cgdh = "CM1", spbm = "G1", kh = "K9", sl = 6, cgrq = Day, jhj = 40m, lsj = 99m, je = 240m, ghsmc = "供货商甲", ghs_id = 2, flag = 1, ckmc = "总仓" }.Add();
        cgdmx read = new cgdmx("CM1");
        Assert.Equal(new object[] { "G1", 6, Day, 40m, 240m, "供货商甲", 1 },
            new object[] { read.spbm, read.sl, read.cgrq, read.jhj, read.je, read.ghsmc, read.flag });
        read.sl = 7;
        read.Update();
        Assert.Equal(7, new cgdmx("CM1").sl);
        Assert.Single(Rows(read.GetList("cgdh='CM1'")));
        read.Delete("CM1");
        Assert.Empty(Rows(read.GetList("cgdh='CM1'")));
    }

    [Fact]
    public void ghs()
    {
        // ghs_id is set by the test rather than returned by Add, and the int constructor, GetList
        // and Delete all use that 7.
        new ghs { ghs_id = 7, ghsmc = "供货商丙", jypp = "品牌甲", lxr = "赵六", mrghs = true, qcje = 99.9m }.Add();
        ghs read = new ghs(7);
        // mrghs is a bool and qcje a decimal, and both must read back with those types.
        Assert.Equal(new object[] { "供货商丙", "赵六", true, 99.9m }, new object[] { read.ghsmc, read.lxr, read.mrghs, read.qcje });
        read.mrghs = false;
        // Clearing mrghs and reloading shows that Update writes false.
        read.Update();
        Assert.False(new ghs(7).mrghs);
        Assert.Single(Rows(read.GetList("ghs_id=7")));
        read.Delete(7);
        Assert.Empty(Rows(read.GetList("ghs_id=7")));
    }

    [Fact]
    public void tmbmsz()
    {
        tmbmsz rule = new tmbmsz { gz = "品牌", sxmc = "品牌甲", content = "01", code = "A" };
        // Add returns the new integer id, which the constructor, GetList, Exists and Delete then
        // use.
        int id = rule.Add();
        tmbmsz read = new tmbmsz(id);
        Assert.Equal(new[] { "品牌", "品牌甲", "01", "A" }, new[] { read.gz, read.sxmc, read.content, read.code });
        read.content = "02";
        read.Update();
        DataRow row = Rows(read.GetList("id=" + id)).Single();
        Assert.Equal("02", row["content"]);
        // cmz_id was never set by the test, and the stored row must hold DBNull there.
        Assert.Equal(DBNull.Value, row["cmz_id"]);
        Assert.True(read.Exists(id));
        read.Delete(id);
        Assert.False(read.Exists(id));
    }

    [Fact]
    public void tmgz()
    {
        new tmgz { gz_id = "R1", gz = "品牌+款号", sxgz = "pp,kh", cdgz = "2,4", cd = 6, mrgz = true }.Add();
        // tmgz is keyed by the string gz_id, which the constructor, Exists, GetList and Delete all
        // take.
        tmgz read = new tmgz("R1");
        Assert.Equal(new object[] { "品牌+款号", "2,4", 6, true }, new object[] { read.gz, read.cdgz, read.cd, read.mrgz });
        read.cd = 8;
        read.Update();
        // The changed cd must be read back as 8 through a new instance.
        Assert.Equal(8, new tmgz("R1").cd);
        Assert.True(read.Exists("R1"));
        Assert.Single(Rows(read.GetList("gz_id='R1'")));
        read.Delete("R1");
        Assert.False(read.Exists("R1"));
    }
}
