/*
 * Serializable record pairing an integer Detail_ID with one Details text.
 */
using System;

namespace SOLROLIX.Model
{
    /// <summary>
    /// 实体类:DisCribe
    /// </summary>
    [Serializable]
    public class DisCribe
    {
        public int Detail_ID { get; set; }
        public string Details { get; set; }
    }
}
