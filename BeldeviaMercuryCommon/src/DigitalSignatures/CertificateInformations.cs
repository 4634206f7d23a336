/*
 * Builds a certificate's name and common name from its type, country and environment. Every setter
 * clears both cached strings, and reading Name rebuilds the two together, so CommonName stays null
 * until Name has been read after the latest change. For example, Type Customs, CountryId "DE" and
 * Environment Test give Name "customs-de" and CommonName
 * "customs-de.atacarnet-test.registry.example". With Prod the environment segment is left out.
 * CertificateValidator parses common names of this shape.
 */
using System;
using System.Text;

namespace Beldevia.Mercury.Common.DigitalSignatures
{
    public class CertificateInformations
    {
        public enum CertificateType
        {
            Ngo,
            Io,
            Customs,
        }

        public enum CertificateEnvironment
        {
            Prod,
            PreProd,
            Test,
            Dev,
        }

        string _countryId;
        string _state;
        string _city;
        string _organizationName;
        string _organizationUnit;
        /// <summary>
        /// Enum fields start at their first members, so an unset instance is Ngo and Prod.
        /// </summary>
        CertificateType _type;
        CertificateEnvironment _environment;

        string _name;
        string _commonName;

        void SetDirty()
        {
            _name = null;
            _commonName = null;
        }

        public string CountryId
        {
            get { return _countryId; }
            set {
                // Stored in upper case; Name lowercases it again when it builds the name.
                _countryId = value?.ToUpper();
                SetDirty();
            }
        }

        public string State
        {
            get { return _state; }
            set {
                _state = value;
                SetDirty();
            }
        }

        public string City
        {
            get { return _city; }
            set {
                _city = value;
                SetDirty();
            }
        }

        public string OrganizationName
        {
            get { return _organizationName; }
            set {
                _organizationName = value;
                SetDirty();
            }
        }

        public string OrganizationUnit
        {
            get { return _organizationUnit; }
            set {
                _organizationUnit = value;
                SetDirty();
            }
        }

        public CertificateType Type
        {
            get { return _type; }
            set {
                _type = value;
                SetDirty();
            }
        }

        public CertificateEnvironment Environment
        {
            get { return _environment; }
            set {
                _environment = value;
                SetDirty();
            }
        }

        public string Name
        {
            get {
                // Returns the value cached by an earlier read; any setter resets it to null.
                if( _name != null )
                    return _name;

                StringBuilder sb = new StringBuilder();
                switch( Type ) {
                    case CertificateType.Ngo:
                        sb.Append( "ngo" );
                        break;
                    case CertificateType.Io:
                        sb.Append( "io" );
                        break;
                    case CertificateType.Customs:
                        sb.Append( "customs" );
                        break;
                    default:
                        throw new InvalidOperationException( $"Invalid type {Type}" );
                }
                sb.Append( '-' );
                // CountryId must be set before Name is read, because a null value cannot be
                // lowercased.
                sb.Append( CountryId.ToLower() );

                // The short name is captured before the domain suffix is appended, so one builder
                // yields both strings.
                _name = sb.ToString();
                sb.Append( ".atacarnet" );

                switch( Environment ) {
                    case CertificateEnvironment.PreProd:
                        sb.Append( "-preprod" );
                        break;
                    case CertificateEnvironment.Test:
                        sb.Append( "-test" );
                        break;
                    case CertificateEnvironment.Dev:
                        sb.Append( "-dev" );
                        break;
                    case CertificateEnvironment.Prod:
                        break;
                    default:
                        throw new InvalidOperationException( $"Invalid environment {Environment}" );
                }
                sb.Append( ".registry.example" );

                _commonName = sb.ToString();

                return _name;
            }
        }

        /// <summary>
        /// Only reads the cache filled by Name and never builds the value itself.
        /// </summary>
        public string CommonName => _commonName;
    }
}
