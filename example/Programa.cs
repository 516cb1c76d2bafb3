/*
 * Reads a text file of KEY=value lines, builds the invoice, payment and mapping objects from it,
 * and passes them to an IShopping implementation according to the action named in the first
 * argument. Lines with the keys MAPEO and PAGO add one mapping or one payment each, in file order.
 * Every other key goes into a dictionary where a repeated key keeps its last value. Main returns 0
 * on success. It returns 1 for a wrong argument count, an unknown action, or a BusinessException
 * or ErrorDeProgramacionException raised while reporting. Other exceptions are not caught here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IPoint.Commons.Exceptions;
using IPoint.Commons.Interfaces;
using IPoint.InterfacesShopping;

namespace IPoint.Ejemplo
{
    /// <summary>
    /// Hace la parte del host: lee ARCHIVO (líneas CLAVE=valor, comentarios con #), arma la
    /// factura, los pagos y los mapeos y llama a la interfaz SUF con la ACCION pedida.
    /// </summary>
    public static class Programa
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Uso: Example.exe venta|anulacion|formulario|cierre ARCHIVO");
                return 1;
            }
            string accion = args[0];
            Dictionary<string, string> valores = new Dictionary<string, string>();
            List<IMapeoCodigosSistema> mapeos = new List<IMapeoCodigosSistema>();
            List<IFacturaMedioPago> pagos = new List<IFacturaMedioPago>();
            foreach (string linea in File.ReadAllLines(args[1]))
            {
                // Only lines whose first character is # are skipped, so an indented "  # x" is
                // still parsed as data.
                if (string.IsNullOrWhiteSpace(linea) || linea.StartsWith("#"))
                    continue;
                // The line is split at the first '=' only, so "PARAMETROS=DirectorioSUF=/tmp"
                // gives the key PARAMETROS and the value "DirectorioSUF=/tmp". Spaces around both
                // parts are trimmed.
                int igual = linea.IndexOf('=');
                string clave = linea.Substring(0, igual).Trim();
                string valor = linea.Substring(igual + 1).Trim();
                if (clave == "MAPEO")
                    mapeos.Add(new MapeoCodigosSistema(valor.Split(';')));
                else if (clave == "PAGO")
                    pagos.Add(new FacturaMedioPago(valor.Split(';')));
                else
                    valores[clave] = valor;
            }

            IShopping interfaz = new InterfazSUF();
            // PARAMETROS is read for every action, including cierre, and it is read before the
            // try. A file without it ends with a KeyNotFoundException instead of exit code 1.
            string parametros = valores["PARAMETROS"];
            string resultado;
            try
            {
                switch (accion)
                {
                    case "venta":
                    case "anulacion":
                        // An anulación builds the same Factura as a venta and differs only in the
                        // rollback flag. Parse or missing-key errors from the Factura constructor
                        // are not among the exception types filtered below, so they propagate.
                        resultado = interfaz.ReportarVenta(new Factura(valores, pagos), accion == "anulacion", parametros, mapeos, null);
                        break;
                    case "formulario":
                        // A voided form needs no Factura. It reads SERIE, NUMERO, CONDICION_IVA,
                        // DEVOLUCION and FECHA directly, and FECHA becomes the void date.
                        resultado = interfaz.ReportarAnulacionFormulario(valores["SERIE"], long.Parse(valores["NUMERO"]), Factura.LeerCondicionIVA(valores),
                            bool.Parse(valores["DEVOLUCION"]), Factura.LeerFecha(valores), parametros, mapeos, null);
                        break;
                    case "cierre":
                        // The cash close passes no arqueo and uses only the parameters and
                        // mappings.
                        resultado = interfaz.ReportarCierreCaja(null, parametros, mapeos, null);
                        break;
                    default:
                        Console.Error.WriteLine("Acción desconocida: {0}", accion);
                        return 1;
                }
            }
            catch (Exception ex) when (ex is BusinessException || ex is ErrorDeProgramacionException)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            // The returned text is printed only when the interface asks for it. Otherwise the
            // single output line is the confirmation below, for example "SUFAPSA: venta
            // reportada".
            if (interfaz.ImprimirResultadoEnFactura)
                Console.WriteLine(resultado);
            // The interface must also implement IExtension, or this cast throws after the report
            // has already been made.
            Console.WriteLine("{0}: {1} reportada", ((IExtension)interfaz).CodeName, accion);
            return 0;
        }

        /// <summary>
        /// With the invariant culture '.' is the decimal point, so "1210.00" gives 1210.00. The
        /// default number style also accepts ',' as a thousands separator, so "1,5" parses as 15
        /// rather than 1.5.
        /// </summary>
        internal static decimal LeerDecimal(string valor)
        {
            return decimal.Parse(valor, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Datos del host: la factura tal como la recibe la interfaz.
    /// </summary>
    public class Factura : IFactura
    {
        /// <summary>
        /// Every key read below must be present, or a KeyNotFoundException is thrown. The payment
        /// list is stored as the same list object passed in.
        /// </summary>
        public Factura(Dictionary<string, string> valores, List<IFacturaMedioPago> pagos)
        {
            Referencia = long.Parse(valores["REFERENCIA"]);
            IFacturaMediosPagoSinVales = pagos;
            ValorCotizacion = Programa.LeerDecimal(valores["COTIZACION"]);
            POSNumero = int.Parse(valores["POS"]);
            // FECHA must match the exact pattern, for example "2016-03-05 14:07:09". A date
            // without the time part throws a FormatException.
            FechaDocumento = LeerFecha(valores);
            TipoDocumentoCondicionIVA = LeerCondicionIVA(valores);
            TipoDocumentoEsDevolucion = bool.Parse(valores["DEVOLUCION"]);
            NumeroInterno = long.Parse(valores["NUMERO"]);
            VendedorNumero = long.Parse(valores["VENDEDOR"]);
            ClienteTipoDocIdentidad = valores["CLIENTE_TIPO_DOC"];
            ClienteNroDocumento = valores["CLIENTE_NRO_DOC"];
            TotalFinalIVAIncl = Programa.LeerDecimal(valores["TOTAL"]);
            TotalImpuestos = Programa.LeerDecimal(valores["IMPUESTOS"]);
            SucursalNombre = valores["SUCURSAL"];
        }

        internal static DateTime LeerFecha(Dictionary<string, string> valores)
        {
            return DateTime.ParseExact(valores["FECHA"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        internal static CondicionIVA LeerCondicionIVA(Dictionary<string, string> valores)
        {
            // Enum.Parse is case-sensitive on names such as "Consumidor_Final". It also accepts a
            // numeric string.
            return (CondicionIVA)Enum.Parse(typeof(CondicionIVA), valores["CONDICION_IVA"]);
        }

        /// <summary>
        /// Every property is set only in the constructor, so a Factura does not change after it is
        /// built.
        /// </summary>
        public long Referencia { get; private set; }
        public List<IFacturaMedioPago> IFacturaMediosPagoSinVales { get; private set; }
        public decimal ValorCotizacion { get; private set; }
        public int POSNumero { get; private set; }
        public DateTime FechaDocumento { get; private set; }
        public CondicionIVA TipoDocumentoCondicionIVA { get; private set; }
        public bool TipoDocumentoEsDevolucion { get; private set; }
        public long NumeroInterno { get; private set; }
        public long VendedorNumero { get; private set; }
        public string ClienteTipoDocIdentidad { get; private set; }
        public string ClienteNroDocumento { get; private set; }
        public decimal TotalFinalIVAIncl { get; private set; }
        public decimal TotalImpuestos { get; private set; }
        public string SucursalNombre { get; private set; }
    }

    /// <summary>
    /// Datos del host: un pago, de PAGO=TipoMPago;TipoMedioPagoCodigo;TarjetaCreditoCodigo;EsDebito;MonedaCodigo;Monto;ValorCotizacion.
    /// </summary>
    public class FacturaMedioPago : IFacturaMedioPago
    {
        /// <summary>
        /// Fields are taken by position from a ';'-separated value. A cash payment such as
        /// "Efectivo;EF;;false;ARS;300.00;1" leaves TarjetaCreditoCodigo as "". Fewer than seven
        /// fields throws an IndexOutOfRangeException, and extra fields are ignored.
        /// </summary>
        public FacturaMedioPago(string[] campos)
        {
            TipoMPago = (TipoMPago)Enum.Parse(typeof(TipoMPago), campos[0]);
            TipoMedioPagoCodigo = campos[1];
            TarjetaCreditoCodigo = campos[2];
            TarjetaCreditoEsDebito = bool.Parse(campos[3]);
            MonedaCodigo = campos[4];
            Monto = Programa.LeerDecimal(campos[5]);
            // The payment keeps its own exchange rate, so a USD payment can carry 40 while the
            // invoice COTIZACION is 1.
            ValorCotizacion = Programa.LeerDecimal(campos[6]);
        }

        public TipoMPago TipoMPago { get; private set; }
        public string TipoMedioPagoCodigo { get; private set; }
        public string TarjetaCreditoCodigo { get; private set; }
        public bool TarjetaCreditoEsDebito { get; private set; }
        public string MonedaCodigo { get; private set; }
        public decimal Monto { get; private set; }
        public decimal ValorCotizacion { get; private set; }
    }

    /// <summary>
    /// Datos del host: un mapeo, de MAPEO=Entidad;CodigoIPoint;CodigoExterno.
    /// </summary>
    public class MapeoCodigosSistema : IMapeoCodigosSistema
    {
        /// <summary>
        /// "MedioPago;Efectivo;E" gives the entity MedioPago, the code "Efectivo" and the external
        /// code "E". Fields after the third are ignored.
        /// </summary>
        public MapeoCodigosSistema(string[] campos)
        {
            Entidad = (MapeCodigosSistemaTipoEntidad)Enum.Parse(typeof(MapeCodigosSistemaTipoEntidad), campos[0]);
            CodigoIPoint = campos[1];
            CodigoExterno = campos[2];
        }

        public MapeCodigosSistemaTipoEntidad Entidad { get; private set; }
        public string CodigoIPoint { get; private set; }
        public string CodigoExterno { get; private set; }
    }
}
