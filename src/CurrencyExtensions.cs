using System;
using System.Globalization;

public static class CurrencyExtensions
{
    /// <summary>
    /// The amount rounded to a whole number with its thousands grouped: 1234.4 gives "1,234".
    /// </summary>
    public static string ToCurrency(this double amount)
    {
        return Math.Round(amount).ToString("#,0", CultureInfo.InvariantCulture);
    }
}
