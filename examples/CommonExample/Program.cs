using System;
using Beldevia.Mercury.Common.Services.Clients;
using Beldevia.Mercury.Common.Services.DataContracts;
using Beldevia.Mercury.Common.Units;
using Beldevia.Mercury.Common.Validators;

namespace Beldevia.Mercury.Examples
{
    /// <summary>
    /// Calls a few jobs of the Common library on the input given on the command line (or on its
    /// own sample input) and prints what they compute.
    /// Usage: CommonExample [carnet number] [password]
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var number = args.Length > 0 ? args[0] : " be-12 ab/34 ";
            var password = args.Length > 1 ? args[1] : "Secret-123";

            // Carnet numbers: cleaned (upper case, no separators), then checked.
            var carnetNumbers = new CarnetNumberValidator();
            var cleaned = number;
            var valid = carnetNumbers.ValidateAndClean(ref cleaned);
            Console.WriteLine($"carnet number '{number}' -> '{cleaned}', valid: {valid}");

            // Passwords: a salted PBKDF2 hash, verified against the right and a wrong password.
            var passwords = new PasswordValidator();
            var hash = passwords.HashPassword(password);
            Console.WriteLine($"password hash: {hash}");
            Console.WriteLine($"verify '{password}': {passwords.VerifyHashedPassword(hash, password)}, verify '{password}!': {passwords.VerifyHashedPassword(hash, password + "!")}");

            // Weights: one conversion and the total of a general list in a readable unit.
            var weights = new WeightConverter();
            Console.WriteLine($"1500 g = {weights.Convert(WeightUnit.Gram, 1500m, WeightUnit.KiloGram)} kg");
            var items = new[]
            {
                new Item { Position = 1, Quantity = 2, Weight = 600m, WeightUnit = "Kilogram" },
                new Item { Position = 3, Quantity = 1, Weight = 0.5m, WeightUnit = "t" },
            };
            new TotalWeightConverter(weights).Sum(items, out var total, out var unit);
            Console.WriteLine($"600 Kilogram + 0.5 t = {total} {unit}");

            // GET URL: the request data flattened into the query.
            var url = HttpGetUrlBuilder.Convert("http://127.0.0.1:5000/Carnet", new { number = cleaned, device = new { id = "device 1", lang = "en" } });
            Console.WriteLine($"GET {url}");
        }
    }
}
