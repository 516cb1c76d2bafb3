/*
 * Turns each invoice into fixed-width text records and appends them to a file whose location comes
 * from a Config.txt kept in the working directory named by the interface parameters. ReportarVenta
 * reads and validates the configuration first. Every record then opens with the same 66-character
 * block from WriteCommonData. WriteComprobante completes a 97-character invoice record, and
 * WriteFormaPago completes one 100-character record for each group of payments. Annulled forms go
 * through the same path with a placeholder invoice that is reported twice, once as a sale and once
 * as a reversal, and cash-register closings produce nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using IPoint.Commons.Interfaces;
using IPoint.Commons.Utils;
using System.IO;
using IPoint.Commons.Properties;
using IPoint.Commons.Exceptions;
using System.Linq;

namespace IPoint.InterfacesShopping
{
    /// <summary>
    /// La descripción de qué hace esta interfaz en la sección [Notas para arquitectura interfaces iPOINT].
    /// Versión de la interfaz
    /// </summary>
    /// <since>29/10/2015</since>

    public class InterfazSUF : IShopping, IExtension
    {
        /// <summary>
        /// Put into the support mail text whenever a payment method or card code has no mapping, so
        /// the message shows which interface level produced it.
        /// </summary>
        private const int version = 3;
        private string companySupportMail = "";
        /// <summary>
        /// The currency code for which a cash mapping of "E" is written as "D" in the payment
        /// record.
        /// </summary>
        public const string MonedaCod_Dolar = "USD";

        public string CodeName
        {
            get { return ParametrosValues.EXEC_PROG_AFTER_FACTURA_SUFAPSA; }
        }

        /// <summary>
        /// Always false, and ReportarVenta returns null anyway, so no result text reaches the
        /// printed invoice.
        /// </summary>
        public bool ImprimirResultadoEnFactura
        {
            get { return false; }
        }

        /// <summary>
        /// The parameters string must hold exactly one non-empty ';'-separated entry of the form
        /// DirectorioSUF=path, and that path must already exist. It writes one invoice record and,
        /// unless isRollbackFactura is set, one record per payment group, all appended in a single
        /// write. Any validation failure throws before anything is written, so a partly written
        /// invoice never reaches the file.
        /// </summary>
        public string ReportarVenta(IFactura factura, bool isRollbackFactura, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection)
        {
            if (parameters == null) parameters = "";
            string dirSUF = "";
            // RemoveEmptyEntries lets a trailing ';' pass, so "DirectorioSUF=C:\x\;" counts as one
            // entry, while two real entries fail the length check below.
            string[] parametersSplits = parameters.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            if (StringUtils.IsNullOrWhiteSpace(parameters) || parametersSplits.Length != 1)
                throw new BusinessException("No se definieró el parámetro DirectorioSUF requerido por la interfaz SUF MELDELIA.\n    Parámetro DirectorioSUF= ruta del directorio de trabajo (formato C:\\xxx\\).", ExceptionType.ConfigurationError);

            // The prefix is removed with Replace, so "DirectorioSUF=C:\suf" yields "C:\suf". If
            // the single entry lacks the prefix, dirSUF stays empty and the next check throws.
            foreach (string param in parametersSplits)
            {
                if (param.Contains("DirectorioSUF="))
                    dirSUF = param.Replace("DirectorioSUF=", "");
            }

            if (StringUtils.IsNullOrWhiteSpace(dirSUF))
                throw new BusinessException("El parámetro DirectorioSUF definido para la interfaz SUF MELDELIA no puede ser vacío.", ExceptionType.ConfigurationError);

            if (!Directory.Exists(dirSUF))
                throw new BusinessException(StringUtils.FormatString("El directorio SUF definido no existe ({0}).", dirSUF), ExceptionType.ConfigurationError);

            // Config.txt is found by plain concatenation, so the path needs its trailing
            // backslash: "C:\suf" becomes "C:\suf\Config.txt".
            if (!dirSUF.EndsWith("\\")) dirSUF += "\\";

            // Configuration is read again on every call, so edits to Config.txt apply to the next
            // invoice without a restart.
            Config config = LeerArchivoConfiguracion(dirSUF + "Config.txt", listaMapeos);

            string texto = "";
            // The 66-character common block plus the 31-character totals block must come to
            // exactly 97. A longer field, such as an amount that outgrows 9 characters, fails the
            // check below.
            string textoComprobante = WriteCommonData(factura, isRollbackFactura, parameters, sqlConnection, config, false);
            textoComprobante += WriteComprobante(factura, isRollbackFactura, parameters, sqlConnection, config);
            if (textoComprobante.Length != 97)
                throw new ErrorDeProgramacionException(StringUtils.FormatString("El largo del registro del comprobante debe ser 97 (largo obtenido {0}, factura ref.: {1}).", textoComprobante.Length, factura.Referencia));
            texto += textoComprobante + Environment.NewLine;

            // Payments are grouped by method kind, method code, card code, debit flag and
            // currency, so two Visa payments in the same currency produce a single record with
            // their summed amount.
            IEnumerable<IGrouping<Tuple<TipoMPago, string, string, bool, string>, IFacturaMedioPago>> pagos = factura.IFacturaMediosPagoSinVales.GroupBy(x => new Tuple<TipoMPago, string, string, bool, string>(x.TipoMPago, x.TipoMedioPagoCodigo, x.TarjetaCreditoCodigo, x.TarjetaCreditoEsDebito, x.MonedaCodigo));
            // A reversal writes only the invoice record, which carries "A" at position 51, with no
            // payment records after it.
            if (!isRollbackFactura)
            {
                foreach (var pagosByTipoMPago in pagos)
                {
                    string textoPago = WriteCommonData(factura, isRollbackFactura, parameters, sqlConnection, config, true);
                    // Each amount is converted into the invoice currency: a payment of 10 at a
                    // rate of 40 on an invoice with rate 1 adds 400 to the group total.
                    textoPago += WriteFormaPago(factura, pagosByTipoMPago.Key.Item1, pagosByTipoMPago.Key.Item2, pagosByTipoMPago.Key.Item5, pagosByTipoMPago.Key.Item3, pagosByTipoMPago.Key.Item4,
                                                pagosByTipoMPago.SumIfAny(x => x.Monto * x.ValorCotizacion / factura.ValorCotizacion), config);
                    if (textoPago.Length != 100)
                        throw new ErrorDeProgramacionException(StringUtils.FormatString("El largo del registro del pago debe ser 100 (largo obtenido {0}, factura red.: {1}, pago tipo: {2}).", textoPago.Length, factura.Referencia, pagosByTipoMPago.Key.Item1));
                    texto += textoPago + Environment.NewLine;
                }
            }

            // Only the parent directory has to exist, because AppendAllText creates the file on
            // first use. Encoding.ASCII writes any non-ASCII character as '?', and that keeps each
            // record at one byte per character.
            if (Directory.Exists(Path.GetDirectoryName(config.DirArchivoTrancomp)))
                File.AppendAllText(config.DirArchivoTrancomp, texto, Encoding.ASCII);
            else
                throw new BusinessException(StringUtils.FormatString("No es posible acceder al archivo {0}.", config.DirArchivoTrancomp), ExceptionType.ConfigurationError);

            // No text is returned, which matches ImprimirResultadoEnFactura being false.
            return null;
        }

        /// <summary>
        /// Holds the fixed values from Config.txt and the code mappings from listaMapeos. Both
        /// dictionaries are keyed by the upper-cased internal code, and lookups in WriteFormaPago
        /// upper-case their keys to match.
        /// </summary>
        private class Config
        {
            public Config()
            {
                MapeoTipoMedioPago = new Dictionary<string, string>();
                MapeoTarjetasCredito = new Dictionary<string, string>();
            }
            /// <summary>
            /// Stored upper-cased. It is allowed up to 10 characters here, but WriteCommonData
            /// requires exactly 5.
            /// </summary>
            public string NroLocal { get; set; }
            public string NroContrato { get; set; }
            public string Rubro { get; set; }
            public string NroSucursal { get; set; }
            /// <summary>
            /// The full path of the output file, which can lie outside the working directory.
            /// </summary>
            public string DirArchivoTrancomp { get; set; }

            /// <summary>
            /// Maps an upper-cased payment-method code or TipoMPago name to the one-character code
            /// written at position 67.
            /// </summary>
            public Dictionary<string, string> MapeoTipoMedioPago { get; set; }

            /// <summary>
            /// Maps an upper-cased card code to the two-character brand written at positions 68-69.
            /// </summary>
            public Dictionary<string, string> MapeoTarjetasCredito { get; set; }
        }
        /// <summary>
        /// Lee la configuración fija del archivo y los mapeos de medios de pago y de tarjetas de crédito.
        /// </summary>
        /// <exception cref="BusinessException">
        /// Si el archivo no existe.
        /// </exception>
        /// <history>
        /// Versión 2: Solamente toma los medios de pagos y tarjetas configurados en la interfaz así es más rápido (en el artículo 9, pasó de 15 segundos a 0,5 segundos).
        /// Versión 3: Toma todos los medios de pagos y tarjetas configurados en la interfaz (porque la lista de mapeos viene solo los necesarios).
        /// </history>
        private Config LeerArchivoConfiguracion(string filename, List<IMapeoCodigosSistema> listaMapeos)
        {

            // Reads the whole file into memory and then walks it line by line.
            if (!File.Exists(filename))
                throw new BusinessException(StringUtils.FormatString("No existe el archivo de configuración '{0}'.", filename), ExceptionType.ConfigurationError);
            string[] lines = File.ReadAllLines(filename);
            Config data = new Config();
            foreach (string line in lines)
            {
                // Blank lines and lines starting with '#' are skipped. Every other line must
                // contain '=', with the key before the first '=' and the value after it, both
                // trimmed. A repeated key keeps its last value, and unknown keys are ignored.
                if (StringUtils.IsNullOrWhiteSpace(line) || line.StartsWith("#"))
                    continue;
                string key = line.Substring(0, line.IndexOf("=")).Trim();
                string value = line.Substring(line.IndexOf("=") + 1).Trim();
                switch (key)
                {
                    case "NRO_LOCAL":
                        data.NroLocal = (value ?? "").ToUpper();
                        break;
                    case "NRO_CONTRATO":
                        data.NroContrato = value;
                        break;
                    case "RUBRO":
                        data.Rubro = value;
                        break;
                    case "NRO_SUCURSAL":
                        data.NroSucursal = value;
                        break;
                    case "DIRECTORIO_ARCHIVO_TRANCOMP":
                        data.DirArchivoTrancomp = value;
                        break;
                    default:
                        break;
                }
            }
            // Every mapping is loaded, whether or not this invoice uses it. Dictionary.Add throws
            // on a repeated key, so two entries whose codes differ only in case also throw.
            foreach (IMapeoCodigosSistema mapeo in listaMapeos)
            {
                if (mapeo.Entidad == MapeCodigosSistemaTipoEntidad.MedioPago)
                    data.MapeoTipoMedioPago.Add(mapeo.CodigoIPoint.ToUpper(), mapeo.CodigoExterno);

                if (mapeo.Entidad == MapeCodigosSistemaTipoEntidad.TarjetaCredito)
                {
                    // Card mappings whose CodigoIPoint this StringUtils check reports as empty are
                    // skipped rather than added under an empty key.
                    if ( !StringUtils.IsNullOrEmpty(mapeo.CodigoIPoint))
                         data.MapeoTarjetasCredito.Add(mapeo.CodigoIPoint.ToUpper(), mapeo.CodigoExterno);
                }
            }
            #region Nro local
            // The required fields are checked only after all lines are read, so their order in the
            // file does not matter.
            if (StringUtils.IsNullOrWhiteSpace(data.NroLocal))
                throw new BusinessException("No se configuró el parámetro 'NRO_LOCAL' en el archivo de configuración de SUF MELDELIA.", ExceptionType.ConfigurationError);

            if (data.NroLocal.Length > 10)
                throw new BusinessException("El parámetro 'NRO_LOCAL' en el archivo de configuración de SUF MELDELIA no puede tener más de 10 caracteres.", ExceptionType.ConfigurationError);
            #endregion
            #region Nro contrato
            if (StringUtils.IsNullOrWhiteSpace(data.NroContrato))
                throw new BusinessException("No se configuró el parámetro 'NRO_CONTRATO' en el archivo de configuración de SUF MELDELIA.", ExceptionType.ConfigurationError);

            if (data.NroContrato.Length > 10)
                throw new BusinessException("El parámetro 'NRO_CONTRATO' en el archivo de configuración de SUF MELDELIA no puede tener más de 10 caracteres.", ExceptionType.ConfigurationError);
            #endregion
            #region Nro sucursal
            if (StringUtils.IsNullOrWhiteSpace(data.NroSucursal))
                throw new BusinessException("No se configuró el parámetro 'NRO_SUCURSAL' en el archivo de configuración de SUF MELDELIA.", ExceptionType.ConfigurationError);

            if (data.NroSucursal.Length > 4)
                throw new BusinessException("El parámetro 'NRO_SUCURSAL' en el archivo de configuración de SUF MELDELIA no puede tener más de 4 caracteres.", ExceptionType.ConfigurationError);
            #endregion
            #region Rubro
            // RUBRO is optional, and when it is missing WriteComprobante writes "0000". It is only
            // checked for length.
            if (data.Rubro != null && data.Rubro.Length > 4)
                throw new BusinessException("El parámetro 'RUBRO' en el archivo de configuración de SUF MELDELIA no puede tener más de 4 caracteres.", ExceptionType.ConfigurationError);
            #endregion
            #region Directorio archivo trancomp
            if (StringUtils.IsNullOrWhiteSpace(data.DirArchivoTrancomp))
                throw new BusinessException("No se configuró el parámetro 'DIRECTORIO_ARCHIVO_TRANCOMP' en el archivo de configuración de SUF MELDELIA.", ExceptionType.ConfigurationError);
            #endregion
            return data;
        }

        /// <summary>
        /// Builds positions 1-66, shared by the invoice record and the payment records. The last
        /// character, position 66, tells them apart: "C" for the invoice and "P" for a payment.
        /// </summary>
        private string WriteCommonData(IFactura factura, bool isRollbackFactura, string parameters, DbConnection sqlConnection, Config config, bool isPago)
        {
            #region Nro local de 10
            // This is stricter than the 10-character limit in LeerArchivoConfiguracion, and it is
            // checked each time a record is built. PadRight(10) then adds five spaces.
            if (config.NroLocal.Length != 5)
                throw new BusinessException("El parámetro 'NRO_LOCAL' del archivo de configuración debe tener de largo 5 caracteres (1 letra y 4 números).", ExceptionType.ConfigurationError);
            #endregion

            string valor = "";
            /// TRANSACCION
            valor += config.NroLocal.PadRight(10);//1-10
            // Left-padded with zeros: "1234" becomes "0000001234".
            valor += config.NroContrato.PadLeft(10, '0');//11-20
            // The POS number is cut to 2 characters by StringUtils and zero-padded, so POS 1
            // becomes "01".
            valor += StringUtils.LimitMaxLength(factura.POSNumero.ToString(), 2, true).PadLeft(2, '0');//21-22
            // The date and the time are taken from the same FechaDocumento, in 8 and 6 digits.
            valor += StringUtils.FormatString("{0:yyyyMMdd}", factura.FechaDocumento);//23-30
            valor += StringUtils.FormatString("{0:HHmmss}", factura.FechaDocumento);//31-36

            #region Factura A o B
            string AoB = "";
            // "A" only for registered taxpayers. Every other condition, including an unset one,
            // gives "B".
            if (factura.TipoDocumentoCondicionIVA == CondicionIVA.Responsable_Inscripto)
                AoB = "A";
            else
                AoB = "B";
            #endregion
            /// TRANSACCION
            valor += AoB;//37
            // "D" for a normal document and "C" for a return, written at position 38.
            string FoC = "D";
            if (factura.TipoDocumentoEsDevolucion)
                FoC = "C";
            /// TRANSACCION
            valor += FoC;//38
            /// TRANSACCION
            valor += config.NroSucursal.PadLeft(4, '0');//39-42
            /// TRANSACCION
            valor += StringUtils.LimitMaxLength(factura.NumeroInterno.ToString(), 8, false).PadLeft(8, '0');//43-50
            // "N" for a new record and "A" for a reversal (position 51). It is the only field that
            // differs between the two records written for an annulled form.
            string NoA = "N";
            if (isRollbackFactura)
                NoA = "A";
            /// TRANSACCION
            valor += NoA;//51
            /// TRANSACCION
            valor += StringUtils.LimitMaxLength(factura.VendedorNumero.ToString(), 2, false).PadLeft(2, '0');//52-53
            #region Tipo documento cliente
            // Anything other than DNI, CI, LC, LE or PAS becomes DNI. "CI" is padded to "CI " so
            // that the field stays 3 wide.
            string TipoDocCliente = StringUtils.LimitMaxLength(factura.ClienteTipoDocIdentidad, 3, true).ToUpper();
            if (TipoDocCliente != "DNI" && TipoDocCliente != "CI" && TipoDocCliente != "LC" && TipoDocCliente != "LE" && TipoDocCliente != "PAS")
                TipoDocCliente = "DNI";
            #endregion
            /// TRANSACCION
            valor += TipoDocCliente.PadRight(3);//54-56
            #region Nro documento cliente
            string NroDoc = "";
            // Only characters that parse as an integer, meaning digits, are kept: "12.345.678"
            // becomes "12345678", then "012345678". More than 9 digits clears the number, and the
            // field is written as nine zeros, as it is for an empty document.
            if (!StringUtils.IsNullOrWhiteSpace(factura.ClienteNroDocumento))
            {
                foreach (char c in factura.ClienteNroDocumento)
                {
                    int result;
                    if (Int32.TryParse(c.ToString(), out result))
                        NroDoc += c;
                }
                if (NroDoc.Length > 9)
                    NroDoc = "";
            }
            valor += StringUtils.LimitMaxLength(NroDoc.PadLeft(9, '0'), 9, true);//57-65
            #endregion
            /// TRANSACCION
            valor += isPago ? "P" : "C";//66
            // Returns exactly 66 characters when every field fits its width.
            return valor;
        }
        /// <summary>
        /// Builds positions 67-97 of the invoice record: the rubro, the amount without taxes, the
        /// taxes and a zero amount. An invoice of 121.00 with 21.00 in taxes writes 100.00 and
        /// 21.00.
        /// </summary>
        private string WriteComprobante(IFactura factura, bool isRollbackFactura, string parameters, DbConnection sqlConnection, Config config)
        {
            string valor = "";
            // Defaults to "0000". A configured rubro shorter than 4 characters is zero-padded, so
            // "12" becomes "0012".
            string RubroX4 = "0000";
            if (!StringUtils.IsNullOrWhiteSpace(config.Rubro))
                RubroX4 = config.Rubro;
            valor += RubroX4.PadLeft(4, '0');//67-70
            /// TRANSACCION
            valor += GetDecimalIn6_2_Format(factura.TotalFinalIVAIncl - factura.TotalImpuestos);//71-79
            /// TRANSACCION
            valor += GetDecimalIn6_2_Format(factura.TotalImpuestos);//80-88
            // A fixed zero amount, so "0.00" padded to "000000.00" if StringUtils formats zero
            // that way.
            valor += GetDecimalIn6_2_Format(0);//89-97
            return valor;
        }

        /// <summary>
        /// Builds positions 67-100 of a payment record. A missing mapping does not stop the export:
        /// it mails support and writes a blank code instead. A configured mapping of the wrong
        /// length throws.
        /// </summary>
        private string WriteFormaPago(IFactura factura, TipoMPago tipoMPago, string tipoMedioPagoCod, string monedaCodigo, string tarjetaCreditoCodigo, bool tarjetaCreditoEsDebito, decimal monto,
           Config config)
        {
            string valor = "";
            string MdP = "";

            // The specific payment-method code is tried first, then the TipoMPago enum name. A
            // mapping keyed "TARJETASCREDITO" therefore covers every card method without a code of
            // its own.
            if (config.MapeoTipoMedioPago.ContainsKey(tipoMedioPagoCod.ToUpper()))
                MdP = config.MapeoTipoMedioPago[tipoMedioPagoCod.ToUpper()];
            else if (config.MapeoTipoMedioPago.ContainsKey(tipoMPago.ToString().ToUpper()))
                MdP = config.MapeoTipoMedioPago[tipoMPago.ToString().ToUpper()];
            else
            {
                // A single space keeps the field width at one, so the length check below passes
                // and the record is still written.
                MdP = " ";
                IPoint.Common.Utils.MailUtils.SendMailToSupport(string.Format("No se configuró el mapeo para el medio de pago '{0}'. Interfaz SUF Version:{1}", tipoMedioPagoCod, version), factura.SucursalNombre, true);
            }

            // Runs after the lookup, so a method mapped to "E" that is paid in the dollar code is
            // written as "D".
            if (MdP == "E" && monedaCodigo == MonedaCod_Dolar)
                MdP = "D";

            // Catches mappings configured with zero or several characters, for example "EF".
            if (MdP.Length != 1)
                throw new BusinessException("El mapeo de los medios de pago está mal configurado. Los valores deben ser de 1 solo caracter en la INTERFAZ SUF.", ExceptionType.ConfigurationError);
            /// TRANSACCION
            valor += MdP.ToUpper();//67

            // Two spaces are kept for payments that are not credit cards, and for cards whose code
            // has no mapping.
            string Marca = "  ";
            if (tipoMPago == TipoMPago.TarjetasCredito)
            {
                string tarjetaCreditoCodigoUpper = tarjetaCreditoCodigo.ToUpper();
                if (config.MapeoTarjetasCredito.ContainsKey(tarjetaCreditoCodigoUpper))
                    Marca = config.MapeoTarjetasCredito[tarjetaCreditoCodigoUpper];
                else
                {
                    IPoint.Common.Utils.MailUtils.SendMailToSupport(string.Format("No se configuró el mapeo para la tarjeta de crédito de código '{0}'. Interfaz SUF Version:{1}", tarjetaCreditoCodigoUpper, version), factura.SucursalNombre, true);
                }
            }
            
            // Card brands must map to exactly two characters. An unmapped card keeps "  " and
            // passes the check.
            if (Marca.Length != 2)
                throw new BusinessException("El mapeo de las tarjetas de crédito está mal configurado. Los valores deben tener 2 caracteres.", ExceptionType.ConfigurationError);
            /// TRANSACCION
            valor += Marca.ToUpper();//68-69
            // Positions 70-91 are always 22 zeros.
            valor += ("").PadLeft(22, '0');//70-91

            // The group total, already converted into the invoice currency by ReportarVenta.
            valor += GetDecimalIn6_2_Format(monto);//92-100

            return valor;
        }

        /// <summary>
        /// Devuelve el decimal en format 000123.23. Es decir 6 digitos enteros y 2 decimales para un total de 9 caracteres. Punto como separador.
        /// </summary>
        private string GetDecimalIn6_2_Format(decimal value)
        {
            // Only pads and never cuts: "123.23" becomes "000123.23". A value whose text is longer
            // than 9 characters passes through unchanged, and the record length checks in
            // ReportarVenta then throw.
            return StringUtils.ToEnUsString(value).PadLeft(9, '0');
        }
        /// <summary>
        /// Reports an annulled form as two invoice records with the same number: first a sale, then
        /// its reversal, with "N" and then "A" at position 51. The placeholder has no payments, so
        /// neither call writes payment records.
        /// </summary>
        public string ReportarAnulacionFormulario(string serie, long numero, CondicionIVA condIVa, bool esDevolucion, DateTime fechaAnulacion, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection)
        {
            // A total of 0.01 with zero tax writes a net amount of 0.01. Unset fields default to
            // zero, so the seller number is written as "00".
            IFactura factura = new EmptyFactura { TotalFinalIVAIncl = 0.01m, TotalImpuestos = 0, FechaDocumento = fechaAnulacion, NumeroInterno = numero, SerieInterna = serie, TipoDocumentoCondicionIVA = condIVa, TipoDocumentoEsDevolucion = esDevolucion };
            // The first call must succeed before the reversal is written. If it throws, nothing is
            // appended for the reversal.
            ReportarVenta(factura, false, parameters, listaMapeos, sqlConnection);//alta
            ReportarVenta(factura, true, parameters, listaMapeos, sqlConnection);//baja
            return null;
        }

        private class EmptyFactura : IFactura
        {
            #region no usados
            /// <summary>
            /// It appears only in the length-check error messages, which show reference 0 for
            /// annulments.
            /// </summary>
            public long Referencia
            {
                get { return 0; }
            }

            public decimal GetTotalRecargoAbsEmpresa()
            {
                throw new NotImplementedException();
            }

            public decimal GetTotalInteresesPlanesPago()
            {
                throw new NotImplementedException();
            }

            public List<IFacturaLinea> LineasReales
            {
                get { return new List<IFacturaLinea>(); }
            }

            /// <summary>
            /// An empty list means the payment loop in ReportarVenta has no groups. So
            /// WriteFormaPago, the only reader of SucursalNombre, never runs for annulments.
            /// </summary>
            public List<IFacturaMedioPago> IFacturaMediosPagoSinVales
            {
                get { return new List<IFacturaMedioPago>(); }
            }

            public List<IFacturaTerminoPago> IFacturaTerminosPagos
            {
                get { throw new NotImplementedException(); }
            }

            public string Direccion
            {
                get { throw new NotImplementedException(); }
            }

            public string ClienteString
            {
                get { throw new NotImplementedException(); }
            }

            public string ClienteDireccion
            {
                get { throw new NotImplementedException(); }
            }

            /// <summary>
            /// An empty document number is written as nine zeros, and the empty type defaults to
            /// DNI.
            /// </summary>
            public string ClienteNroDocumento
            {
                get { return ""; }
            }
            public string ClienteTipoDocIdentidad
            {
                get { return ""; }
            }

            public decimal GetTotalIVA(decimal ptajeImpuesto)
            {
                return 0;
            }

            public decimal GetTotalMontoGravado(decimal ptajeImpuesto)
            {
                return 0;
            }

            public long? IDCliente
            {
                get { throw new NotImplementedException(); }
            }

            public string NumRegImpositivo
            {
                get { throw new NotImplementedException(); }
            }

            public string Mensaje
            {
                get { throw new NotImplementedException(); }
            }

            public string Observaciones
            {
                get { throw new NotImplementedException(); }
            }

            public string SucursalNombre
            {
                get { throw new NotImplementedException(); }
            }

            public string EmpresaNombre
            {
                get { throw new NotImplementedException(); }
            }

            public string NroRegImpositivoSucursal
            {
                get { throw new NotImplementedException(); }
            }

            public string SucursalDireccion
            {
                get { throw new NotImplementedException(); }
            }

            public string SucursalTelefonos
            {
                get { throw new NotImplementedException(); }
            }

            public string SucursalNroRegistroImpositivo
            {
                get { throw new NotImplementedException(); }
            }

            public string SucursalCodigoValidacionTC
            {
                get { throw new NotImplementedException(); }
            }

            public string TipoDocumentoNombre
            {
                get { throw new NotImplementedException(); }
            }

            public CondicionIVA ClienteCondicionIVA
            {
                get { throw new NotImplementedException(); }
            }

            public string SerieYNroInterno
            {
                get { throw new NotImplementedException(); }
            }

            public string SerieYNroPreimpreso
            {
                get { throw new NotImplementedException(); }
            }

            public long CajeroNumero
            {
                get { throw new NotImplementedException(); }
            }

            public string CajeroNombre
            {
                get { throw new NotImplementedException(); }
            }


            public long IDVendedor
            {
                get
                {
                    throw new NotImplementedException();
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public string VendedorNombreUsuario
            {
                get { throw new NotImplementedException(); }
            }


            /// <summary>
            /// Written as "01" at positions 21-22.
            /// </summary>
            public int POSNumero
            {
                get { return 1; }
            }

            public double Descuento
            {
                get { throw new NotImplementedException(); }
            }

            public double DescuentoTotalPorcentaje
            {
                get { throw new NotImplementedException(); }
            }

            public double DescuentoTotalPorcentajeSinConsiderarVales
            {
                get { throw new NotImplementedException(); }
            }

            public string MonedaCodigo
            {
                get { throw new NotImplementedException(); }
            }

            public string MonedaNombre
            {
                get { throw new NotImplementedException(); }
            }

            public string MonedaSimbolo
            {
                get { throw new NotImplementedException(); }
            }

            public string FormaPago
            {
                get { throw new NotImplementedException(); }
            }

            public decimal Monto
            {
                get { throw new NotImplementedException(); }
            }

            public decimal Redondeo
            {
                get { throw new NotImplementedException(); }
            }

            public decimal TotalNeto
            {
                get { throw new NotImplementedException(); }
            }

            public decimal TotalDescuentos
            {
                get { throw new NotImplementedException(); }
            }
            #endregion

            /// <summary>
            /// Settable members receive the values that ReportarAnulacionFormulario passes in, and
            /// WriteCommonData and WriteComprobante read them.
            /// </summary>
            public DateTime FechaDocumento { get; set; }

            public bool TipoDocumentoEsDevolucion { get; set; }
            public ModoTipoDocumento TipoDocumentoModo { get; set; }
            public bool TipoDocumentoEsManual { get; set; }
            public CondicionIVA TipoDocumentoCondicionIVA { get; set; }
            public string SerieInterna { get; set; }
            public long NumeroInterno { get; set; }
            public long VendedorNumero { get; set; }
            public decimal TotalImpuestos { get; set; }
            public decimal TotalFinalIVAIncl { get; set; }

            #region no usados
            public decimal Recargo
            {
                get { throw new NotImplementedException(); }
            }

            public bool EsReimpresion
            {
                get { throw new NotImplementedException(); }
            }

            public bool HasValeAutoGenerado
            {
                get { throw new NotImplementedException(); }
            }

            public long? ValeAutogeneradoID
            {
                get { throw new NotImplementedException(); }
            }

            public string ValeAutogeneradoSimboloMoneda
            {
                get { throw new NotImplementedException(); }
            }

            public decimal ValeAutogeneradoMonto
            {
                get { throw new NotImplementedException(); }
            }

            public bool HasValeVendido
            {
                get { throw new NotImplementedException(); }
            }

            public long? ValeVendidoID
            {
                get { throw new NotImplementedException(); }
            }

            public string ValeVendidoSimboloMoneda
            {
                get { throw new NotImplementedException(); }
            }

            public decimal ValeVendidoMonto
            {
                get { throw new NotImplementedException(); }
            }

            public string ValeVendidoComentarios
            {
                get { throw new NotImplementedException(); }
            }

            public bool HasMedioPagoVale
            {
                get { throw new NotImplementedException(); }
            }

            public bool HasTarjetaFidelizacion
            {
                get { throw new NotImplementedException(); }
            }

            public string TarjetaFidelizacionNombre
            {
                get { throw new NotImplementedException(); }
            }

            public decimal TarjetaFidelizacionPuntos
            {
                get { throw new NotImplementedException(); }
            }

            public string NroFacturaAnulacion
            {
                get { throw new NotImplementedException(); }
            }

            public long ImpuestoEmpresaID
            {
                get { throw new NotImplementedException(); }
            }

            public double ImpuestoEmpresaTasa
            {
                get { throw new NotImplementedException(); }
            }

            public decimal ValorCotizacion
            {
                get { throw new NotImplementedException(); }
            }
            #endregion
        }
        /// <summary>
        /// Cash-register closings write nothing to the file and return null.
        /// </summary>
        public string ReportarCierreCaja(IArqueoCaja arqueo, string parameters, List<IMapeoCodigosSistema> listaMapeos, DbConnection sqlConnection)
        {
            return null;
        }
    }
}
