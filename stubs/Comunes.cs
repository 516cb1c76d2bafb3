// Sustituto de la biblioteca común del host (IPoint.Commons y IPoint.Common): constantes,
// excepciones y el correo a soporte que usa la interfaz SUF.
using System;

namespace IPoint.Commons.Properties
{
    public static class ParametrosValues
    {
        public const string EXEC_PROG_AFTER_FACTURA_SUFAPSA = "SUFAPSA";
    }
}

namespace IPoint.Commons.Exceptions
{
    public enum ExceptionType
    {
        ConfigurationError
    }

    public class BusinessException : Exception
    {
        public BusinessException(string message, ExceptionType type) : base(message)
        {
        }
    }

    public class ErrorDeProgramacionException : Exception
    {
        public ErrorDeProgramacionException(string message) : base(message)
        {
        }
    }
}

namespace IPoint.Common.Utils
{
    public static class MailUtils
    {
        /// <summary>
        /// No hay servidor de correo: el aviso a soporte se escribe como una línea en la salida
        /// de error, con el nombre de la sucursal y el mensaje.
        /// </summary>
        public static void SendMailToSupport(string mensaje, string sucursal, bool esError)
        {
            Console.Error.WriteLine("Correo a soporte ({0}): {1}", sucursal, mensaje);
        }
    }
}
