-- 盘点本地库(OleDb)的表：新库文件第一次打开时建立
create table pdbmx (                    -- InventoryCheckLine 盘点明细
    pddh text(20),
    spbm text(20),
    pp text(50),
    lb text(50),
    kh text(50),
    ys text(50),
    cm text(50),
    kcsl int,
    spms text(50),
    pdsl int,
    pdsj datetime,
    py int,
    cbdj currency,
    pyje currency,
    ckmc text(20),
    kgy text(10),
    kcje currency,
    pdje currency
);

create table spxx (                     -- spxxOledb 本地商品信息
    id integer primary key autoincrement,
    spbm text(20),
    pp text(20),
    kh text(20),
    lb text(50),
    cm text(20),
    sb text(50),
    xb text(10),
    jj text(10),
    [year] text(10),
    spms text(50),
    lsj currency,
    pfj currency,
    jhj currency,
    tj currency,
    cbj currency
);

create table wpdsp (                    -- wpdspOledb 未盘点商品
    spbm text(20),
    pp text(50),
    lb text(50),
    kh text(50),
    sb text(50),
    cm text(50),
    kcsl int,
    ckmc text(20),
    spms text(50),
    pd yesno
);
