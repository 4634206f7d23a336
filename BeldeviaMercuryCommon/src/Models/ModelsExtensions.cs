/*
 * Converts enums between the model types and their Services.DataContracts counterparts, and copies
 * transaction detail fields between ITransactionInfos implementations. Every enum conversion
 * matches members by name through an explicit switch rather than a cast, so the two enums may use
 * different numeric values. Any value without a case, such as an out-of-range integer cast to the
 * enum, throws ArgumentOutOfRangeException. The CopyTo overloads all lead to one generic method
 * that copies the text fields and maps the transport enum with the function it is given.
 */
using System;
using Beldevia.Mercury.Common.Services.DataContracts;

namespace Beldevia.Mercury.Common.Models
{
    public static class ModelsExtensions
    {
        #region MeanOfTransport

        /// <summary>
        /// Ground, Air and Sea each map to the model member of the same name. A member added to
        /// either enum needs a case here and in ToDataContract, or its values will throw.
        /// </summary>
        public static MeanOfTransport ToModel( this Services.DataContracts.MeanOfTransport item )
        {
            switch( item ) {
                case Services.DataContracts.MeanOfTransport.Ground:
                    return Models.MeanOfTransport.Ground;
                case Services.DataContracts.MeanOfTransport.Air:
                    return Models.MeanOfTransport.Air;
                case Services.DataContracts.MeanOfTransport.Sea:
                    return Models.MeanOfTransport.Sea;
            }
            throw new ArgumentOutOfRangeException( nameof( item ), item, null );
        }

        /// <summary>
        /// Inverse of the ToModel above, so a round trip returns the original value for the three
        /// handled members.
        /// </summary>
        public static Services.DataContracts.MeanOfTransport ToDataContract( this Models.MeanOfTransport item )
        {
            switch( item ) {
                case Models.MeanOfTransport.Ground:
                    return Services.DataContracts.MeanOfTransport.Ground;
                case Models.MeanOfTransport.Air:
                    return Services.DataContracts.MeanOfTransport.Air;
                case Models.MeanOfTransport.Sea:
                    return Services.DataContracts.MeanOfTransport.Sea;
            }
            throw new ArgumentOutOfRangeException( nameof( item ), item, null );
        }

        #endregion

        #region PreDeclarationStatus

        /// <summary>
        /// Maps the four pre-declaration states by name; CarnetProxyPreDeclaration.Status holds the
        /// model side.
        /// </summary>
        public static PreDeclarationStatus ToModel( this Services.DataContracts.PreDeclarationStatus value )
        {
            switch( value ) {
                case Services.DataContracts.PreDeclarationStatus.Sent:
                    return PreDeclarationStatus.Sent;
                case Services.DataContracts.PreDeclarationStatus.SentWaitingConfirmation:
                    return PreDeclarationStatus.SentWaitingConfirmation;
                case Services.DataContracts.PreDeclarationStatus.SentConfirmed:
                    return PreDeclarationStatus.SentConfirmed;
                case Services.DataContracts.PreDeclarationStatus.Cancelled:
                    return PreDeclarationStatus.Cancelled;
            }
            throw new ArgumentOutOfRangeException( nameof( value ), value, null );
        }

        /// <summary>
        /// Inverse of the status ToModel, with the same four cases.
        /// </summary>
        public static Services.DataContracts.PreDeclarationStatus ToDataContract( this PreDeclarationStatus value )
        {
            switch( value ) {
                case PreDeclarationStatus.Sent:
                    return Services.DataContracts.PreDeclarationStatus.Sent;
                case PreDeclarationStatus.SentWaitingConfirmation:
                    return Services.DataContracts.PreDeclarationStatus.SentWaitingConfirmation;
                case PreDeclarationStatus.SentConfirmed:
                    return Services.DataContracts.PreDeclarationStatus.SentConfirmed;
                case PreDeclarationStatus.Cancelled:
                    return Services.DataContracts.PreDeclarationStatus.Cancelled;
            }
            throw new ArgumentOutOfRangeException( nameof( value ), value, null );
        }

        #endregion

        #region TransactionInfos
        /// <summary>
        /// Same-type copy: the identity lambda selects the generic overload below with TSource and
        /// TDest both T, so the enum value is copied unchanged.
        /// </summary>
        public static void CopyTo<T>( this ITransactionInfos<T> source, ITransactionInfos<T> destination ) where T : struct
        {
            source.CopyTo( destination, t => t );
        }

