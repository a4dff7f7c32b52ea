/*
 * Serializable record with an integer ID, three image and title string pairs and one video string;
 * no field is checked or required.
 */
using System;

namespace SOLROLIX.Model
{
    /// <summary>
    /// 实体类:WorkerLive
    /// </summary>
    [Serializable]
    public class WorkerLive
    {
        public int ID { get; set; }
        public string Img1 { get; set; }
        public string Title1 { get; set; }
        public string Img2 { get; set; }
        public string Title2 { get; set; }
        public string Img3 { get; set; }
        public string Title3 { get; set; }
        public string Video1 { get; set; }
    }
}
