-- The database of netbank (VelsaLia.mdb): every table and saved query that the program's SQL names.
-- Jet's type names: text(n) String, int Int32, currency Decimal, datetime DateTime; AutoNumber 编号.
-- MM is Encrypt.EncryptedPassword of the password; the user's password is empty until first changed.
create table Login (YHXM text(50), MM text(40));
insert into Login (YHXM, MM) values ('admin', 'da39a3ee5e6b4b0d3255bfef95601890afd80709');
create table Drawee (编号 integer primary key autoincrement, 付款账号 text(50));

create table Payments (编号 integer primary key autoincrement, 指令标题 text(255), 付款账号 text(50));
create table Payment (编号 integer primary key autoincrement, 指令标题 text(255), 兴业账号 text(2), 收款账号 text(50),
  收款银行 text(50), 收款单位 text(50), 汇入地点 text(30), 收款行行号 text(12), 同城交易 text(2), 金额 currency,
  用途 text(30), 大额实时 text(2), 备注 text(100), 电子信箱 text(50), 顺序号 int);
create table Company (编号 integer primary key autoincrement, 自定编号 text(50), 收款账号 text(50), 收款银行 text(50),
  收款单位 text(50), 汇入地点 text(30), 兴业账号 text(2), 账号分类 text(10), 备注 text(50), 电子信箱 text(50));
create table CompanyType (type_id integer primary key autoincrement, type text(10));
create table Use (编号 integer primary key autoincrement, 用途 text(30));

create table Payments2 (编号 integer primary key autoincrement, 指令标题 text(255), 付款账号 text(50));
create table Payment2 (编号 integer primary key autoincrement, 指令标题 text(255), 兴业账号 text(2), 收款账号 text(50),
  收款银行 text(50), 收款单位 text(50), 汇入地点 text(30), 收款行行号 text(12), 同城交易 text(2), 金额 currency,
  用途 text(30), 大额实时 text(2), 备注 text(100), 电子信箱 text(50), 顺序号 int);
create table Company2 (编号 integer primary key autoincrement, 自定编号 text(50), 收款账号 text(50), 收款银行 text(50),
  收款单位 text(50), 汇入地点 text(30), 兴业账号 text(2), 账号分类 text(10), 备注 text(50), 电子信箱 text(50));
create table CompanyType2 (type_id integer primary key autoincrement, type text(10));
create table Use2 (编号 integer primary key autoincrement, 用途 text(30));

create table Payment3 (编号 integer primary key autoincrement, 指令标题 text(255), 合同编号 text(50), 付款账号 text(50),
  付款单位 text(50), 单位地址 text(100), 托收邮路 text(10), 兴业账号 text(2), 付款银行 text(50), 付款银行行号 text(12),
  金额 currency, 用途 text(30), 业务代码 text(50), 业务代码1 text(50), 备注 text(100), 电子信箱 text(50), 顺序号 text(10));
create table Company3 (编号 integer primary key autoincrement, 自定编号 text(50), 付款账号 text(50), 付款银行 text(50),
  付款单位 text(50), 汇出地点 text(30), 兴业账号 text(2), 账号分类 text(10), 备注 text(50), 电子信箱 text(50));
create table CompanyType3 (type_id integer primary key autoincrement, type text(10));
create table Use3 (编号 integer primary key autoincrement, 用途 text(30));

create table Salarys (编号 integer primary key autoincrement, 指令标题 text(50) unique, 付款账号 text(50));
create table Salary (编号 integer primary key autoincrement, 指令标题 text(50), 员工编号 text(50), 姓名 text(50),
  卡号 text(50), 金额 currency, 顺序号 int);
-- 常用工资帐户 (Cygzzhgl), picked by the salary line editor (Cygzzhxz).
create table Employee (编号 integer primary key autoincrement, 员工编号 text(50), 姓名 text(50), 卡号 text(50));

create table Quotation (编号 integer primary key autoincrement, 报盘序号 text(50), 结算月 text(10), 单位编号 text(20),
  单位名称 text(60), 单位开户行 text(50), 单位开户户名 text(50), 单位账号 text(40), 收缴方式 text(20), 应缴金额 text(20),
  结算账号 text(50));

create table EBillInfo (ID integer primary key autoincrement, FILE_NAME text(100), TRUST_MODE text(20), BILL_KIND text(20),
  IF_REPLY text(2), ACCT_ID text(30), BILL_ID text(12), BILL_AMOUNT currency, NEW_NAME text(60), TO_ACCT_NAME text(60),
  TRUST_BANK_NAME text(60), TRUST_BANK text(30), TRUSTER_ACCT_NAME text(60), TRUSTER_ACCT_ID text(30),
  TRUSTER_OPEN_NAME text(60), TRUSTER_OPEN_BANK text(30), ENSURER_ACCT_NAME text(60), ENSURER_ACCT_ID text(30),
  ENSURER_OPEN_NAME text(60), ENSURER_OPEN_BANK text(30), DISCOUNTER_BANK_NAME text(60), DISCOUNTER_BANK text(30),
  BEENSURER_NAME text(60), NEW_DATE datetime, END_DATE datetime, ORDER_ID int);
create table EBillImport (INDEX_NUM integer primary key autoincrement, FILE_NAME text(100));

-- The summaries the list forms read by column index; a batch without lines counts 0.
create view zfzlhz as select h.编号, h.指令标题, h.付款账号, sum(d.金额) as 总金额, count(d.编号) as 总笔数
  from Payments h left join Payment d on h.指令标题 = d.指令标题 group by h.编号, h.指令标题, h.付款账号;
create view plfyhz as select h.编号, h.指令标题, h.付款账号, sum(d.金额) as 金额合计, count(d.编号) as 记录数
  from Payments2 h left join Payment2 d on h.指令标题 = d.指令标题 group by h.编号, h.指令标题, h.付款账号;
create view skzlhz as select min(编号) as 编号, 指令标题, sum(金额) as 总金额, count(*) as 总笔数
  from Payment3 group by 指令标题;
create view gzzlhz as select h.编号, h.指令标题, h.付款账号, count(d.编号) as 记录数, sum(d.金额) as 金额合计
  from Salarys h left join Salary d on h.指令标题 = d.指令标题 group by h.编号, h.指令标题, h.付款账号;
create view VEBillInfoHz as select min(ID) as 序号, FILE_NAME as 文件标题, TRUST_MODE as 托管模式, BILL_KIND as 票据种类,
  count(*) as 笔数, sum(BILL_AMOUNT) as 总金额, ACCT_ID as 结算账号 from EBillInfo group by FILE_NAME, TRUST_MODE, BILL_KIND, ACCT_ID order by min(ID);
