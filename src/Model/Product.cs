/*
 * Serializable data object for one product row with no logic of its own. Apart from the integer
 * P_ID, the bool P_HotFlag and the DateTime P_PublishTime, every field is a string, P_Type_ID
 * included, so any number or date in the others is kept as text.
 */
using System;

namespace SOLROLIX.Model
{
    /// <summary>
    /// 实体类:Product
    /// </summary>
    [Serializable]
    public class Product
    {
        public int P_ID { get; set; }
        public string P_Type_ID { get; set; }
        public string P_Name { get; set; }
        public string P_Img { get; set; }
        public string P_Pack { get; set; }
        public string P_Output { get; set; }
        public string P_DeliveryTime { get; set; }
        public string P_Payment { get; set; }
        public string P_Origin { get; set; }
        public string P_Certification { get; set; }
        public string P_Number { get; set; }
        public string P_Standard { get; set; }
        public string P_Quality { get; set; }
        public bool P_HotFlag { get; set; }
        public string P_Publisher { get; set; }
        public DateTime P_PublishTime { get; set; }
    }
}
