/*
 * Stateless extension helpers for the wallet. They find positions in collections, turn transaction
 * types into display strings or codes, and convert service contracts to wallet models through a
 * JSON round trip. They also write bytes to memory streams, copy a Device, test collections that
 * may be null, delete files with a guard and append to arrays. DeleteSafe is the only one that
 * reaches outside its arguments, reporting failures to App.Instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Wallet.Files;
using Beldevia.Mercury.Wallet.Models;

namespace Beldevia.Mercury.Wallet
{
    public static class WalletExtensions
    {
        /// <summary>
        /// Returns the zero-based position of the first item that matches, in enumeration order, or
        /// -1 if none does; for [a, b, c] matching b, the result is 1.
        /// </summary>
        public static int IndexOf<T>(this ICollection<T> collection, Func<T, bool> found)
        {
            var pos = 0;
            foreach (var t in collection)
            {
                if (found(t))
                    return pos;

                pos++;
            }

            return -1;
        }

        /// <summary>
        /// Export maps to Dict.TypeExit instead of Dict.Type2 when countryAllowPreExport is true;
        /// any value outside the eight listed cases throws.
        /// </summary>
        public static string Translate(this Common.Models.TransactionType type, bool countryAllowPreExport)
        {
            switch (type)
            {
                case Common.Models.TransactionType.Validation:
                    return Dict.Type1;
                case Common.Models.TransactionType.Export:
                    return countryAllowPreExport ? Dict.TypeExit : Dict.Type2;
                case Common.Models.TransactionType.Import:
                    return Dict.Type3;
                case Common.Models.TransactionType.ReExport:
                    return Dict.Type4;
                case Common.Models.TransactionType.ReImport:
                    return Dict.Type5;
                case Common.Models.TransactionType.TransitIn:
                    return Dict.Type6;
                case Common.Models.TransactionType.TransitOut:
                    return Dict.Type7;
                case Common.Models.TransactionType.PreExport:
                    return Dict.Type8;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Gives "Exit" only for Export when countryAllowPreExport is true; otherwise the enum's
        /// integer value as text, so a member with value 3 gives "3".
        /// </summary>
        public static string ComputeTransactionType(this TransactionType type, bool countryAllowPreExport)
            => type == TransactionType.Export && countryAllowPreExport
                ? "Exit"
                : ((int)type).ToString();

        /// <summary>
        /// Works like IndexOf on any enumerable and also returns the first match; with no match,
        /// pos is -1 and item is default(T).
        /// </summary>
        public static void Get<T>(this IEnumerable<T> enumerable, Func<T, bool> filter, out int pos, out T item)
        {
            var position = 0;
            foreach (var value in enumerable)
            {
                if (filter(value))
                {
                    pos = position;
                    item = value;
                    return;
                }

                position++;
            }

            item = default;
            pos = -1;
        }

        public static WalletCarnet ToWallet(this Carnet item)
        {
            // This clears IssuingOffice on the caller's own Carnet object, not only on the copy,
            // so the JSON carries no issuing office.
            item.IssuingOffice = null;
            // The JSON round trip matches properties by name; members that WalletCarnet lacks are
            // not carried over.
            return JsonConvert.DeserializeObject<WalletCarnet>(JsonConvert.SerializeObject(item));
        }

        public static WalletTransaction ToWallet(this Transaction item)
            => JsonConvert.DeserializeObject<WalletTransaction>(JsonConvert.SerializeObject(item));

        public static void Write(this MemoryStream stream, string str)
            => stream.Write(Encoding.UTF8.GetBytes(str));

        public static void Write(this MemoryStream stream, byte[] buffer)
            => stream.Write(buffer, 0, buffer.Length);

        public static Device Clone(this Device original)
        {
            return new Device()
            {
                DeviceId = original.DeviceId,
                Lang = original.Lang,
                OS = original.OS,
                PublicKey = original.PublicKey,
                PushId = original.PushId,
                PushNotification = original.PushNotification
            };
        }

        /// <summary>
        /// True only for a non-null collection with at least one item; null gives false instead of
        /// throwing.
        /// </summary>
        public static bool AnyNullSafe<T>(this ICollection<T> collection)
            => collection != null && collection.Count > 0;

        public static void AddRange<T>(this ISet<T> collection, IEnumerable<T> values)
        {
            foreach (var value in values)
                collection.Add(value);
        }

        /// <summary>
        /// Any exception from Exists or Delete goes to App.Instance.SaveException and is not
        /// rethrown, so callers never see the failure.
        /// </summary>
        public static void DeleteSafe<T>(this IFile<T> file)
        {
            try
            {
                if (file.Exists())
                {
                    file.Delete();
                }
            }
            catch (Exception e)
            {
                App.Instance.SaveException(e);
            }
        }

        /// <summary>
        /// Every status other than Activated and Issued counts as blocked, including any status
        /// added later.
        /// </summary>
        public static bool IsBlocked(this WalletCarnet carnet)
            => carnet.Status != CarnetStatus.Activated && carnet.Status != CarnetStatus.Issued;

        /// <summary>
        /// Returns a new array one longer with item at the end, leaving the input unchanged; a null
        /// or empty array gives a one-element array.
        /// </summary>
        public static T[] Add<T>(this T[] array, T item)
        {
            if (array == null || array.Length == 0)
                return new[]{item};

            var newArray = new T[array.Length + 1];
            Array.Copy(array, 0, newArray, 0, array.Length);

            newArray[newArray.Length - 1] = item;
            return newArray;
        }
    }
}
