/*
 * Describes a news item with publication and optional end dates, language, title and texts, and
 * push and activation flags. The generic form adds a Type constrained to an enum and a Recipients
 * value of any type.
 */
using System;

namespace Beldevia.Mercury.Common.Models
{
    public interface INews
    {
        bool IsPush { get; set; }

        Guid Uid { get; set; }

        bool IsActivated { get; set; }

        DateTime PublicationDate { get; set; }

        DateTime? EndDate { get; set; }

        string LanguageId { get; set; }

        string Title { get; set; }

        string ShortDescription { get; set; }

        string LongDescription { get; set; }

        DateTime LastModificationTime { get; set; }
    }

    public interface INews<TType, TRecipients> : INews
        where TType : Enum
    {
        TType Type { get; set; }

        TRecipients Recipients { get; set; }
    }
}
