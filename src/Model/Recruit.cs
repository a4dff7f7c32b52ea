/*
 * Serializable data object for one recruit post; its key id is a long, unlike the int keys of the
 * other models.
 */
using System;

namespace SOLROLIX.Model
{
    /// <summary>
    /// 实体类:Recruit
    /// </summary>
    [Serializable]
    public class Recruit
    {
        public long id { get; set; }
        public string Title { get; set; }
        public string Source { get; set; }
        public string Content { get; set; }
        public int ReadNumber { get; set; }
        public DateTime Time { get; set; }
    }
}
