/*
 * Defines the news item exchanged by the services and binds it to the INews interfaces from the
 * models namespace, fixing their type parameters to NewsType and a collection of ContentRecipient.
 * An item has an identifier, type, push flag, recipients, activation flag, publication date and
 * optional end date, language, title, short and long descriptions, timestamp, optional image and
 * highlight flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Beldevia.Mercury.Common.Models;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
    [DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
    public class News : INews<NewsType, ICollection<ContentRecipient>>, INews
    {
        [DataMember(Order = 1, IsRequired = true)]
        public Guid Uid { get; set; }

        [DataMember(Order = 2, IsRequired = true)]
        public NewsType Type { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        public bool IsPush { get; set; }

        [DataMember(Order = 4, IsRequired = true)]
        public ICollection<ContentRecipient> Recipients { get; set; }

        [DataMember(Order = 5, IsRequired = true)]
        public bool IsActivated { get; set; }

        [DataMember(Order = 6, IsRequired = true)]
        public DateTime PublicationDate { get; set; }

        /// <summary>
        /// EndDate is nullable, and EmitDefaultValue = true writes a null as an element marked nil
        /// instead of dropping it.
        /// </summary>
        [DataMember(Order = 7, IsRequired = false, EmitDefaultValue = true)]
        public DateTime? EndDate { get; set; }

        [DataMember(Order = 8, IsRequired = true)]
        public string LanguageId { get; set; }

        [DataMember(Order = 9, IsRequired = true)]
        public string Title { get; set; }

        [DataMember(Order = 10, IsRequired = true)]
        public string ShortDescription { get; set; }

        [DataMember(Order = 11, IsRequired = true)]
        public string LongDescription { get; set; }

        [DataMember(Order = 12, IsRequired = true)]
        public DateTime LastModificationTime { get; set; }

        /// <summary>
        /// Image is optional, and a null File is likewise written as a nil element.
        /// </summary>
        [DataMember(Order = 13, IsRequired = false, EmitDefaultValue = true)]
        public File Image { get; set; }

        [DataMember(Order = 14, IsRequired = true)]
        public bool Highlighted { get; set; }
    }
}
