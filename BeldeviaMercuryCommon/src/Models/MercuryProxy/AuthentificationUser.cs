/*
 * Describes a user account. Id and UserName are two views of one lower-cased field, so setting
 * either changes both, and the value is serialised to JSON as "id".
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Common.Models.MercuryProxy
{
    public class AuthentificationUser
    {
        string _id;

        [JsonProperty( PropertyName = "id" )]
        public string Id
        {
            get { return _id; }
            set { _id = value?.ToLowerInvariant(); }
        }

        public string UserName
        {
            get { return _id; }
            set { _id = value?.ToLowerInvariant(); }
        }

        public string Password { get; set; }

        public string CountryId { get; set; }

        public IList<string> Roles { get; set; }

        public IList<CustomsTerritory> CustomsTerritories { get; set; }
    }
}
