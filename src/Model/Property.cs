/*
 * Serializable record holding three integer keys, Pro_Id, User_Id and Oper_Id, with no logic.
 */
using System;

namespace SOLROLIX.Model
{
    /// <summary>
    /// 实体类:Property
    /// </summary>
    [Serializable]
    public class Property
    {
        public int Pro_Id { get; set; }
        public int User_Id { get; set; }
        public int Oper_Id { get; set; }
    }
}