        /// <summary>
        /// Overwrites all eight destination properties, including with nulls from the source, and
        /// assigns the strings by reference. The enum is mapped last, so if map throws, the seven
        /// text fields have already been replaced.
        /// </summary>
        public static void CopyTo<TSource, TDest>( this ITransactionInfos<TSource> source, ITransactionInfos<TDest> destination, Func<TSource, TDest> map ) where TSource : struct where TDest : struct
        {
            destination.DeclaredGoods = source.DeclaredGoods;
            destination.DefinitiveImportationGoods = source.DefinitiveImportationGoods;
            destination.UndergoneProcesAbroadGoods = source.UndergoneProcesAbroadGoods;
            destination.IntendedUsedAt = source.IntendedUsedAt;
            destination.PackagingDetails = source.PackagingDetails;
            destination.DocumentsPresented = source.DocumentsPresented;
            destination.Remarks = source.Remarks;
            destination.MeanOfTransport = map( source.MeanOfTransport );
        }

        /// <summary>
        /// Copies from the model side to the data-contract side, passing ToDataContract as the map.
        /// QrCodeTransactionPreparationInfos is one source type this overload accepts.
        /// </summary>
        public static void CopyTo( this ITransactionInfos<MeanOfTransport> source, ITransactionInfos<Services.DataContracts.MeanOfTransport> destination )
        {
            source.CopyTo( destination, ToDataContract );
        }

        /// <summary>
        /// Copies from the data-contract side to the model side. The Func parameter type picks the
        /// MeanOfTransport overload of ToModel from the method group.
        /// </summary>
        public static void CopyTo( this ITransactionInfos<Services.DataContracts.MeanOfTransport> source, ITransactionInfos<MeanOfTransport> destination )
        {
            source.CopyTo( destination, ToModel );
        }
        #endregion

        /// <summary>
        /// Maps all eight transaction types by name. ConfirmationCodeComputer and
        /// CarnetProxyTransactionCode.GenerateId write the model enum's numeric value, so it is the
        /// model numbers, not the data-contract ones, that end up in codes and ids.
        /// </summary>
        public static TransactionType ToModel( this Services.DataContracts.TransactionType value )
        {
            switch( value ) {
                case Services.DataContracts.TransactionType.Import:
                    return TransactionType.Import;
                case Services.DataContracts.TransactionType.Export:
                    return TransactionType.Export;
                case Services.DataContracts.TransactionType.ReImport:
                    return TransactionType.ReImport;
                case Services.DataContracts.TransactionType.ReExport:
                    return TransactionType.ReExport;
                case Services.DataContracts.TransactionType.TransitIn:
                    return TransactionType.TransitIn;
                case Services.DataContracts.TransactionType.TransitOut:
                    return TransactionType.TransitOut;
                case Services.DataContracts.TransactionType.Validation:
                    return TransactionType.Validation;
                case Services.DataContracts.TransactionType.PreExport:
                    return TransactionType.PreExport;
            }
            throw new ArgumentOutOfRangeException( nameof( value ), value, null );
        }

        /// <summary>
        /// Inverse of the transaction type ToModel, covering the same eight members.
        /// </summary>
        public static Services.DataContracts.TransactionType ToDataContract( this TransactionType value )
        {
            switch( value ) {
                case TransactionType.Import:
                    return Services.DataContracts.TransactionType.Import;
                case TransactionType.Export:
                    return Services.DataContracts.TransactionType.Export;
                case TransactionType.ReImport:
                    return Services.DataContracts.TransactionType.ReImport;
                case TransactionType.ReExport:
                    return Services.DataContracts.TransactionType.ReExport;
                case TransactionType.TransitIn:
                    return Services.DataContracts.TransactionType.TransitIn;
                case TransactionType.TransitOut:
                    return Services.DataContracts.TransactionType.TransitOut;
                case TransactionType.Validation:
                    return Services.DataContracts.TransactionType.Validation;
                case TransactionType.PreExport:
                    return Services.DataContracts.TransactionType.PreExport;
            }
            throw new ArgumentOutOfRangeException( nameof( value ), value, null );
        }

        #region TransportMode

        /// <summary>
        /// Maps the two transport modes, Cargo and HandCarry, by name; any other value throws.
        /// </summary>
        public static TransportMode ToModel( this Services.DataContracts.TransportMode item )
        {
            switch( item ) {
                case Services.DataContracts.TransportMode.Cargo:
                    return Models.TransportMode.Cargo;
                case Services.DataContracts.TransportMode.HandCarry:
                    return Models.TransportMode.HandCarry;
            }
            throw new ArgumentOutOfRangeException( nameof( item ), item, null );
        }

        /// <summary>
        /// Inverse mapping for the two transport modes.
        /// </summary>
        public static Services.DataContracts.TransportMode ToDataContract( this Models.TransportMode item )
        {
            switch( item ) {
                case Models.TransportMode.Cargo:
                    return Services.DataContracts.TransportMode.Cargo;
                case Models.TransportMode.HandCarry:
                    return Services.DataContracts.TransportMode.HandCarry;
            }
            throw new ArgumentOutOfRangeException( nameof( item ), item, null );
        }

        #endregion
    }
}
