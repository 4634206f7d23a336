/*
 * Enumerates transport means, pre-declaration statuses and types, transaction types and transport
 * modes. Every enum starts at 1, so a default zero matches no named member; the two byte-backed
 * enums fit one byte, with Cancelled at 255.
 */
namespace Beldevia.Mercury.Common.Models
{
    public enum MeanOfTransport
    {
        Ground = 1,
        Air,
        Sea,
    }

    public enum PreDeclarationStatus : byte
    {
        Sent = 1,
        SentWaitingConfirmation,
        SentConfirmed,
        Committed,
        Cancelled = 255,
    }

    public enum PreDeclarationType : byte
    {
        Notice = 1,
        Declaration,
        DeclarationWithRemoteCommitment,
    }

    public enum TransactionType
    {
        Validation = 1,
        Export,
        Import,
        ReExport,
        ReImport,
        TransitIn,
        TransitOut,
        PreExport,
    }

    public enum TransportMode
    {
        Cargo  = 1,
        HandCarry,
    }
}
