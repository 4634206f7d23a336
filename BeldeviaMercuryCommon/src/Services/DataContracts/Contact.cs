/*
 * Carries a contact's identity, address and contact details. No member is required, so a message
 * may hold any subset, and members absent from incoming XML stay null.
 */
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
	[DataContract(Namespace = "http://www.beldevia.ch/ns/EATA/1.0")]
	public class Contact
	{
		/// <summary>
		/// EmitDefaultValue is on for all fifteen members, so a null string is still written as an
		/// empty element marked nil, and every element appears in outgoing messages.
		/// </summary>
		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 1)]
		public string UID { get; set; }

		/// <summary>
		/// Nullable, so a contact without a type is serialized as nil instead of falling back to
		/// the enum's first value.
		/// </summary>
		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 2)]
		public ContactType? Type { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 3)]
		public string CompanyName { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 4)]
		public string Title { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 5)]
		public string LastName { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 6)]
		public string FirstName { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 7)]
		public string Street1 { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 8)]
		public string Street2 { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 9)]
		public string Zip { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 10)]
		public string City { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 11)]
		public string State { get; set; }

		/// <summary>
		/// A plain string, not the Country contract used elsewhere in this namespace.
		/// </summary>
		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 12)]
		public string Country { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 13)]
		public string Email { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 14)]
		public string Phone { get; set; }

		[DataMember(IsRequired = false, EmitDefaultValue = true, Order = 15)]
		public string Website { get; set; }
	}
}
