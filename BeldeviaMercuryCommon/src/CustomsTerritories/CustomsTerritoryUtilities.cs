/*
 * Decides whether a user's country belongs to a customs territory, identified by code, on a given
 * day, and whether a transaction is domestic. Both public methods first normalise the date to a
 * UTC calendar day. They then take the first territory whose code matches and test its members. A
 * member counts only if its country matches and its From/To window covers the day. Both bounds are
 * inclusive, and a null To means the window has no end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Beldevia.Mercury.Common.Services.DataContracts;
using static Beldevia.Mercury.Common.CommonExtensions;

namespace Beldevia.Mercury.Common.CustomsTerritories
{
    public class CustomsTerritoryUtilities : ICustomsTerritoryUtilities
    {
        public void LoadInfos( ICollection<CustomsTerritory> customsTerritories, string userCountry, string carnetCustomsTerritory,
                               string transactionCustomsTerritory, DateTime date, out bool allowed, out bool domestic )
        {
            if( customsTerritories == null )
                throw new ArgumentNullException( nameof( customsTerritories ) );
            if( userCountry == null )
                throw new ArgumentNullException( nameof( userCountry ) );
            if( carnetCustomsTerritory == null )
                throw new ArgumentNullException( nameof( carnetCustomsTerritory ) );
            if( transactionCustomsTerritory == null )
                throw new ArgumentNullException( nameof( transactionCustomsTerritory ) );

            NormalizeDate( ref date );

            // Only the first territory with a matching code is considered. If the user's country
            // is not an active member of it, both outputs are false and later entries are never
            // examined.
            foreach( var customsTerritory in customsTerritories ) {
                if( !Eq( customsTerritory.Code, transactionCustomsTerritory ) )
                    continue;

                // Le territoire douanier est trouvé
                if( AnyMember( customsTerritory.Members, userCountry, date ) ) {
                    allowed = true;
                    // Domestic means the carnet's territory code equals the transaction's
                    // territory code; it is only computed once access is allowed.
                    domestic = Eq( carnetCustomsTerritory, transactionCustomsTerritory );
                    return;
                }
                domestic = false;
                allowed = false;
                return;
            }

            // Territoire douanier non trouvé ou pas de members
            domestic = false;
            allowed = false;
        }

        public bool IsDomestic( ICollection<CustomsTerritory> customsTerritories, string userCountry, string customsTerritory, DateTime date )
        {
            if( customsTerritories == null )
                throw new ArgumentNullException( nameof( customsTerritories ) );
            if( userCountry == null )
                throw new ArgumentNullException( nameof( userCountry ) );
            if( customsTerritory == null )
                throw new ArgumentNullException( nameof( customsTerritory ) );

            NormalizeDate( ref date );

            return customsTerritories
                .Where( ct => Eq( ct.Code, customsTerritory ) )
                .Select( ct => AnyMember( ct.Members, userCountry, date ))
                .FirstOrDefault();
        }

        static void NormalizeDate( ref DateTime date )
        {
            switch( date.Kind ) {
                case DateTimeKind.Local:
                    date = date.ToUniversalTime();
                    break;
                case DateTimeKind.Unspecified:
                    // Unspecified values are relabelled as UTC without shifting the clock time,
                    // whereas local values are converted.
                    date = DateTime.SpecifyKind( date, DateTimeKind.Utc );
                    break;
                case DateTimeKind.Utc:
                    break;
                default: throw new ArgumentOutOfRangeException( "Kind", date.Kind, null );
            }
            // Comparison is by day: the time of day is discarded, so any hour of a day is compared
            // as that day's midnight against From and To.
            date = date.Date;
        }

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static bool IsMember( CustomsTerritoryMember member, string country, DateTime date ) => Eq( country, member.Country ) && IsActive( member, date );

        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        static bool IsActive( CustomsTerritoryMember member, DateTime date ) => member.From <= date && ( member.To == null || member.To >= date );

        static bool AnyMember( ICollection<CustomsTerritoryMember> members, string country, DateTime date ) => members.Any( m => IsMember( m, country, date ) );
    }
}
