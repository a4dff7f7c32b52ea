/*
 * Runs each DAL class through a full round trip against a fresh TdsServer built from schema.sql,
 * reached through DbHelperSQL's static connection string. xUnit creates a new class instance per
 * test, so the constructor starts a new server for every test and Dispose stops it. Most facts
 * hand Job a DAL, its key property name, two models and an edit, and Job drives add, read-back,
 * update, listing and delete through dynamic calls. The other facts cover GetMaxId on an empty
 * table, an empty where and a zero top in GetList, and a rejected where clause surfacing as
 * SqlException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Maticsoft.DBUtility;
using SqlServerStandIn;
using Xunit;

// DbHelperSQL.connectionString 是静态的:各测试依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOLROLIX.Tests
{
    /// <summary>
    /// 每个测试一个新的 SQL Server 替身(空库),经由 DAL 类访问
    /// </summary>
    public class DalTests : IDisposable
    {
        readonly TdsServer server;

        public DalTests()
        {
            server = new TdsServer(0, Path.Combine(AppContext.BaseDirectory, "schema.sql"));
            // The port is read back from the server after it starts, so the connection string
            // targets the port it actually listens on, not the 0 passed in.
            DbHelperSQL.connectionString = "Data Source=127.0.0.1," + server.Port + ";User ID=sa;Password=sa";
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// 一张表的全部操作:增两条、读回、改、存在、列表、取最大编号、删
        /// </summary>
        static void Job<T>(dynamic dal, string key, T first, T second, Action<T> change, bool hasMaxId = true)
        {
            int id1 = dal.Add(first);
            int id2 = dal.Add(second);
            // A fresh empty table is assumed, so the second insert must get the next identity
            // value, e.g. 1 then 2.
            Assert.Equal(id1 + 1, id2);
            var property = typeof(T).GetProperty(key);
            // Add does not fill the key on the model, so the returned ids are written in by
            // reflection; ChangeType converts the int to the key's declared type before the strict
            // equivalence checks.
            property.SetValue(first, Convert.ChangeType(id1, property.PropertyType));
            property.SetValue(second, Convert.ChangeType(id2, property.PropertyType));
            // Strict equivalence compares every property, so any column that fails to round-trip
            // through Add and GetModel fails here.
            Assert.Equivalent(first, dal.GetModel(id1), true);

            change(first);
            dal.Update(first);
            Assert.Equivalent(first, dal.GetModel(id1), true);
            // Reading the second row after the update checks that Update touched only the row
            // matching the first key.
            Assert.Equivalent(second, dal.GetModel(id2), true);
            Assert.True(dal.Exists(id2));

            // The where text is raw SQL built by concatenation, e.g. "P_ID=1", and must match
            // exactly one row.
            DataTable byWhere = dal.GetList(key + "=" + id1).Tables[0];
            Assert.Equal(id1, Convert.ToInt32(((DataRow)Assert.Single(byWhere.Rows))[key]));
            // Top 1 ordered by key descending over key>0 must yield the higher id, id2.
            DataTable top = dal.GetList(1, key + ">0", key + " desc").Tables[0];
            Assert.Equal(id2, Convert.ToInt32(((DataRow)Assert.Single(top.Rows))[key]));
            if (hasMaxId)
            {
                // With ids 1 and 2 present, GetMaxId is expected to return 3, the largest key plus
                // one.
                Assert.Equal(id2 + 1, (int)dal.GetMaxId());
            }

            dal.Delete(id1);
            Assert.False(dal.Exists(id1));
            // After Delete, GetModel is expected to return null rather than throw.
            Assert.Null(dal.GetModel(id1));
            Assert.True(dal.Exists(id2));
        }

        [Fact]
        public void AllPictureJob()
        {
            Job(new DAL.AllPicture(), "P_ID",
                new Model.AllPicture { P_Title = "厂房", P_Url = "/img/a.jpg" },
                new Model.AllPicture { P_Title = "车间", P_Url = "/img/b.jpg" },
                m => m.P_Url = "/img/c.jpg");
        }

        [Fact]
        public void DisCribeJob()
        {
            // The trailing false skips the GetMaxId check for this table.
            Job(new DAL.DisCribe(), "Detail_ID",
                new Model.DisCribe { Details = "公司简介" },
                new Model.DisCribe { Details = "联系我们" },
                m => m.Details = "企业文化", false);
        }

        [Fact]
        public void MemberJob()
        {
            Job(new DAL.Member(), "Meb_ID", NewMember("zhangsan", true), NewMember("lisi", false),
                m => { m.Meb_Sex = false; m.Meb_Remark = "已审核"; });
        }

        [Fact]
        public void PropertyJob()
        {
            Job(new DAL.Property(), "Pro_Id",
                new Model.Property { User_Id = 3, Oper_Id = 7 },
                new Model.Property { User_Id = 4, Oper_Id = 8 },
                m => m.Oper_Id = 9);
        }

        [Fact]
        public void ProductJob()
        {
            Job(new DAL.Product(), "P_ID", NewProduct("钢管", true), NewProduct("角钢", false),
                m => { m.P_HotFlag = false; m.P_PublishTime = new DateTime(2026, 12, 10, 8, 30, 15); }, false);
        }

        [Fact]
        public void RecruitJob()
        {
            // The 5000-character Content checks that long text is stored and read back whole.
            Job(new DAL.Recruit(), "id",
                new Model.Recruit { Title = "招聘焊工", Source = "人事部", Content = "待遇面议。", ReadNumber = 0, Time = new DateTime(2026, 12, 1, 9, 0, 0) },
                new Model.Recruit { Title = "招聘司机", Source = "车队", Content = new string('长', 5000), ReadNumber = 2, Time = new DateTime(2026, 12, 8, 14, 30, 0) },
                m => { m.ReadNumber = 5; m.Time = new DateTime(2026, 12, 9, 10, 15, 0); }, false);
        }

        [Fact]
        public void WorkerLiveJob()
        {
            Job(new DAL.WorkerLive(), "ID",
                new Model.WorkerLive { Img1 = "1.jpg", Title1 = "早班", Img2 = "2.jpg", Title2 = "午班", Img3 = "3.jpg", Title3 = "晚班", Video1 = "v.mp4" },
                new Model.WorkerLive { Img1 = "4.jpg", Title1 = "食堂", Img2 = "5.jpg", Title2 = "宿舍", Img3 = "6.jpg", Title3 = "球场", Video1 = "w.mp4" },
                m => m.Title3 = "夜班");
        }

        [Fact]
        public void GetMaxIdIsOneOnAnEmptyTableThenLargestPlusOne()
        {
            var dal = new DAL.Property();
            // On an empty table GetMaxId returns 1 rather than null or 0.
            Assert.Equal(1, dal.GetMaxId());
            dal.Add(new Model.Property { User_Id = 1, Oper_Id = 1 });
            int id = dal.Add(new Model.Property { User_Id = 2, Oper_Id = 2 });
            // Deleting the lower id leaves only id, so the result is id + 1, e.g. ids 1 and 2,
            // delete 1, expect 3.
            dal.Delete(id - 1);
            Assert.Equal(id + 1, dal.GetMaxId());
        }

        [Fact]
        public void GetListWithEmptyWhereListsAllAndTopZeroMeansNoTop()
        {
            var dal = new DAL.DisCribe();
            for (int i = 0; i < 3; i++)
            {
                dal.Add(new Model.DisCribe { Details = "第" + i + "条" });
            }
            Assert.Equal(3, dal.GetList("").Tables[0].Rows.Count);
            // A top of 0 with a whitespace-only where lists every row without a TOP limit;
            // descending order gives ids 3, 2, 1 on the fresh table.
            DataTable all = dal.GetList(0, " ", "Detail_ID desc").Tables[0];
            Assert.Equal(new object[] { 3, 2, 1 }, new object[] { all.Rows[0][0], all.Rows[1][0], all.Rows[2][0] });
        }

        [Fact]
        public void RejectedWhereReachesTheCaller()
        {
            // The server rejects the unknown column, and the exception reaches the caller
            // unwrapped.
            Assert.Throws<SqlException>(() => new DAL.Member().GetList("NoSuchColumn=1"));
        }

        /// <summary>
        /// Sex is a parameter so that the two members differ, and the Job edit then flips it.
        /// </summary>
        static Model.Member NewMember(string name, bool sex)
        {
            return new Model.Member
            {
                Meb_Name = name, Meb_Pwd = "123456", Meb_Email = name + "@mail.com", Meb_RealName = "张三", Meb_Sex = sex,
                Meb_Company = "某公司", Meb_CompanyAddr = "北京", Meb_PostCode = "100000", Meb_Tell = "010-1234567", Meb_Fax = "010-7654321", Meb_Remark = ""
            };
        }

        static Model.Product NewProduct(string name, bool hot)
        {
            return new Model.Product
            {
                P_Type_ID = "01", P_Name = name, P_Img = name + ".jpg", P_Pack = "捆", P_Output = "100吨", P_DeliveryTime = "七天",
                P_Payment = "电汇", P_Origin = "天津", P_Certification = "ISO9001", P_Number = "A-1", P_Standard = "GB", P_Quality = "一级",
                P_HotFlag = hot, P_Publisher = "admin", P_PublishTime = new DateTime(2026, 11, 30, 17, 45, 20)
            };
        }
    }
}
