/*
 * A serializable article of a carnet's list. Position and Quantity are required, and every other
 * member is optional.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    /// <summary>
    /// One article of a carnet's general list, as carnetArticlesArticle is in XML.
    /// </summary>
    [DataContract(Namespace = Consts.Ns)]
    public class Item
    {
        [DataMember(Order = 1, IsRequired = true)]
        public int Position { get; set; }

        [DataMember(Order = 2, IsRequired = false)]
        public string Name { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        public int Quantity { get; set; }

        /// <summary>
        /// Nullable, so a missing weight stays distinct from a weight of zero. Value is a plain
        /// long, so it reads as 0 when absent.
        /// </summary>
        [DataMember(Order = 4, IsRequired = false)]
        public decimal? Weight { get; set; }

        [DataMember(Order = 5, IsRequired = false)]
        public string WeightUnit { get; set; }

        [DataMember(Order = 6, IsRequired = false)]
        public long Value { get; set; }

        [DataMember(Order = 7, IsRequired = false)]
        public string Origin { get; set; }
    }
}
