/*
 * Runs a console walk-through of the data access layer: it sets DbHelperSQL's shared connection
 * string first, because DbHelperSQL builds every connection from that field, then adds, reads,
 * updates, lists and deletes members and recruit posts. NewMember and NewRecruit build filled
 * model objects from fixed sample values, and Print writes out the rows of a DataSet. The values
 * that Add returns are used as the keys for later reads, updates, Exists and Delete, so the steps
 * depend on running in this order.
 */
using System;
using System.Data;
using Maticsoft.DBUtility;

namespace SOLROLIX.Example
{
    /// <summary>
    /// 示例:像网站代码那样使用数据访问层
    /// 用法: dotnet run --project example -- [连接字符串]
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // The first command-line argument, if given, replaces the default connection string;
            // this has to happen before the first DAL call.
            DbHelperSQL.connectionString = args.Length > 0 ? args[0] : "Data Source=127.0.0.1,1433;User ID=sa;Password=sa";

            DAL.Member member = new DAL.Member();
            int zhang = member.Add(NewMember("zhangsan", "张三", true));
            int li = member.Add(NewMember("lisi", "李四", false));
            Console.WriteLine("添加会员: " + zhang + ", " + li);
            Model.Member m = member.GetModel(zhang);
            Console.WriteLine("读取会员: " + m.Meb_Name + " " + m.Meb_RealName + " " + m.Meb_Email);
            // Only the e-mail is changed on the model read back, then the whole model goes to
            // Update, and the next GetModel shows whether the change was stored.
            m.Meb_Email = "zhangsan@example.com";
            member.Update(m);
            Console.WriteLine("修改后: " + member.GetModel(zhang).Meb_Email);
            Print("女会员", member.GetList("Meb_Sex=0"));
            Print("最新会员", member.GetList(1, "", "Meb_ID desc"));

            DAL.Recruit recruit = new DAL.Recruit();
            int first = recruit.Add(NewRecruit("招聘焊工", new DateTime(2026, 12, 1, 9, 0, 0)));
            int second = recruit.Add(NewRecruit("招聘司机", new DateTime(2026, 12, 8, 14, 30, 0)));
            Console.WriteLine("添加招聘: " + first + ", " + second);
            Model.Recruit r = recruit.GetModel(first);
            r.ReadNumber = 5;
            recruit.Update(r);
            // Title and Time are printed from the local object, but ReadNumber is read again from
            // the database, so the 5 shown is the stored value.
            Console.WriteLine("读取招聘: " + r.Title + " " + r.Time.ToString("yyyy-MM-dd HH:mm") + " 阅读 " + recruit.GetModel(first).ReadNumber);
            Print("最近一条招聘", recruit.GetList(1, "", "Time desc"));

            // Exists is asked before and after Delete on the same key, so the two lines show the
            // delete taking effect.
            Console.WriteLine("会员 " + li + " 存在: " + member.Exists(li));
            member.Delete(li);
            Console.WriteLine("删除后存在: " + member.Exists(li));
        }

        static Model.Member NewMember(string name, string realName, bool sex)
        {
            return new Model.Member
            {
                Meb_Name = name, Meb_Pwd = "123456", Meb_Email = name + "@mail.com", Meb_RealName = realName, Meb_Sex = sex,
                Meb_Company = "某公司", Meb_CompanyAddr = "北京", Meb_PostCode = "100000", Meb_Tell = "010-1234567", Meb_Fax = "", Meb_Remark = ""
            };
        }

        static Model.Recruit NewRecruit(string title, DateTime time)
        {
            // The content is the title plus a fixed phrase, ReadNumber starts at 0 and id stays at
            // 0.
            return new Model.Recruit { Title = title, Source = "人事部", Content = title + ",待遇面议。", ReadNumber = 0, Time = time };
        }

        static void Print(string title, DataSet ds)
        {
            Console.WriteLine(title + ":");
            // Only the first table is printed; a DataSet with no tables throws on Tables[0].
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
            }
        }
    }
}
