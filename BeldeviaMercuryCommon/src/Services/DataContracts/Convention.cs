using System;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
	/// <summary>
	/// Represents a convention
	/// </summary>
	[DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
	public class Convention
	{
		/// <summary>
		/// Unique id (GUID)
		/// </summary>
		[DataMember(Order = 1, IsRequired = true)]
		public Guid ExternalId { get; set; }

		/// <summary>
		/// Name of the convention
		/// </summary>
		[DataMember(Order = 2, IsRequired = true)]
		public string Name { get; set; }

		/// <summary>
		/// Null means no parent; optional, so senders that omit it still deserialize.
		/// </summary>
		[DataMember(Order = 3, IsRequired = false)]
		public Guid? ParentId { get; set; }
	}
}
