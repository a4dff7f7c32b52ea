/*
 * Serializable picture record: an integer ID with title and URL strings, no logic.
 */
using System;

namespace SOLROLIX.Model
{
    /// <summary>
    /// 实体类:AllPicture
    /// </summary>
    [Serializable]
    public class AllPicture
    {
        public int P_ID { get; set; }
        public string P_Title { get; set; }
        public string P_Url { get; set; }
    }
}
