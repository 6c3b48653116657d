-- valvovo 主数据库(SQL Server)表结构：每个数据类所读写的表和列

create table ysz (                      -- Clerk 营业员设置
    ysz_id int identity(1,1) primary key,
    yszmc nchar(20)
);

create table ygxx (                     -- Employee 员工信息
    ygxx_bh varchar(50),
    ygxx_bz varchar(50),
    ygxx_dby datetime,
    ygxx_dh varchar(50),
    ygxx_dz varchar(50),
    ygxx_fby decimal(18,2),
    ygxx_gz varchar(50),
    ygxx_mc varchar(50),
    ygxx_sby varchar(50),
    ygxx_xb varchar(50),
    ygxx_zw varchar(50)
);

create table fdsz (                     -- FeeSetting 费用设置
    fdbh nvarchar(50),
    fdmc nvarchar(50),
    fdbz nvarchar(200),
    sby nvarchar(50),
    fby decimal(18,2),
    dby datetime
);

create table ys (                       -- Inspector 验收
    id int identity(1,1) primary key,
    ysz_id char(10),
    yszmc nchar(20),
    sb nchar(10)
);

create table kcsp (                     -- InventoryItem 库存商品
    spbm char(20),
    cbdj money,
    kcsl int,
    kcje money,
    ckmc nchar(20),
    zxjhj money
);

create table hy (                       -- Member 会员
    id int identity(1,1) primary key,
    membername char(10),
    card_id char(50),
    sumfen int,
    ye money,
    memberlb char(20),
    lxdh char(20),
    jrrq datetime,
    yyy char(20),
    bz nvarchar(50),
    sex nchar(10),
    birth datetime,
    lxdz nvarchar(50),
    email char(50),
    tel char(50),
    xq nvarchar(50),
    zy nvarchar(50),
    yf int,
    d int,
    afen int
);

create table Hydj (                     -- MemberPrice 会员等级折扣
    Hydj_bm varchar(50),
    Hydj_mc varchar(50),
    Hydj_dzbl decimal(18,2),
    Hydj_rate decimal(18,2),
    hydj_je decimal(18,2),
    hydj_kcdz decimal(18,2)
);

create table spxx (                     -- ProductInfo 商品信息
    spbm char(20),
    pp nchar(20),
    kh char(20),
    lb nvarchar(50),
    cm nchar(20),
    sb nvarchar(50),
    xb nvarchar(10),
    jj nvarchar(10),
    [year] char(10),
    spms nvarchar(50),
    lsj money,
    pfj money,
    jhj money,
    tj money,
    cbj money,
    tm nvarchar(50),
    cd nvarchar(50)
);

create table cgd (                      -- PurchaseOrder 采购单
    cgdh nchar(20),
    ghs_id int,
    ghsmc nchar(20),
    ckmc nchar(20),
    cgrq datetime,
    yfje money,
    sfje money,
    sl int,
    cgy nchar(30),
    bz nvarchar(50),
    flag int,
    czy nchar(30)
);

create table cgxg (                     -- cgxg 采购修改
    cgdh nvarchar(50)
);

create table xsdmx (                    -- SalesDetail 销售单明细
    xsdh nchar(20),
    xsrq datetime,
    spbm char(20),
    lsj money,
    pfj money,
    zk decimal(9,2),
    zhdj money,
    sl int,
    je money,
    ssje decimal(38,2),
    cbdj money,
    mlxs decimal(9,2),
    jms_id char(20),
    card_id char(20),
    fen int,
    flag int,
    ckmc nchar(20),
    yxsdh nchar(20),
    yxsrq datetime,
    yyy char(20),
    syy char(20),
    remark nvarchar(50),
    bz nvarchar(50),
    zt char(10),
    jmsmc nvarchar(50),
    dpml decimal(38,2),
    mll decimal(38,2)
);

create table xsd (                      -- SalesOrder 销售单
    xsdh nchar(20),
    jms_id nvarchar(50),
    card_id nvarchar(50),
    fen int,
    yk money,
    ckmc nchar(20),
    xsrq datetime,
    xssl int,
    ysje money,
    ssje money,
    gzje money,
    qkje money,
    mlje money,
    ysfy money,
    bz nvarchar(50),
    flag int,
    yyy char(10),
    syy char(10),
    remark nchar(30)
);

create table pdb (                      -- StockCheck 盘点单
    pddh nvarchar(50),
    kcsl int,
    pdsl int,
    py int,
    pdsj datetime,
    ckmc nvarchar(50),
    czy nvarchar(50)
);

create table dbdmx (                    -- TransferDetail 调拨单明细
    dbdh nvarchar(50),
    spbm char(20),
    lsj money,
    sl int,
    je money,
    bz nvarchar(50)
);

create table dbd (                      -- TransferOrder 调拨单
    dbdh nvarchar(50),
    dbrq datetime,
    dcckmc nchar(20),
    drckmc nchar(20),
    sl int,
    je money,
    flag int,
    jbr char(10),
    czy char(10),
    bz nvarchar(50)
);

create table Users (                    -- Users 操作员
    user_bh varchar(50),
    user_mc varchar(50),
    user_pass varchar(50),
    user_srzw varchar(50),
    user_djsj datetime,
    user_dqqx varchar(200)
);

create table cmz (                      -- Vendor 厂商
    cmz_id nvarchar(50),
    cmzmc nvarchar(50)
);

create table kcspxz (                   -- WarehouseStock 销售库存
    spbm char(20),
    cbdj money,
    kcsl int,
    kcje money,
    ckmc nchar(20),
    zxjhj money
);

create table cgdmx (                    -- cgdmx 采购单明细
    cgdh nchar(20),
    spbm char(20),
    kh char(20),
    sl int,
    cgrq datetime,
    jhj money,
    lsj money,
    pfj money,
    je money,
    ghsmc nvarchar(50),
    ghs_id int,
    flag tinyint,
    bz nvarchar(50),
    ckmc nchar(20),
    zt char(10)
);

create table ghs (                      -- ghs 供货商
    ghs_id int,
    ghsmc nvarchar(50),
    jypp nvarchar(50),
    lxr nvarchar(50),
    lxdh nvarchar(50),
    lxdz nvarchar(50),
    mrghs bit,
    bz nvarchar(50),
    qcje money
);

create table tmbmsz (                   -- tmbmsz 条码编码设置
    id int identity(1,1) primary key,
    gz nchar(20),
    sxmc nchar(20),
    content nchar(20),
    code char(10),
    cmz_id nvarchar(50)
);

create table tmgz (                     -- tmgz 条码规则
    gz_id nvarchar(50),
    gz nvarchar(50),
    sxgz nvarchar(50),
    cdgz nvarchar(50),
    cd int,
    mrgz bit
);
