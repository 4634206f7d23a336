/*
 * Fault payloads returned by service operations: an error code, a main and a detail message, and
 * optional per-property validation errors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Beldevia.Mercury.Common.Services.Errors
{
    [DataContract(Namespace = Consts.Ns)]
    public class ServiceOperationFault
    {
        /// <summary>
        /// Only this integer form is serialized, under the name Code. The enum property below is
        /// not a data member; both directions cast, so an integer with no matching ErrorCode member
        /// still round-trips unchanged.
        /// </summary>
        [DataMember(Name = "Code", IsRequired = true)]
        public Int32 CodeInt
        {
            get => (Int32) Code;
            set => Code = (ErrorCode) value;
        }

        public ErrorCode Code { get; set; }
        [DataMember] public String? ErrorMessage { get; set; }
        [DataMember] public String? DetailMessage { get; set; }
        [DataMember] public IEnumerable<ValidationError>? ValidationErrors { get; set; }
    }

    [DataContract(Namespace = Consts.Ns)]
    public class ValidationError
    {
        [DataMember] public String? PropertyName { get; set; }
        [DataMember] public String? ErrorMessage { get; set; }
    }
}
