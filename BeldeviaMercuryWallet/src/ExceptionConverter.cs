/*
 * Turns an exception into a JSON tree of its message, stack trace, source and inner exception,
 * recursing down the inner chain. An AggregateException also gets an array of all its inner
 * exceptions. A FaultException carrying a ServiceOperationFault also gets the fault's codes,
 * messages and validation errors. A null exception, fault or validation error becomes null rather
 * than an empty object. SerializeException is the public entry point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Beldevia.Mercury.Common.Services.Errors;

namespace Beldevia.Mercury.Wallet
{
    public static class ExceptionConverter
    {
        private static JObject Serialize(Exception e)
        {
            if (e == null)
            {
                return null;
            }

            var result = new JObject();

            result.Add(nameof(e.Message), e.Message);
            result.Add(nameof(e.StackTrace), e.StackTrace);
            result.Add(nameof(e.Source), e.Source);
            // Recursion follows the chain until InnerException is null. For an AggregateException
            // the first inner exception appears both here and in the InnerExceptions array.
            result.Add(nameof(e.InnerException), Serialize(e.InnerException));

            if (e is AggregateException aggregate)
            {
                result.Add(nameof(aggregate.InnerExceptions), ToJArray(aggregate.InnerExceptions.Select(Serialize)));
            }
            else if (e is FaultException<ServiceOperationFault> fault)
            {
                result.Add(nameof(fault.Detail), Serialize(fault.Detail));
            }

            return result;
        }

        private static JObject Serialize(ServiceOperationFault fault)
        {
            if (fault is not null)
            {
                var result = new JObject();

                result.Add(nameof(fault.CodeInt), fault.CodeInt);
                // The "F" format writes the enum value by name, next to the numeric CodeInt.
                result.Add(nameof(fault.Code), fault.Code.ToString("F"));
                result.Add(nameof(fault.ErrorMessage), fault.ErrorMessage);
                result.Add(nameof(fault.DetailMessage), fault.DetailMessage);
                // When ValidationErrors is null the ?. chain passes null for this property instead
                // of an empty array.
                result.Add(nameof(fault.ValidationErrors), fault.ValidationErrors?.Select(Serialize).ToJArray());

                return result;
            }
            else
            {
                return null;
            }
        }

        private static JObject Serialize(ValidationError error)
        {
            if (error is not null)
            {
                var result = new JObject();
                result.Add(nameof(error.PropertyName), error.PropertyName);
                result.Add(nameof(error.ErrorMessage), error.ErrorMessage);

                return result;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Extension used for both arrays built here; items are added in sequence order.
        /// </summary>
        private static JArray ToJArray<T>(this IEnumerable<T> items) where T: JToken
        {
            var result = new JArray();

            foreach (var item in items)
            {
                result.Add(item);
            }

            return result;
        }

        public static JToken SerializeException(Exception e)
        {
            return Serialize(e);
        }
    }
}
