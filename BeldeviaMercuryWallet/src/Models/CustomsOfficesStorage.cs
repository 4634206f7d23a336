using System;
using System.Collections.Generic;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Wallet.Models
{
    /// <summary>
    /// The customs offices last downloaded, kept until TTL.
    /// </summary>
    public class CustomsOfficesStorage
    {
        public DateTime TTL { get; set; }
        public ICollection<CustomsOfficeElement> CustomsOffices { get; set; }
    }
}
