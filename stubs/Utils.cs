// Sustituto de la biblioteca común del host (IPoint.Commons): solo las utilidades que usa la
// interfaz SUF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace IPoint.Commons.Utils
{
    public static class StringUtils
    {
        public static bool IsNullOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static string FormatString(string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// Devuelve el valor si entra en maxLength; si no, con conservarInicio los primeros
        /// maxLength caracteres y sin él los últimos. Null da "".
        /// </summary>
        public static string LimitMaxLength(string value, int maxLength, bool conservarInicio)
        {
            if (value == null)
                return "";
            if (value.Length <= maxLength)
                return value;
            return conservarInicio ? value.Substring(0, maxLength) : value.Substring(value.Length - maxLength);
        }

        /// <summary>
        /// Dos decimales, punto decimal y sin separador de miles: 12.5 da "12.50".
        /// </summary>
        public static string ToEnUsString(decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }

    public static class EnumerableExtensions
    {
        public static decimal SumIfAny<T>(this IEnumerable<T> source, Func<T, decimal> selector)
        {
            return source.Sum(selector);
        }
    }
}
