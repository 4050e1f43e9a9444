-- The POS tables that ClsSQL reads and writes, in their plainest working form (MySQL/MariaDB).
create table reasontextgroup (ReasonGroupID int not null, ReasonGroupName varchar(100), Enabled int not null default 1);
create table reasontext (ReasonID int not null primary key, ReasonGroupID int not null, ReasonText varchar(255), Ordering int not null default 0, Deleted int not null default 0);
create table expense (ExpenseID int not null primary key, ExpenseName varchar(100), ExpenseDesp varchar(255), Costing int not null default 0, Ordering int not null default 0);
create table expenselink (ExpenseID int not null, DocumentTypeGroupID int not null);
create table documenttypegroup (DocumentTypeGroupID int not null, DocumentTypeGroupName varchar(100));
create table materialgroup (MaterialGroupID int not null, MaterialGroupName varchar(100), Deleted int not null default 0);
create table expensegroupname (PMGroupID int not null primary key, PMGroupName varchar(100), OtherProduct int not null default 0, Ordering int not null default 0);
create table expensematerial (PMGroupID int not null, PMMaterialGroupID int not null);
create table expenseproduct (PMGroupID int not null, PMProductGroupCode varchar(50) not null);
create table productgroup (ProductGroupCode varchar(50) not null, ProductGroupName varchar(100), Deleted int not null default 0);
