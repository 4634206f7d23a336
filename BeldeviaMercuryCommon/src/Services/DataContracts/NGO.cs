/*
 * Carries the NGO settings record: language, development technology, test and production URLs,
 * workflow and billing flags, remarks, bank details, related IO and directory collections, and a
 * modification timestamp. Almost every member is required, so an incoming message missing one
 * fails deserialization. The explicit EmitDefaultValue = true keeps false flags and null strings
 * in the output, so the receiving side still finds each required element.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.DataContracts
{
	[DataContract(Namespace = "http://www.contracts.example/ns/EATA/1.0")]
	public class NGO
	{
		[DataMember(Order = 1, IsRequired = true, EmitDefaultValue = true)]
		public string LanguageId { get; set; }

		[DataMember(Order = 2, IsRequired = true, EmitDefaultValue = true)]
		public DevTechnology Technology { get; set; }

		[DataMember(Order = 3, IsRequired = true, EmitDefaultValue = true)]
		public string UrlTestEnvironment { get; set; }

		[DataMember(Order = 4, IsRequired = true, EmitDefaultValue = true)]
		public string UrlProdEnvironment { get; set; }

		[DataMember(Order = 5, IsRequired = true, EmitDefaultValue = true)]
		public bool DelegateInput { get; set; }

		[DataMember(Order = 6, IsRequired = true, EmitDefaultValue = true)]
		public bool UsesWebservice { get; set; }

		[DataMember(Order = 7, IsRequired = true, EmitDefaultValue = true)]
		public bool IsSemesterDone { get; set; }

		[DataMember(Order = 8, IsRequired = true, EmitDefaultValue = true)]
		public bool YearlyBilling { get; set; }

		[DataMember(Order = 9, IsRequired = true, EmitDefaultValue = true)]
		public bool UseGlobalAct { get; set; }

		[DataMember(Order = 10, IsRequired = true, EmitDefaultValue = true)]
		public string Remarks { get; set; }

		[DataMember(Order = 11, IsRequired = true, EmitDefaultValue = true)]
		public string BankInformation { get; set; }

		[DataMember(Order = 12, IsRequired = true, EmitDefaultValue = true)]
		public bool BlockCountriesNotInBoxP { get; set; }

		/// <summary>
		/// LastModificationTime is a non-nullable DateTime, so an unset value is written as
		/// DateTime.MinValue rather than omitted.
		/// </summary>
		[DataMember(Order = 13, IsRequired = true)]
		public DateTime LastModificationTime { get; set; }

		/// <summary>
		/// IOes is optional, but ItProviders below is required, so ItProviders must appear in every
		/// message.
		/// </summary>
		[DataMember(Order = 14, IsRequired = false, EmitDefaultValue = true)]
		public ICollection<IO> IOes { get; set; }

		[DataMember(Order = 15, IsRequired = true)]
		public ICollection<Directory> ItProviders { get; set; }

		/// <summary>
		/// GivePreExportToNICS is optional, so a message without it deserializes with the flag
		/// false.
		/// </summary>
		[DataMember(Order = 16, IsRequired = false, EmitDefaultValue = true)]
		public bool GivePreExportToNICS { get; set; }
	}
}
