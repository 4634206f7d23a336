/*
 * Maps the environment reported by the injected loader to base URLs for the portal services. Each
 * method reads the current environment on every call and picks one of four fixed hosts, so nothing
 * is cached. The two per-country methods check the country id first and build it into the host
 * name. An environment outside the four known values throws InvalidOperationException.
 */
using System;

namespace Beldevia.Mercury.Common.Services;

public class UrlManager : IUrlManager
{
    public UrlManager(IEnvironmentLoader environmentLoader) =>
        _environmentLoader = environmentLoader;

    private readonly IEnvironmentLoader _environmentLoader;

    /// <summary>
    /// The message shows both the name and the number; an undefined value such as 7 formats as 7/7
    /// because the G format falls back to digits.
    /// </summary>
    private static Exception Invalid(Environment environment) =>
        new InvalidOperationException($"Invalid environment {environment:G}/{(int) environment:D}");

    /// <summary>
    /// Checks only the length: "de" passes, "deu" and "" throw ArgumentOutOfRangeException, and
    /// null throws ArgumentNullException. Letters, digits and case are not checked.
    /// </summary>
    private static void ValidateCountryId(string? countryId)
    {
        if (countryId is null)
            throw new ArgumentNullException(nameof(countryId));
        if (countryId.Length != 2)
            throw new ArgumentOutOfRangeException(nameof(countryId), countryId, "Must have a length of 2");
    }

    public String Mercury()
    {
        // Read on each call, so a change in the loader's current environment shows up on the next
        // call.
        Environment environment = _environmentLoader.Current;
        return environment switch
               {
                   Environment.Dev => "https://core.dev.portal.example",
                   Environment.Test => "https://core.test.portal.example",
                   Environment.PreProd => "https://core.preprod.portal.example",
                   Environment.Prod => "https://core.portal.example",
                   _ => throw Invalid(environment)
               };
    }

    public String MercuryProxy()
    {
        Environment environment = _environmentLoader.Current;
        return environment switch
               {
                   Environment.Dev => "https://coreproxy.dev.portal.example",
                   Environment.Test => "https://coreproxy.test.portal.example",
                   Environment.PreProd => "https://coreproxy.preprod.portal.example",
                   Environment.Prod => "https://coreproxy.portal.example",
                   _ => throw Invalid(environment)
               };
    }

    public String NicsProxy(String? countryId)
    {
        // Runs before the environment is read, so a bad id throws an argument exception even when
        // the environment is also invalid.
        ValidateCountryId(countryId);
        Environment environment = _environmentLoader.Current;
        return environment switch
               {
                   Environment.Dev => $"https://nics-{countryId}.dev.portal.example",
                   Environment.Test => $"https://nics-{countryId}.test.portal.example",
                   Environment.PreProd => $"https://nics-{countryId}.preprod.portal.example",
                   Environment.Prod => $"https://nics-{countryId}.portal.example",
                   _ => throw Invalid(environment)
               };
    }

    public String CustomsProxy(String? countryId)
    {
        // Same validation and host pattern as NicsProxy, with a customs- prefix.
        ValidateCountryId(countryId);
        Environment environment = _environmentLoader.Current;
        return environment switch
               {
                   Environment.Dev => $"https://customs-{countryId}.dev.portal.example",
                   Environment.Test => $"https://customs-{countryId}.test.portal.example",
                   Environment.PreProd => $"https://customs-{countryId}.preprod.portal.example",
                   Environment.Prod => $"https://customs-{countryId}.portal.example",
                   _ => throw Invalid(environment)
               };
    }

    public String Monitoring()
    {
        Environment environment = _environmentLoader.Current;
        return environment switch
               {
                   Environment.Dev => "https://status.dev.portal.example",
                   Environment.Test => "https://status.test.portal.example",
                   Environment.PreProd => "https://status.preprod.portal.example",
                   Environment.Prod => "https://status.portal.example",
                   _ => throw Invalid(environment)
               };
    }
}
