-- SOLROLIX 数据表(SQL Server)

create table AllPicture (
	P_ID int identity(1,1) primary key,
	P_Title varchar(50),
	P_Url varchar(100)
)

create table DisCribe (
	Detail_ID int identity(1,1) primary key,
	Details varchar(100)
)

create table Member (
	Meb_ID int identity(1,1) primary key,
	Meb_Name varchar(50),
	Meb_Pwd varchar(50),
	Meb_Email varchar(50),
	Meb_RealName varchar(50),
	Meb_Sex bit,
	Meb_Company varchar(50),
	Meb_CompanyAddr varchar(100),
	Meb_PostCode varchar(20),
	Meb_Tell varchar(20),
	Meb_Fax varchar(20),
	Meb_Remark varchar(1000)
)

create table Property (
	Pro_Id int identity(1,1) primary key,
	User_Id int,
	Oper_Id int
)

create table Product (
	P_ID int identity(1,1) primary key,
	P_Type_ID varchar(20),
	P_Name varchar(50),
	P_Img varchar(50),
	P_Pack varchar(20),
	P_Output varchar(20),
	P_DeliveryTime varchar(80),
	P_Payment varchar(20),
	P_Origin varchar(20),
	P_Certification varchar(20),
	P_Number varchar(50),
	P_Standard varchar(50),
	P_Quality varchar(50),
	P_HotFlag bit,
	P_Publisher varchar(10),
	P_PublishTime datetime
)

create table Recruit (
	id bigint identity(1,1) primary key,
	Title varchar(100),
	Source varchar(50),
	Content ntext,
	ReadNumber int,
	Time smalldatetime
)

create table WorkerLive (
	ID int identity(1,1) primary key,
	Img1 varchar(200),
	Title1 varchar(200),
	Img2 varchar(200),
	Title2 varchar(200),
	Img3 varchar(200),
	Title3 varchar(200),
	Video1 varchar(200)
)
