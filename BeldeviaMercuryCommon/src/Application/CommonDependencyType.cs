/*
 * Lists the Common library's services as pairs of an interface and the class that implements it,
 * so a dependency container can register each class under its interface. All builds fourteen
 * pairs, each made through Of.
 */
using System;
using System.Collections.Generic;
using Beldevia.Mercury.Common.Converters;
using Beldevia.Mercury.Common.Crypto;
using Beldevia.Mercury.Common.CustomsTerritories;
using Beldevia.Mercury.Common.DigitalSignatures;
using Beldevia.Mercury.Common.Services;
using Beldevia.Mercury.Common.Units;
using Beldevia.Mercury.Common.Validators;

namespace Beldevia.Mercury.Common.Application
{
    /// <summary>
    /// One interface → class pair of the Common library, for a dependency container.
    /// </summary>
    public class CommonDependencyType
    {
        public Type Interface { get; }

        public Type Class { get; }

        private CommonDependencyType(Type @interface, Type @class)
        {
            Interface = @interface;
            Class = @class;
        }

        /// <summary>
        /// The TClass : TInterface constraint makes the compiler reject a pair whose class does not
        /// implement its interface. The private constructor leaves this as the only way to make a
        /// pair.
        /// </summary>
        private static CommonDependencyType Of<TInterface, TClass>() where TClass : TInterface
            => new CommonDependencyType(typeof(TInterface), typeof(TClass));

        /// <summary>
        /// Builds a new array on every call, so no caller shares or changes another caller's list.
        /// </summary>
        public static IEnumerable<CommonDependencyType> All() => new[]
        {
            Of<ICertificateValidator, CertificateValidator>(),
            Of<IEataArticleParser, EataArticleParser>(),
            Of<ICarnetNumberValidator, CarnetNumberValidator>(),
            Of<IEataCodeGenerator, EataCodeGenerator>(),
            Of<IEataArticleSetUtility, EataArticleSetUtility>(),
            Of<IPasswordValidator, PasswordValidator>(),
            Of<IUrlManager, UrlManager>(),
            Of<IJsonConverter, JsonConverter>(),
            Of<IEataAttachmentTools, EataAttachmentTools>(),
            Of<ICustomsTerritoryUtilities, CustomsTerritoryUtilities>(),
            Of<ITotalWeightConverter, TotalWeightConverter>(),
            Of<IWeightConverter, WeightConverter>(),
            Of<IEataTransactionCodeCrypto, EataTransactionCodeCrypto>(),
            Of<IConfirmationCodeComputer, ConfirmationCodeComputer>(),
        };
    }
}
