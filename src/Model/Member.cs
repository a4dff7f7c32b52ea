/*
 * Serializable data object for one member row, which the example program passes to DAL.Member; it
 * holds no checks, so any string may be null. Meb_ID is the integer key and Meb_Sex is a bool.
 */
using System;

namespace SOLROLIX.Model
{
    /// <summary>
    /// 实体类:Member
    /// </summary>
    [Serializable]
    public class Member
    {
        public int Meb_ID { get; set; }
        public string Meb_Name { get; set; }
        public string Meb_Pwd { get; set; }
        public string Meb_Email { get; set; }
        public string Meb_RealName { get; set; }
        public bool Meb_Sex { get; set; }
        public string Meb_Company { get; set; }
        public string Meb_CompanyAddr { get; set; }
        public string Meb_PostCode { get; set; }
        public string Meb_Tell { get; set; }
        public string Meb_Fax { get; set; }
        public string Meb_Remark { get; set; }
    }
}
